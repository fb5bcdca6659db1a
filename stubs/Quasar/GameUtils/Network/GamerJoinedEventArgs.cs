// SKELETON (generated from the inventory; to be filled in)
using System;

namespace Quasar.GameUtils.Network
{
    public class GamerJoinedEventArgs : System.EventArgs
    {
        public GamerJoinedEventArgs(INetworkGamer gamer) { throw new NotImplementedException(); }
    }
}
