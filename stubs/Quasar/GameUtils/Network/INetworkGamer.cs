// Stand-in for the engine's network gamer, as a session of any platform shows them.
namespace Quasar.GameUtils.Network
{
    public interface INetworkGamer
    {
    }
}
