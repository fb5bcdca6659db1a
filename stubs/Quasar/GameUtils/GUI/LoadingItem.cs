// Stand-in for the game layer's loading indicator: an item that draws nothing.
namespace Quasar.GameUtils.GUI
{
    public class LoadingItem : Quasar.Global.RenderItem
    {
    }
}
