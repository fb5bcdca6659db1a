// Stand-in for the engine's typed config value, written in the invariant culture.
using System;
using System.Globalization;

namespace Quasar.GameUtils.Config
{
    public class ConfigParameter<T> : Quasar.GameUtils.Config.ConfigParameter
    {
        private readonly T defaultValue;

        internal ConfigParameter(string name, T defaultValue)
            : base(name)
        {
            this.defaultValue = defaultValue;
            Value = defaultValue;
        }

        public T Value { get; set; }

        /// <summary>A value that does not parse counts as none.</summary>
        internal override void ReadValue(string text)
        {
            try
            {
                Value = (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture);
            }
            catch (FormatException)
            {
                Reset();
            }
            catch (OverflowException)
            {
                Reset();
            }
        }

        internal override void Reset()
        {
            Value = defaultValue;
        }

        internal override string ValueText()
        {
            return Convert.ToString(Value, CultureInfo.InvariantCulture);
        }
    }
}
