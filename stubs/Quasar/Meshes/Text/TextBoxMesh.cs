// Stand-in for the engine's text box mesh: keeps its text, box settings, offset and scale;
// nothing is drawn.
namespace Quasar.Meshes.Text
{
    public class TextBoxMesh : TextMeshBase
    {
        public TextBoxMesh(BitmapFont font, TextBoxDrawProperties properties, int capacity)
            : this(font, properties, capacity, false)
        {
        }

        public TextBoxMesh(BitmapFont font, TextBoxDrawProperties properties, int capacity, bool parseValues)
            : base(capacity, properties.Scale)
        {
            DrawProperties = properties;
        }

        public TextBoxDrawProperties DrawProperties { get; set; }
    }
}
