// Stand-in for the engine's text mesh: keeps its text, offset and scale; nothing is drawn.
using System.Text;
using Microsoft.Xna.Framework;

namespace Quasar.Meshes.Text
{
    public class TextMesh : Quasar.Meshes.Mesh
    {
        private readonly StringBuilder stringBuilder;

        public TextMesh(BitmapFont font, TextDrawProperties properties)
            : this(font, properties, 16, false)
        {
        }

        public TextMesh(BitmapFont font, TextDrawProperties properties, int capacity, bool parseValues)
        {
            stringBuilder = new StringBuilder(capacity);
            Offset = properties.Offset;
            Scale = properties.Scale;
        }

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
