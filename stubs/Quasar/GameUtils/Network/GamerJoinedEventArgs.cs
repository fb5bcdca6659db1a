// Stand-in for the engine's gamer-joined event data of a session.
using System;

namespace Quasar.GameUtils.Network
{
    public class GamerJoinedEventArgs : EventArgs
    {
        public GamerJoinedEventArgs(INetworkGamer gamer)
        {
            Gamer = gamer;
        }

        public INetworkGamer Gamer { get; }
    }
}
