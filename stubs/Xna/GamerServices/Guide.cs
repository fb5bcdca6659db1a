// SKELETON (generated from the inventory; to be filled in)
using System;
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.GamerServices
{
    public static class Guide
    {
        public static bool IsTrialMode { get; }
        public static bool IsVisible { get; }
        public static bool SimulateTrialMode { get; set; }
        public static IAsyncResult BeginShowKeyboardInput(PlayerIndex player, string title, string description, string defaultText, AsyncCallback callback, object state) { throw new NotImplementedException(); }
        public static string EndShowKeyboardInput(IAsyncResult result) { throw new NotImplementedException(); }
        public static void ShowComposeMessage(PlayerIndex player, string text, IEnumerable<Gamer> recipients) { throw new NotImplementedException(); }
        public static void ShowGamerCard(PlayerIndex player, Gamer gamer) { throw new NotImplementedException(); }
        public static void ShowMarketplace(PlayerIndex player) { throw new NotImplementedException(); }
        public static void ShowSignIn(int paneCount, bool onlineOnly) { throw new NotImplementedException(); }
    }
}
