// Stand-in for XNA's game-ended event data.
using System;

namespace Microsoft.Xna.Framework.Net
{
    public class GameEndedEventArgs : EventArgs
    {
    }
}
