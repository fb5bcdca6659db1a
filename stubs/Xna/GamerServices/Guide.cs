// Stand-in for XNA's guide. It never shows: sign-in signs a local profile in at once, the keyboard
// hands back its default text at once, and there are no messages or gamer cards. The game is always
// a trial and the marketplace never completes a purchase; only a test may set the game as bought.
using System;
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.GamerServices
{
    public static class Guide
    {
        private static bool bought;

        public static bool IsTrialMode
        {
            get { return !bought || SimulateTrialMode; }
        }

        public static bool IsVisible
        {
            get { return false; }
        }

        public static bool SimulateTrialMode { get; set; }

        public static IAsyncResult BeginShowKeyboardInput(PlayerIndex player, string title, string description, string defaultText, AsyncCallback callback, object state)
        {
            CompletedAsyncResult result = new CompletedAsyncResult(state, defaultText);

            if (callback != null)
                callback(result);

            return result;
        }

        public static string EndShowKeyboardInput(IAsyncResult result)
        {
            return (string)((CompletedAsyncResult)result).Result;
        }

        public static void ShowComposeMessage(PlayerIndex player, string text, IEnumerable<Gamer> recipients)
        {
        }

        public static void ShowGamerCard(PlayerIndex player, Gamer gamer)
        {
        }

        public static void ShowMarketplace(PlayerIndex player)
        {
        }

        /// <summary>No profile can sign in to an online service, so an online-only sign-in does nothing.</summary>
        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
            if (!onlineOnly)
                SignedInGamer.SignInNextFreePad();
        }

        /// <summary>Test hook: sets the game as bought (true) or back to a trial (false).</summary>
        internal static void SetBought(bool value)
        {
            bought = value;
        }
    }
}
