// SKELETON (generated from the inventory; to be filled in)
using System;
using System.IO;

namespace Microsoft.Xna.Framework.Net
{
    public class PacketReader : System.IO.BinaryReader
    {
        public PacketReader() : base(new MemoryStream()) { throw new NotImplementedException(); }
        public int Length { get; }
        public int Position { get; set; }
    }
}
