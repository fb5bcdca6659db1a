// SKELETON (generated from the inventory; to be filled in)
using System;

namespace Quasar.GameUtils.Network
{
    public class HostChangedEventArgs : System.EventArgs
    {
        public HostChangedEventArgs(INetworkGamer newHost) { throw new NotImplementedException(); }
    }
}
