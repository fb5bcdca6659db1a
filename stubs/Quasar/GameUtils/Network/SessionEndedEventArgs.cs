// SKELETON (generated from the inventory; to be filled in)
using System;

namespace Quasar.GameUtils.Network
{
    public class SessionEndedEventArgs : System.EventArgs
    {
        public SessionEndedEventArgs(SessionEndReason reason) { throw new NotImplementedException(); }
    }
}
