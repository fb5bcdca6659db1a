// SKELETON (generated from the inventory; to be filled in)
namespace Quasar.GameUtils.Network
{
    public interface IPacketReader
    {
    }
}
