// SKELETON (generated from the inventory; to be filled in)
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
        protected ISignedInGamer[] gamers;
        protected static PlatformInterface instance;
        protected List<ISignedInGamer> signedGamers;
        public IEnumerable<ISignedInGamer> Gamers { get; }
        public virtual bool HasMessaging { get; }
        public static PlatformInterface Instance { get; }
        public virtual bool IsGuideVisible { get; }
        public virtual bool IsTrial { get; }
        public virtual bool SupportsFriends { get; }
        public virtual bool SupportsInGameUnlock { get; }
        public virtual bool SupportsUnlock { get; }
        public virtual bool CanSendMessages(PlayerIndex who) { throw new NotImplementedException(); }
        public ISignedInGamer GetGamer(PlayerIndex index) { throw new NotImplementedException(); }
        public virtual bool OpenURL(string url) { throw new NotImplementedException(); }
        public virtual bool SendToFriends(PlayerIndex who, string message) { throw new NotImplementedException(); }
        public virtual void ShowGamerCard(PlayerIndex who, IGamer gamer) { throw new NotImplementedException(); }
        public virtual void ShowSignIn(int paneCount, bool onlineOnly) { throw new NotImplementedException(); }
        public virtual void ShowTextInput(PlayerIndex who, string title, string message, string defaultText, PlatformInterface.TextInputResult handler, Layout layout) { throw new NotImplementedException(); }
        public virtual void TryBuy(PlayerIndex who, Layout layout) { throw new NotImplementedException(); }
        public virtual bool TryBuy(PlayerIndex who) { throw new NotImplementedException(); }
        public virtual void Update() { throw new NotImplementedException(); }

        public delegate void TextInputResult(bool valid, PlayerIndex who, string text);
    }
}
