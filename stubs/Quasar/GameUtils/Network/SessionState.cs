// Stand-in for the engine's session states.
namespace Quasar.GameUtils.Network
{
    public enum SessionState
    {
        Lobby,
        Playing,
        Ended,
    }
}
