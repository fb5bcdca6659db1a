// Stand-in for the engine's text box settings (box, scale, alignment); only the scale is kept, for
// the mesh.
using Microsoft.Xna.Framework;
using Quasar.Global;

namespace Quasar.Meshes.Text
{
    public class TextBoxDrawProperties
    {
        public TextBoxDrawProperties()
            : this(new Layout2D.LayoutData(), 1f, HorizontalAlignment.Left, VerticalAlignment.Top)
        {
        }

        public TextBoxDrawProperties(Vector2 size, HorizontalAlignment h, VerticalAlignment v)
            : this(new Layout2D.LayoutData(size), 1f, h, v)
        {
        }

        public TextBoxDrawProperties(Layout2D.LayoutData layout, HorizontalAlignment h, VerticalAlignment v)
            : this(layout, 1f, h, v)
        {
        }

        public TextBoxDrawProperties(Layout2D.LayoutData layout, float scale, HorizontalAlignment h, VerticalAlignment v)
        {
            Scale = scale;
        }

        internal float Scale { get; }
    }
}
