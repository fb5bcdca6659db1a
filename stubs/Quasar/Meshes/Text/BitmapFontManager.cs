// Stand-in for the engine's font manager: a placeholder font for any name.
using Quasar.Textures;

namespace Quasar.Meshes.Text
{
    public static class BitmapFontManager
    {
        private static readonly PlaceholderDictionary<BitmapFont> fonts = new PlaceholderDictionary<BitmapFont>(name => new BitmapFont());

        public static PlaceholderDictionary<BitmapFont> Fonts
        {
            get { return fonts; }
        }
    }
}
