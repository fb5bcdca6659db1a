// Stand-in for the engine's packet reader of a session.
namespace Quasar.GameUtils.Network
{
    public interface IPacketReader
    {
    }
}
