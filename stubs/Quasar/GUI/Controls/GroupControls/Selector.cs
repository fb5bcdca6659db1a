// Stand-in for the engine's group selector: an entry of a group whose value left/right change.
using System;
using System.Collections.Generic;

namespace Quasar.GUI.Controls.GroupControls
{
    public class Selector : Quasar.GUI.Controls.GroupControls.Button
    {
        private readonly List<KeyValuePair<int, string>> options = new List<KeyValuePair<int, string>>();
        private readonly bool onOff;
        private int currentOption;

        internal Selector(Group group, string text, bool onOff)
            : base(group, text)
        {
            this.onOff = onOff;
        }

        /// <summary>The index of the chosen option; a change raises OnChange.</summary>
        public int CurrentOption
        {
            get { return currentOption; }
            set
            {
                int option = Math.Max(0, Math.Min(options.Count - 1, value));
                if (option == currentOption)
                    return;

                currentOption = option;
                if (OnChange != null)
                    OnChange(this, options[option].Key, options[option].Value);
            }
        }

        public string CurrentOptionValue
        {
            get { return options.Count > 0 ? options[currentOption].Value : string.Empty; }
        }

        public event Selector.SelectorHandler OnChange;

        public void addOption(int value, string text)
        {
            options.Add(new KeyValuePair<int, string>(value, text));
        }

        internal override string FocusText
        {
            get { return Text + ": " + CurrentOptionValue; }
        }

        /// <summary>One option on; an on/off selector goes round, the others stop at their ends.</summary>
        internal void Step(int direction)
        {
            if (options.Count == 0)
                return;

            int option = currentOption + direction;
            if (onOff)
                option = (option + options.Count) % options.Count;
            CurrentOption = option;
        }

        public delegate void SelectorHandler(Selector selector, int selection, string value);
    }
}
