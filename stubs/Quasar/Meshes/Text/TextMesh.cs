// Stand-in for the engine's text mesh: keeps its text, offset and scale; nothing is drawn.
namespace Quasar.Meshes.Text
{
    public class TextMesh : TextMeshBase
    {
        public TextMesh(BitmapFont font, TextDrawProperties properties)
            : this(font, properties, 16, false)
        {
        }

        public TextMesh(BitmapFont font, TextDrawProperties properties, int capacity, bool parseValues)
            : base(capacity, properties.Scale)
        {
            Offset = properties.Offset;
        }
    }
}
