// SKELETON (generated from the inventory; to be filled in)
namespace Quasar.Meshes.Text
{
    public enum HorizontalAlignment
    {
        Left,
        Center,
        Right,
    }
}
