// Stand-in for the engine's named config value, saved as <Parameter name="..." value="..."/>.
using System.Linq;
using System.Xml.Linq;

namespace Quasar.GameUtils.Config
{
    public abstract class ConfigParameter : Quasar.GameUtils.Config.ConfigItem
    {
        private const string Element = "Parameter";

        private readonly string name;

        internal ConfigParameter(string name)
        {
            this.name = name;
        }

        internal string Name
        {
            get { return name; }
        }

        public static ConfigParameter<int> CreateIntParameter(string name, int defaultValue)
        {
            return new ConfigParameter<int>(name, defaultValue);
        }

        internal override void Read(XElement root)
        {
            XElement saved = root == null ? null : root.Elements(Element).FirstOrDefault(e => (string)e.Attribute("name") == name);
            if (saved != null && saved.Attribute("value") != null)
                ReadValue(saved.Attribute("value").Value);
            else
                Reset();
        }

        internal override void Write(XElement root)
        {
            root.Add(new XElement(Element, new XAttribute("name", name), new XAttribute("value", ValueText())));
        }

        internal abstract void ReadValue(string text);

        internal abstract void Reset();

        internal abstract string ValueText();
    }
}
