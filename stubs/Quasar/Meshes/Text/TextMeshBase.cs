// Stand-in for what the engine's text meshes share: their text, offset and scale; nothing is drawn.
using System.Text;
using Microsoft.Xna.Framework;

namespace Quasar.Meshes.Text
{
    public abstract class TextMeshBase : Quasar.Meshes.Mesh
    {
        private readonly StringBuilder stringBuilder;

        internal TextMeshBase(int capacity, float scale)
        {
            stringBuilder = new StringBuilder(capacity);
            Scale = scale;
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
