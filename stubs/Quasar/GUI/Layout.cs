// SKELETON (generated from the inventory; to be filled in)
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Quasar.GUI.Controls;
using Quasar.GUI.Controls.GroupControls;

namespace Quasar.GUI
{
    public class Layout
    {
        public Layout(string id, string title, string templateName) { throw new NotImplementedException(); }
        public List<Control> Controls { get; }
        public string Id { get; }
        public bool IsDialogShown { get; }
        public string Title { get; }
        public event Func<Layout, PlayerIndex, bool> OnCancel;
        public Button AddButton(Group group, string id, string text, Action<Button, PlayerIndex> onInteraction) { throw new NotImplementedException(); }
        public void AddControl(Control control) { throw new NotImplementedException(); }
        public Selector AddSelector(Group group, string id, string text, bool onOff) { throw new NotImplementedException(); }
        public void Remove(Control control) { throw new NotImplementedException(); }
        public void ShowDialog(string title, string message, DialogOptions options, Action<DialogResult, PlayerIndex> callback) { throw new NotImplementedException(); }
        public void ShowDialog(string title, string message, DialogOptions options, int delay, Action<DialogResult, PlayerIndex> callback) { throw new NotImplementedException(); }
        public void ShowMessage(string title, string message) { throw new NotImplementedException(); }
        public void Update() { throw new NotImplementedException(); }
    }
}
