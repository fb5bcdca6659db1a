// Stand-in for the engine's text layout settings: where a text mesh starts and at what scale
// (the alignment is not kept).
using Microsoft.Xna.Framework;

namespace Quasar.Meshes.Text
{
    public class TextDrawProperties
    {
        public TextDrawProperties(HorizontalAlignment alignment)
            : this(Vector2.Zero, 1f, alignment)
        {
        }

        public TextDrawProperties(float scale, HorizontalAlignment alignment)
            : this(Vector2.Zero, scale, alignment)
        {
        }

        public TextDrawProperties(Vector2 offset, HorizontalAlignment alignment)
            : this(offset, 1f, alignment)
        {
        }

        private TextDrawProperties(Vector2 offset, float scale, HorizontalAlignment alignment)
        {
            Offset = offset;
            Scale = scale;
        }

        internal Vector2 Offset { get; }

        internal float Scale { get; }
    }
}
