// Stand-in for XNA's guide. It never shows: sign-in signs a profile in at once, the keyboard hands
// back its default text at once, a message to friends goes to standard output as the message screen
// would show it, and there are no gamer cards. The game is always a trial and the marketplace never
// completes a purchase; only a test may set the game as bought.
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
            return CompletedAsyncResult.Complete(defaultText, callback, state);
        }

        public static string EndShowKeyboardInput(IAsyncResult result)
        {
            return (string)((CompletedAsyncResult)result).Result;
        }

        public static void ShowComposeMessage(PlayerIndex player, string text, IEnumerable<Gamer> recipients)
        {
            Console.WriteLine("Message to friends: " + text);
        }

        public static void ShowGamerCard(PlayerIndex player, Gamer gamer)
        {
        }

        public static void ShowMarketplace(PlayerIndex player)
        {
        }

        /// <summary>Every profile is an online one, so an online-only sign-in signs one in too.</summary>
        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
            SignedInGamer.SignInNextFreePad();
        }

        /// <summary>Test hook: sets the game as bought (true) or back to a trial (false).</summary>
        internal static void SetBought(bool value)
        {
            bought = value;
        }
    }
}
