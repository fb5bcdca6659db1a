using Microsoft.Xna.Framework.Net;
using Quasar.GameUtils.Network;

namespace Quasar.GameUtils.XBLIG.Network
{
    /// <summary>
    /// Translates XNA's network values into the library's.
    /// </summary>
    public static class XBLIGNetworkInterface
    {
        public static SessionEndReason EndReason(NetworkSessionEndReason reason)
        {
            // A session ends only when its host ends it.
            return SessionEndReason.HostEndedSession;
        }

        public static SessionState SessionState(NetworkSessionState state)
        {
            switch (state)
            {
                case NetworkSessionState.Playing:
                    return Quasar.GameUtils.Network.SessionState.Playing;
                case NetworkSessionState.Ended:
                    return Quasar.GameUtils.Network.SessionState.Ended;
                default:
                    return Quasar.GameUtils.Network.SessionState.Lobby;
            }
        }
    }
}
