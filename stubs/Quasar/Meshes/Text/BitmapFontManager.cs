// SKELETON (generated from the inventory; to be filled in)
using System.Collections.Generic;

namespace Quasar.Meshes.Text
{
    public static class BitmapFontManager
    {
        public static Dictionary<string, BitmapFont> Fonts { get; }
    }
}
