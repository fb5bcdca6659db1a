/*
 * Wraps an XNA signed-in gamer as the library's signed-in gamer. The pad and the Live sign-in
 * state are read from the wrapped gamer on each access, and the friends come back as new wrappers.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Quasar.GameUtils.Game;

namespace Quasar.GameUtils.XBLIG.Game
{
    /// <summary>
    /// Specialization of XBLIGGamer for a signed-in gamer: its pad, its online state and its friends.
    /// </summary>
    public class XBLIGSignedInGamer : XBLIGGamer, ISignedInGamer
    {
        public XBLIGSignedInGamer(SignedInGamer gamer) : base(gamer) { }

        public bool IsSignedInToService
        {
            get { return SignedInGamer.IsSignedInToLive; }
        }

        public PlayerIndex PlayerIndex
        {
            get { return SignedInGamer.PlayerIndex; }
        }

        public SignedInGamer SignedInGamer
        {
            // The cast holds because this class's constructor only accepts a SignedInGamer.
            get { return (SignedInGamer)Gamer; }
        }

        public IEnumerable<IFriendGamer> GetFriends()
        {
            // A new list is filled on each call, so the result reflects the friends at that call.
            List<IFriendGamer> friends = new List<IFriendGamer>();

            foreach (FriendGamer friend in SignedInGamer.GetFriends())
                friends.Add(new XBLIGFriendGamer(friend));

            return friends;
        }
    }
}
