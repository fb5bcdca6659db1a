// Stand-in for the engine's bitmap font: a placeholder with no glyphs, measured as a fixed-width
// font of the placeholder's line height.
namespace Quasar.Meshes.Text
{
    public class BitmapFont
    {
        private const int LineHeight = 32;

        private readonly BitmapFontInfo fontInfo = new BitmapFontInfo(LineHeight);

        internal BitmapFont()
        {
        }

        public BitmapFontInfo FontInfo
        {
            get { return fontInfo; }
        }

        /// <summary>Width in pixels: half the line height a character.</summary>
        public int MeasureString(string text)
        {
            return text.Length * LineHeight / 2;
        }
    }
}
