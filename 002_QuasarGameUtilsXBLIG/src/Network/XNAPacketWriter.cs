using Microsoft.Xna.Framework.Net;
using Quasar.GameUtils.Network;

namespace Quasar.GameUtils.XBLIG.Network
{
    /// <summary>
    /// An XNA packet writer, as the library's session hands it out.
    /// </summary>
    public class XNAPacketWriter : IPacketWriter
    {
        private PacketWriter writer;

        public XNAPacketWriter(PacketWriter writer)
        {
            this.writer = writer;
        }

        public PacketWriter Writer
        {
            get { return writer; }
        }
    }
}
