/*
 * Implements PlatformInterface for XNA gamer services, mapping its calls onto Guide and
 * SignedInGamer. Init creates the single instance once and adds a GamerServicesComponent to the
 * game. The constructor subscribes to SignedInGamer's sign-in events and replays gamers who are
 * already signed in, so the gamers array and signedGamers list follow the platform's state and
 * each change is re-raised as SignedIn or SignedOut. Guide calls are skipped while the Guide is
 * visible, and their exceptions are swallowed. Keyboard input is asynchronous, and its result
 * reaches the caller's handler under the engine's render lock.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Quasar.GameUtils.Game;
using Quasar.GUI;
using Quasar.Input;
using Quasar.Language;
using Quasar.Global;

namespace Quasar.GameUtils.XBLIG.Game
{
    public class XBLIGPlatformInterface : PlatformInterface
    {
        /// <summary>
        /// Casts the shared base instance, so this throws InvalidCastException if another
        /// PlatformInterface subclass was initialised.
        /// </summary>
        public new static XBLIGPlatformInterface Instance
        {
            get
            {
                return (XBLIGPlatformInterface)PlatformInterface.Instance;
            }
        }

        public static void Init(XNAGame game)
        {
            // A second Init does nothing, so the gamer services component is added only once.
            if (instance == null)
            {
                instance = new XBLIGPlatformInterface();
                
                // Add the GamerServicesComponent.
                game.Components.Add(new GamerServicesComponent(game));
            }
        }


        /*
         * <summary>
         * Shows the XBOX360 sign in screen.
         * </summary>
         */
        public override void ShowSignIn(int PaneCount, bool onlineOnly)
        {
            // Opening the sign-in screen while the Guide is already up is skipped, and any
            // exception is ignored, so a failure does nothing visible.
            if (!Guide.IsVisible)
            {
                try
                {
                    Guide.ShowSignIn(PaneCount, onlineOnly);
                }
                catch (Exception)
                {
                }
            }
        }


        /*
         * <summary>
         * Shows the game card for the given gamer.
         * </summary>
         */
        public override void ShowGamerCard(PlayerIndex who, IGamer gamer)
        {
            // Gamers that are not XBLIGGamer are ignored, since only they carry an XNA Gamer to
            // show.
            if (!Guide.IsVisible && gamer is XBLIGGamer)
            {
                try
                {
                    Guide.ShowGamerCard(who, ((XBLIGGamer)gamer).Gamer);
                }
                catch (Exception)
                {
                }
            }
        }

        public override void Update()
        {
            // Game input is switched off for as long as the Guide is on screen and back on once it
            // closes.
            InputManager.Enabled = !Guide.IsVisible;
        }

        public override bool IsTrial
        {
            get
            {
                return Guide.IsTrialMode;
            }
        }

        public override bool IsGuideVisible
        {
            get
            {
                return XBLIGUtils.IsGuideVisible;
            }
        }

        public override bool SupportsInGameUnlock
        {
            get { return true; }
        }

        public override bool SupportsUnlock
        {
            get { return true; }
        }

        public override bool SupportsFriends
        {
            get { return true; }
        }

        public override bool HasMessaging
        {
            get { return true; }
        }

        private XBLIGPlatformInterface()
        {
            SignedInGamer.SignedIn += SignedInGamer_SignedIn;
            SignedInGamer.SignedOut += SignedInGamer_SignedOut;

            // Replays gamers signed in before construction through the same handler, with a null
            // sender, so they are registered too.
            foreach (SignedInGamer g in SignedInGamer.SignedInGamers)
                SignedInGamer_SignedIn(null, new SignedInEventArgs(g));
        }

        /// <summary>
        /// For debug only.
        /// </summary>
        public void SimulateTrialMode()
        {
            Guide.SimulateTrialMode = true;
        }

        /*
         * <summary>
         * Checks if a gamer with the same action has already been signed in; otherwise
         * it creates a new XBLIGSignedInGamer.
         * </summary>
         */
        private XBLIGSignedInGamer CheckGamer(SignedInGamer gamer)
        {
            // Reuses the stored wrapper when this slot still holds the same SignedInGamer;
            // otherwise a new wrapper is made.
            XBLIGSignedInGamer xbligGamer = GetGamer(gamer.PlayerIndex) as XBLIGSignedInGamer;

            if (xbligGamer != null && xbligGamer.SignedInGamer == gamer)
                return xbligGamer;

            return new XBLIGSignedInGamer(gamer);
        }

        private void SignedInGamer_SignedIn(object sender, SignedInEventArgs e)
        {
            XBLIGSignedInGamer g = CheckGamer(e.Gamer);
            gamers[(int) g.PlayerIndex]= g;
            signedGamers.Add(g);

            if (SignedIn != null)
                SignedIn(e.Gamer.PlayerIndex, g);
        }

        private void SignedInGamer_SignedOut(object sender, SignedOutEventArgs e)
        {
            XBLIGSignedInGamer g = CheckGamer(e.Gamer);
            // Because CheckGamer returns the stored wrapper when the slot still holds this gamer,
            // Remove gets the same object that the sign-in handler added.
            signedGamers.Remove(g);
            gamers[(int)g.PlayerIndex] = null;

            if (SignedOut != null)
                SignedOut(e.Gamer.PlayerIndex, g);
        }

        public override bool OpenURL(string url)
        {
            return false;
        }

        public override void TryBuy(PlayerIndex who, Layout layout)
        {
            // The error message is shown only when the purchase could not start and the Guide is
            // not already covering the screen.
            if (!TryBuy(who) && !Guide.IsVisible)
                layout.ShowMessage(LanguageManager.Texts["DOH"], LanguageManager.Texts["ERROR_PURCHASE"]);
        }

        public override bool TryBuy(PlayerIndex who)
        {
            bool success = false;

            // Null when no one is signed in at that index, in which case the result stays false.
            SignedInGamer gamer = SignedInGamer.SignedInGamers[who];

            if (gamer != null)
            {
                // Gamers without purchase privileges get false, and no marketplace is shown.
                if (gamer.Privileges.AllowPurchaseContent)
                {
                    try
                    {
                        Guide.ShowMarketplace(who);
                        success = true;
                    }
                    catch (Exception) { }
                }
            }

            return success;
        }

        public override void ShowTextInput(PlayerIndex who, string title, string message, string defaultText, PlatformInterface.TextInputResult handler, Layout layout)
        {
            // Guide is already up (paused).
            if (Guide.IsVisible)
            {
                // The handler is answered at once with valid false and empty text, so callers
                // always get exactly one reply.
                handler(false, who, "");
                return;
            }

            try
            {
                // The pair of player index and handler travels as the async state and is read back
                // in TextInputEnded.
                Guide.BeginShowKeyboardInput(who, title, message,
                    defaultText, TextInputEnded, new KeyValuePair<PlayerIndex, PlatformInterface.TextInputResult>(who, handler));
            }
            catch (Exception)
            {
                handler(false, who, "");
            }
        }

        private void TextInputEnded(IAsyncResult result)
        {
            try
            {
                string inputText = null;
                // A keyboard that fails to end (the gamer signed out) is answered as cancelled.
                try { inputText = Guide.EndShowKeyboardInput(result); }
                catch (Exception) { }

                // This is the pair passed as state to BeginShowKeyboardInput.
                KeyValuePair<PlayerIndex, PlatformInterface.TextInputResult> pair = (KeyValuePair<PlayerIndex, PlatformInterface.TextInputResult>)result.AsyncState;

                // The handler runs while holding the engine's render lock, so it never overlaps
                // code that holds the same lock.
                lock(Engine.Instance.RenderLock)
                    if (pair.Value != null)
                    {
                        // A cancelled or failed keyboard leaves inputText null, so the handler
                        // gets valid false and null text, unlike the empty text sent on the early
                        // paths.
                        pair.Value(inputText != null, pair.Key, inputText);
                    }
            }
            catch (Exception) { }
        }

        public override bool CanSendMessages(PlayerIndex who)
        {
            // Messaging requires the player to be signed in to Live.
            return XBLIGUtils.IsSignedInToLive(who);
        }

        public override bool SendToFriends(PlayerIndex who, string message)
        {
            return XBLIGUtils.SendToFriends(who, message);
        }
    }
}
