// SKELETON (generated from the inventory; to be filled in)
using System;

namespace Quasar.GUI
{
    public class LayoutElement : Quasar.Global.RenderItem
    {
        public void insertChild(int index, Element child) { throw new NotImplementedException(); }
    }
}
