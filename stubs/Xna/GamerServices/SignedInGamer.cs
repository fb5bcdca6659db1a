// SKELETON (generated from the inventory; to be filled in)
using System;

namespace Microsoft.Xna.Framework.GamerServices
{
    public class SignedInGamer : Microsoft.Xna.Framework.GamerServices.Gamer
    {
        public PlayerIndex PlayerIndex { get; }
        public GamerPrivileges Privileges { get; }
        public static event EventHandler<SignedInEventArgs> SignedIn;
        public static event EventHandler<SignedOutEventArgs> SignedOut;
        public FriendCollection GetFriends() { throw new NotImplementedException(); }
    }
}
