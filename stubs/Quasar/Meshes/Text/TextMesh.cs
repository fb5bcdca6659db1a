// SKELETON (generated from the inventory; to be filled in)
using System;
using System.Text;
using Microsoft.Xna.Framework;

namespace Quasar.Meshes.Text
{
    public class TextMesh : Quasar.Meshes.Mesh
    {
        public TextMesh(BitmapFont font, TextDrawProperties properties) { throw new NotImplementedException(); }
        public TextMesh(BitmapFont font, TextDrawProperties properties, int capacity, bool parseValues) { throw new NotImplementedException(); }
        public Vector2 Offset { get; set; }
        public float Scale { get; set; }
        public StringBuilder StringBuilder { get; }
        public string Text { get; set; }
    }
}
