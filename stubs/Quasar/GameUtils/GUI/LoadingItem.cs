// SKELETON (generated from the inventory; to be filled in)
namespace Quasar.GameUtils.GUI
{
    public class LoadingItem : Quasar.Global.RenderItem
    {
    }
}
