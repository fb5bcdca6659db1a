// Stand-in for XNA's reasons a network session ends: here only its host ends one.
namespace Microsoft.Xna.Framework.Net
{
    public enum NetworkSessionEndReason
    {
        HostEndedSession,
    }
}
