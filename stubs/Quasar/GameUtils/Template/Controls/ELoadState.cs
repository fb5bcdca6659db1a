// SKELETON (generated from the inventory; to be filled in)
namespace Quasar.GameUtils.Template.Controls
{
    public enum ELoadState
    {
        Ready,
        Error,
    }
}
