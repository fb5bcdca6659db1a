// SKELETON (generated from the inventory; to be filled in)
namespace Quasar.GameUtils.Game
{
    public interface IGamer
    {
    }
}
