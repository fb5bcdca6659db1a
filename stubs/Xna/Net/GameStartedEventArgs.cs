// Stand-in for XNA's game-started event data.
using System;

namespace Microsoft.Xna.Framework.Net
{
    public class GameStartedEventArgs : EventArgs
    {
    }
}
