// SKELETON (generated from the inventory; to be filled in)
namespace Quasar.Meshes.Text
{
    public enum VerticalAlignment
    {
        Top,
        Center,
        Middle,
        Bottom,
    }
}
