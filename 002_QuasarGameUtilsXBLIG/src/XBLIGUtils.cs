/*
 * Small helpers that check a player's Live sign-in and the Guide's visibility, and open the
 * Guide's message screen addressed to that player's friends.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Quasar.GameUtils.Game;
using Quasar.GameUtils.XBLIG.Game;

namespace Quasar.GameUtils.XBLIG
{
    public static class XBLIGUtils
    {
        public static bool IsSignedInToLive(PlayerIndex i)
        {
            // Empty slots and gamers that are not XBLIG wrappers count as not signed in.
            XBLIGSignedInGamer gamer = PlatformInterface.Instance.GetGamer(i) as XBLIGSignedInGamer;
            if (gamer == null)
                return false;
            return gamer.IsSignedInToService;
        }

        public static bool SendToFriends(PlayerIndex pi, string message)
        {
            // Returns false without opening anything when the player is offline or the Guide is
            // already up; true means the compose screen opened, not that a message was sent.
            if (!IsSignedInToLive(pi))
                return false;

            if (IsGuideVisible)
                return false;

            try
            {
                XBLIGSignedInGamer g = (XBLIGSignedInGamer)XBLIGPlatformInterface.Instance.GetGamer(pi);
                Guide.ShowComposeMessage(pi, message, g.SignedInGamer.GetFriends());
            }
            catch (Exception) { return false; }

            return true;
        }

        public static bool IsGuideVisible
        {
            get { return Guide.IsVisible; }
        }
    }
}
