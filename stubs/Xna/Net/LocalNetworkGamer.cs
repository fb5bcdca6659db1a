// Stand-in for XNA's local network gamer: a gamer of this side of a session, who sends packets to other
// gamers and keeps the packets sent to them until they are read. There is no voice.
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.Net
{
    public class LocalNetworkGamer : NetworkGamer
    {
        private readonly NetworkSession session;
        private readonly Queue<KeyValuePair<NetworkGamer, byte[]>> received = new Queue<KeyValuePair<NetworkGamer, byte[]>>();

        internal LocalNetworkGamer(NetworkSession session, byte id, string gamertag)
            : base(id, gamertag, true)
        {
            this.session = session;
        }

        public bool IsDataAvailable
        {
            get { return received.Count > 0; }
        }

        public void EnableSendVoice(NetworkGamer remoteGamer, bool enable)
        {
        }

        /// <summary>Puts the oldest packet into the reader, at its start; returns its length.</summary>
        public int ReceiveData(PacketReader data, out NetworkGamer sender)
        {
            KeyValuePair<NetworkGamer, byte[]> packet = received.Dequeue();
            data.SetData(packet.Value);
            sender = packet.Key;
            return packet.Value.Length;
        }

        /// <summary>Sends what the writer holds to the recipient; the writer is empty afterwards.</summary>
        public void SendData(PacketWriter data, SendDataOptions options, NetworkGamer recipient)
        {
            session.Deliver(this, data.TakeData(), recipient);
        }

        internal void Receive(byte[] data, NetworkGamer sender)
        {
            received.Enqueue(new KeyValuePair<NetworkGamer, byte[]>(sender, data));
        }
    }
}
