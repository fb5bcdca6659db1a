// SKELETON (generated from the inventory; to be filled in)
namespace Quasar.GUI
{
    public enum DialogResult
    {
        OK,
        Yes,
        Selection1,
    }
}
