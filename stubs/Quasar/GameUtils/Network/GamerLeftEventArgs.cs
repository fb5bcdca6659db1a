// SKELETON (generated from the inventory; to be filled in)
using System;

namespace Quasar.GameUtils.Network
{
    public class GamerLeftEventArgs : System.EventArgs
    {
        public GamerLeftEventArgs(INetworkGamer gamer) { throw new NotImplementedException(); }
    }
}
