// Stand-in for the engine's text box mesh: keeps its text, box settings, offset and scale;
// nothing is drawn.
using System.Text;
using Microsoft.Xna.Framework;

namespace Quasar.Meshes.Text
{
    public class TextBoxMesh : Quasar.Meshes.Mesh
    {
        private readonly StringBuilder stringBuilder;

        public TextBoxMesh(BitmapFont font, TextBoxDrawProperties properties, int capacity)
            : this(font, properties, capacity, false)
        {
        }

        public TextBoxMesh(BitmapFont font, TextBoxDrawProperties properties, int capacity, bool parseValues)
        {
            stringBuilder = new StringBuilder(capacity);
            DrawProperties = properties;
            Scale = properties.Scale;
        }

        public TextBoxDrawProperties DrawProperties { get; set; }

        public Vector2 Offset { get; set; }

        public float Scale { get; set; }

        public StringBuilder StringBuilder
        {
            get { return stringBuilder; }
        }

        public string Text
        {
            get { return stringBuilder.ToString(); }
            set
            {
                stringBuilder.Length = 0;
                stringBuilder.Append(value);
            }
        }

        internal override string ShownText
        {
            get { return stringBuilder.ToString(); }
        }
    }
}
