// SKELETON (generated from the inventory; to be filled in)
using System;
using Microsoft.Xna.Framework;

namespace Quasar.Meshes.Text
{
    public class TextDrawProperties
    {
        public TextDrawProperties(HorizontalAlignment alignment) { throw new NotImplementedException(); }
        public TextDrawProperties(float scale, HorizontalAlignment alignment) { throw new NotImplementedException(); }
        public TextDrawProperties(Vector2 offset, HorizontalAlignment alignment) { throw new NotImplementedException(); }
    }
}
