using Microsoft.Xna.Framework.Net;
using Quasar.GameUtils.Network;

namespace Quasar.GameUtils.XBLIG.Network
{
    /// <summary>
    /// An XNA packet reader, as the library's session hands it out.
    /// </summary>
    public class XNAPacketReader : IPacketReader
    {
        private PacketReader reader;

        public XNAPacketReader(PacketReader reader)
        {
            this.reader = reader;
        }

        public PacketReader Reader
        {
            get { return reader; }
        }
    }
}
