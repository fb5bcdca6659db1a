// SKELETON (generated from the inventory; to be filled in)
namespace Quasar.GUI.Controls
{
    public enum GroupNavigateMode
    {
        Free,
    }
}
