// SKELETON (generated from the inventory; to be filled in)
using System;

namespace Microsoft.Xna.Framework.Net
{
    public class LocalNetworkGamer : Microsoft.Xna.Framework.Net.NetworkGamer
    {
        public bool IsDataAvailable { get; }
        public void EnableSendVoice(NetworkGamer remoteGamer, bool enable) { throw new NotImplementedException(); }
        public int ReceiveData(PacketReader data, out NetworkGamer sender) { throw new NotImplementedException(); }
        public void SendData(PacketWriter data, SendDataOptions options, NetworkGamer recipient) { throw new NotImplementedException(); }
    }
}
