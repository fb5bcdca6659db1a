// Stand-in for XNA's network session states.
namespace Microsoft.Xna.Framework.Net
{
    public enum NetworkSessionState
    {
        Lobby,
        Playing,
        Ended,
    }
}
