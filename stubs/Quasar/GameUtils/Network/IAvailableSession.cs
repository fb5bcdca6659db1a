// Stand-in for the engine's found session (one that a session search returned).
namespace Quasar.GameUtils.Network
{
    public interface IAvailableSession
    {
    }
}
