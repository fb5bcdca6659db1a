// SKELETON (generated from the inventory; to be filled in)
using System;

namespace Microsoft.Xna.Framework.Net
{
    public class PacketWriter : System.IO.BinaryWriter
    {
        public PacketWriter() { throw new NotImplementedException(); }
    }
}
