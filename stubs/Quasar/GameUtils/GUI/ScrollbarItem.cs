// Stand-in for the game layer's scroll bar: keeps its position and counts; nothing is drawn.
using Quasar.Global;

namespace Quasar.GameUtils.GUI
{
    public class ScrollbarItem : Quasar.Global.RenderItem
    {
        public ScrollbarItem(Layout2D.LayoutData layout, bool vertical)
        {
        }

        public int BaseItem { get; set; }

        public int MarkerSize { get; set; }

        public int TotalItems { get; set; }
    }
}
