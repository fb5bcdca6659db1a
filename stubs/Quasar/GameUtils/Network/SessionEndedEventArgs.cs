// Stand-in for the engine's event data when a session ends.
using System;

namespace Quasar.GameUtils.Network
{
    public class SessionEndedEventArgs : EventArgs
    {
        public SessionEndedEventArgs(SessionEndReason reason)
        {
            EndReason = reason;
        }

        public SessionEndReason EndReason { get; }
    }
}
