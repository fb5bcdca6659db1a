// Stand-in for the engine's gamer-left event data of a session.
using System;

namespace Quasar.GameUtils.Network
{
    public class GamerLeftEventArgs : EventArgs
    {
        public GamerLeftEventArgs(INetworkGamer gamer)
        {
            Gamer = gamer;
        }

        public INetworkGamer Gamer { get; }
    }
}
