// Stand-in for XNA's host-changed event data (the host never changes here: a session ends with its host).
using System;

namespace Microsoft.Xna.Framework.Net
{
    public class HostChangedEventArgs : EventArgs
    {
        public NetworkGamer NewHost { get; }
    }
}
