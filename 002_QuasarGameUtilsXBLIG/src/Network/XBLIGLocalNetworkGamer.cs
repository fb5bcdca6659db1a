using Microsoft.Xna.Framework.Net;
using Quasar.GameUtils.Network;

namespace Quasar.GameUtils.XBLIG.Network
{
    /// <summary>
    /// A gamer of this console in an XNA network session, as the library's session shows them.
    /// </summary>
    public class XBLIGLocalNetworkGamer : XBLIGNetworkGamer, ILocalNetworkGamer
    {
        internal XBLIGLocalNetworkGamer(XBLIGSession session, LocalNetworkGamer gamer)
            : base(session, gamer)
        {
        }
    }
}
