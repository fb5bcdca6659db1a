// SKELETON (generated from the inventory; to be filled in)
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Quasar.Global;

namespace Quasar.Meshes
{
    public class Sized2DRectangleMesh : Quasar.Meshes.Mesh
    {
        public Sized2DRectangleMesh(Vector2 size, Texture2D texture) { throw new NotImplementedException(); }
        public Sized2DRectangleMesh(Vector2 size, Vector3 color) { throw new NotImplementedException(); }
        public Sized2DRectangleMesh(Layout2D.LayoutData layout, Texture2D texture) { throw new NotImplementedException(); }
        public bool FlipX { get; set; }
        public Layout2D.LayoutData Layout { get; set; }
        public Vector2 Offset { get; set; }
        public Vector2 Size { get; set; }
        public bool UseXZCoords { get; set; }
        public void SetTile(int columns, int rows, int index) { throw new NotImplementedException(); }
    }
}
