// SKELETON (generated from the inventory; to be filled in)
using System;

namespace Microsoft.Xna.Framework.GamerServices
{
    public class SignedInEventArgs : System.EventArgs
    {
        public SignedInEventArgs(SignedInGamer gamer) { throw new NotImplementedException(); }
        public SignedInGamer Gamer { get; }
    }
}
