// SKELETON (generated from the inventory; to be filled in)
using System;
using Quasar.Global;

namespace Quasar.GameUtils.Meshes
{
    public class HUDRectangle : Quasar.Meshes.Mesh
    {
        public HUDRectangle(Layout2D.LayoutData layout) { throw new NotImplementedException(); }
    }
}
