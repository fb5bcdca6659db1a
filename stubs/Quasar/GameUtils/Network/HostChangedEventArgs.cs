// Stand-in for the engine's host-changed event data of a session.
using System;

namespace Quasar.GameUtils.Network
{
    public class HostChangedEventArgs : EventArgs
    {
        public HostChangedEventArgs(INetworkGamer newHost)
        {
            NewHost = newHost;
        }

        public INetworkGamer NewHost { get; }
    }
}
