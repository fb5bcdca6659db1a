// SKELETON (generated from the inventory; to be filled in)
using System;
using Microsoft.Xna.Framework;
using Quasar.GameUtils.Game;

namespace Quasar.GameUtils.Player
{
    public class Player
    {
        public static string GuestName { get; }
        public static Vector3 GetPlayerColor(PlayerIndex index) { throw new NotImplementedException(); }
        public static string GetPlayerName(PlayerIndex index) { throw new NotImplementedException(); }
        public static bool IsSignedIn(PlayerIndex index) { throw new NotImplementedException(); }
        public static void SetPresence(GamerPresenceMode mode) { throw new NotImplementedException(); }
    }
}
