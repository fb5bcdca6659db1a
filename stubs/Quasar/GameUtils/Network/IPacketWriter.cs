// Stand-in for the engine's packet writer of a session.
namespace Quasar.GameUtils.Network
{
    public interface IPacketWriter
    {
    }
}
