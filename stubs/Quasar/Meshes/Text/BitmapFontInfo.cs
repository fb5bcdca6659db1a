// Stand-in for the engine's bitmap font metrics.
namespace Quasar.Meshes.Text
{
    public class BitmapFontInfo
    {
        internal BitmapFontInfo(int baseHeight)
        {
            BaseHeight = baseHeight;
        }

        public int BaseHeight { get; }
    }
}
