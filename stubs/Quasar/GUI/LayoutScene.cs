// SKELETON (generated from the inventory; to be filled in)
using System;

namespace Quasar.GUI
{
    public class LayoutScene : Quasar.Scenes.Scene2D
    {
        public LayoutScene(Layout layout) { throw new NotImplementedException(); }
    }
}
