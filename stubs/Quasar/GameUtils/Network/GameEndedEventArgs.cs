// Stand-in for the engine's game-ended event data of a session.
using System;

namespace Quasar.GameUtils.Network
{
    public class GameEndedEventArgs : EventArgs
    {
    }
}
