using Microsoft.Xna.Framework.Net;
using Quasar.GameUtils.Network;

namespace Quasar.GameUtils.XBLIG.Network
{
    /// <summary>
    /// A gamer of an XNA network session, as the library's session shows them.
    /// </summary>
    public class XBLIGNetworkGamer : INetworkGamer
    {
        private NetworkGamer gamer;

        internal XBLIGNetworkGamer(XBLIGSession session, NetworkGamer gamer)
        {
            this.gamer = gamer;
        }

        public NetworkGamer Gamer
        {
            get { return gamer; }
        }
    }
}
