// Stand-in for the engine's platform interface: the base a platform library (here the XBLIG one)
// derives from, with the table of gamers signed in on each pad. A bare platform has no trial, no
// friends, no messages and no guide.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Quasar.GUI;

namespace Quasar.GameUtils.Game
{
    public abstract class PlatformInterface
    {
        public Action<PlayerIndex, ISignedInGamer> SignedIn;
        public Action<PlayerIndex, ISignedInGamer> SignedOut;
        protected ISignedInGamer[] gamers = new ISignedInGamer[4];
        protected static PlatformInterface instance;
        protected List<ISignedInGamer> signedGamers = new List<ISignedInGamer>();

        public IEnumerable<ISignedInGamer> Gamers
        {
            get { return signedGamers; }
        }

        public virtual bool HasMessaging
        {
            get { return false; }
        }

        public static PlatformInterface Instance
        {
            get { return instance; }
        }

        public virtual bool IsGuideVisible
        {
            get { return false; }
        }

        public virtual bool IsTrial
        {
            get { return false; }
        }

        public virtual bool SupportsFriends
        {
            get { return false; }
        }

        public virtual bool SupportsInGameUnlock
        {
            get { return false; }
        }

        public virtual bool SupportsUnlock
        {
            get { return false; }
        }

        public virtual bool CanSendMessages(PlayerIndex who)
        {
            return false;
        }

        /// <summary>The gamer signed in on a pad, or null.</summary>
        public ISignedInGamer GetGamer(PlayerIndex index)
        {
            return gamers[(int)index];
        }

        public virtual bool OpenURL(string url)
        {
            return false;
        }

        public virtual bool SendToFriends(PlayerIndex who, string message)
        {
            return false;
        }

        public virtual void ShowGamerCard(PlayerIndex who, IGamer gamer)
        {
        }

        public virtual void ShowSignIn(int paneCount, bool onlineOnly)
        {
        }

        /// <summary>With no text input the handler is told at once that there is no text.</summary>
        public virtual void ShowTextInput(PlayerIndex who, string title, string message, string defaultText, PlatformInterface.TextInputResult handler, Layout layout)
        {
            handler(false, who, "");
        }

        public virtual void TryBuy(PlayerIndex who, Layout layout)
        {
            TryBuy(who);
        }

        public virtual bool TryBuy(PlayerIndex who)
        {
            return false;
        }

        public virtual void Update()
        {
        }

        public delegate void TextInputResult(bool valid, PlayerIndex who, string text);
    }
}
