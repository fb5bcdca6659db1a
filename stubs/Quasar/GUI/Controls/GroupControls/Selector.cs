// SKELETON (generated from the inventory; to be filled in)
using System;

namespace Quasar.GUI.Controls.GroupControls
{
    public class Selector : Quasar.GUI.Controls.GroupControls.Button
    {
        public int CurrentOption { get; set; }
        public string CurrentOptionValue { get; }
        public event Selector.SelectorHandler OnChange;
        public void addOption(int value, string text) { throw new NotImplementedException(); }

        public delegate void SelectorHandler(Selector selector, int selection, string value);
    }
}
