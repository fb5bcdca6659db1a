// Stand-in for the engine's bordered rectangle (a 2D frame): keeps its box; nothing is drawn.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Quasar.Global;

namespace Quasar.Meshes
{
    public class BorderedRectangle : Quasar.Meshes.Mesh
    {
        private Layout2D.LayoutData layout;

        public BorderedRectangle(Texture2D texture, Vector2 size, float border)
        {
            Texture = texture;
            layout.size = size;
        }

        public BorderedRectangle(Texture2D texture, Layout2D.LayoutData layout, float border)
        {
            Texture = texture;
            this.layout = layout;
        }

        public Layout2D.LayoutData Layout
        {
            get { return layout; }
            set { layout = value; }
        }

        public Vector2 Size
        {
            get { return layout.size; }
            set { layout.size = value; }
        }
    }
}
