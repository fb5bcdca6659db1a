// SKELETON (generated from the inventory; to be filled in)
using System;
using Quasar.GUI.Controls;

namespace Quasar.GUI.Elements
{
    public class GroupControlElement : Quasar.Global.RenderItem
    {
        public GroupControlElement(GroupControl control) { throw new NotImplementedException(); }
    }
}
