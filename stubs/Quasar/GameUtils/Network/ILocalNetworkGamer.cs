// Stand-in for the engine's local network gamer (a gamer of this machine in a session).
namespace Quasar.GameUtils.Network
{
    public interface ILocalNetworkGamer : Quasar.GameUtils.Network.INetworkGamer
    {
    }
}
