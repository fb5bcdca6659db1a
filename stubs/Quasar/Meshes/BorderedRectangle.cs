// SKELETON (generated from the inventory; to be filled in)
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Quasar.Global;

namespace Quasar.Meshes
{
    public class BorderedRectangle : Quasar.Meshes.Mesh
    {
        public BorderedRectangle(Texture2D texture, Vector2 size, float border) { throw new NotImplementedException(); }
        public BorderedRectangle(Texture2D texture, Layout2D.LayoutData layout, float border) { throw new NotImplementedException(); }
        public Layout2D.LayoutData Layout { get; set; }
        public Vector2 Size { get; set; }
    }
}
