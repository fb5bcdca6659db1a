// SKELETON (generated from the inventory; to be filled in)
using System;
using Microsoft.Xna.Framework;

namespace Quasar.GUI.Controls
{
    public class Group : Quasar.GUI.InteractiveControl
    {
        public Group(Layout layout) : base(layout) { throw new NotImplementedException(); }
        public GroupControl ActiveControl { get; set; }
        public event Func<Group, PlayerIndex, bool> OnCancel;
        public void SetId(string id) { throw new NotImplementedException(); }
    }
}
