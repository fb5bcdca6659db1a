// Stand-in for the engine's reasons a session ends.
namespace Quasar.GameUtils.Network
{
    public enum SessionEndReason
    {
        HostEndedSession,
    }
}
