// SKELETON (generated from the inventory; to be filled in)
namespace Quasar.GUI
{
    public enum DialogOptions
    {
        OK,
        Yes,
        No,
        OkCancel,
        YesNo,
    }
}
