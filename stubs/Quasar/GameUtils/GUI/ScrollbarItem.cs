// SKELETON (generated from the inventory; to be filled in)
using System;
using Quasar.Global;

namespace Quasar.GameUtils.GUI
{
    public class ScrollbarItem : Quasar.Global.RenderItem
    {
        public ScrollbarItem(Layout2D.LayoutData layout, bool vertical) { throw new NotImplementedException(); }
        public int BaseItem { get; set; }
        public int MarkerSize { get; set; }
        public int TotalItems { get; set; }
    }
}
