// SKELETON (generated from the inventory; to be filled in)
using System;
using System.Text;
using Microsoft.Xna.Framework;

namespace Quasar.Meshes.Text
{
    public class TextBoxMesh : Quasar.Meshes.Mesh
    {
        public TextBoxMesh(BitmapFont font, TextBoxDrawProperties properties, int capacity) { throw new NotImplementedException(); }
        public TextBoxMesh(BitmapFont font, TextBoxDrawProperties properties, int capacity, bool parseValues) { throw new NotImplementedException(); }
        public TextBoxDrawProperties DrawProperties { get; set; }
        public Vector2 Offset { get; set; }
        public float Scale { get; set; }
        public StringBuilder StringBuilder { get; }
        public string Text { get; set; }
    }
}
