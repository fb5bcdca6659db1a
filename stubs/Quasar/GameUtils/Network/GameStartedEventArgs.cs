// Stand-in for the engine's game-started event data of a session.
using System;

namespace Quasar.GameUtils.Network
{
    public class GameStartedEventArgs : EventArgs
    {
    }
}
