using Microsoft.Xna.Framework.Net;
using Quasar.GameUtils.Network;

namespace Quasar.GameUtils.XBLIG.Network
{
    /// <summary>
    /// The properties of an XNA network session, as the library's session shows them.
    /// </summary>
    public class XBLIGSessionProperties : ISessionProperties
    {
        private NetworkSessionProperties properties;

        public XBLIGSessionProperties(NetworkSessionProperties properties)
        {
            this.properties = properties;
        }

        public NetworkSessionProperties Properties
        {
            get { return properties; }
        }
    }
}
