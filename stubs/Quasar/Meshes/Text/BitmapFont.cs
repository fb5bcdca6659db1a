// SKELETON (generated from the inventory; to be filled in)
using System;

namespace Quasar.Meshes.Text
{
    public class BitmapFont
    {
        public BitmapFontInfo FontInfo { get; }
        public int MeasureString(string text) { throw new NotImplementedException(); }
    }
}
