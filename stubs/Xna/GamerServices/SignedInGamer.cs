// Stand-in for XNA's signed-in gamer: a local profile on a pad. "Player1" is signed in on pad One
// from the start; Guide.ShowSignIn signs one in for the next free pad. Every profile is signed in
// to the online service, but nobody has friends.
using System;
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.GamerServices
{
    public class SignedInGamer : Gamer
    {
        private static readonly List<SignedInGamer> signedIn = new List<SignedInGamer>();
        private static readonly SignedInGamerCollection collection = new SignedInGamerCollection(signedIn);
        private static readonly GamerPrivileges privileges = new GamerPrivileges();

        static SignedInGamer()
        {
            signedIn.Add(new SignedInGamer(PlayerIndex.One));
        }

        private SignedInGamer(PlayerIndex playerIndex)
        {
            PlayerIndex = playerIndex;
            Gamertag = "Player" + ((int)playerIndex + 1);
        }

        public PlayerIndex PlayerIndex { get; }

        public bool IsSignedInToLive
        {
            get { return true; }
        }

        public GamerPrivileges Privileges
        {
            get { return privileges; }
        }

        internal static SignedInGamerCollection Collection
        {
            get { return collection; }
        }

        public static event EventHandler<SignedInEventArgs> SignedIn;
        public static event EventHandler<SignedOutEventArgs> SignedOut;

        public FriendCollection GetFriends()
        {
            return new FriendCollection(new List<FriendGamer>());
        }

        /// <summary>Signs a local profile in on the first pad that has nobody; none if all four do.</summary>
        internal static void SignInNextFreePad()
        {
            for (PlayerIndex index = PlayerIndex.One; index <= PlayerIndex.Four; index++)
            {
                if (collection[index] == null)
                {
                    SignedInGamer gamer = new SignedInGamer(index);
                    signedIn.Add(gamer);

                    if (SignedIn != null)
                        SignedIn(null, new SignedInEventArgs(gamer));

                    return;
                }
            }
        }

        /// <summary>Test hook: the profile on a pad signs out (a player does it from the console's guide).</summary>
        internal static void SignOut(PlayerIndex index)
        {
            SignedInGamer gamer = collection[index];

            if (gamer == null)
                return;

            signedIn.Remove(gamer);

            if (SignedOut != null)
                SignedOut(null, new SignedOutEventArgs(gamer));
        }
    }
}
