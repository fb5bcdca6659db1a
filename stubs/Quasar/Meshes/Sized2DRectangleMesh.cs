// Stand-in for the engine's sized rectangle (a textured or coloured quad): keeps its box and
// settings; nothing is drawn.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Quasar.Global;

namespace Quasar.Meshes
{
    public class Sized2DRectangleMesh : Quasar.Meshes.Mesh
    {
        private Layout2D.LayoutData layout;

        public Sized2DRectangleMesh(Vector2 size, Texture2D texture)
        {
            layout.size = size;
            Texture = texture;
        }

        public Sized2DRectangleMesh(Vector2 size, Vector3 color)
        {
            layout.size = size;
            Diffuse = color;
        }

        public Sized2DRectangleMesh(Layout2D.LayoutData layout, Texture2D texture)
        {
            this.layout = layout;
            Texture = texture;
        }

        public bool FlipX { get; set; }

        public Layout2D.LayoutData Layout
        {
            get { return layout; }
            set { layout = value; }
        }

        /// <summary>The position of the box.</summary>
        public Vector2 Offset
        {
            get { return layout.position; }
            set { layout.position = value; }
        }

        public Vector2 Size
        {
            get { return layout.size; }
            set { layout.size = value; }
        }

        public bool UseXZCoords { get; set; }

        /// <summary>Shows one tile of a texture grid; nothing is drawn.</summary>
        public void SetTile(int columns, int rows, int index)
        {
        }
    }
}
