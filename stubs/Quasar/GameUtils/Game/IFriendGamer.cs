// Stand-in for the engine's friend gamer.
namespace Quasar.GameUtils.Game
{
    public interface IFriendGamer : IGamer
    {
    }
}
