// SKELETON (generated from the inventory; to be filled in)
namespace Quasar.Meshes.Text
{
    public class BitmapFontInfo
    {
        public int BaseHeight { get; }
    }
}
