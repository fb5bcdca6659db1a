// Stand-in for the engine's player helpers: names and sign-in state of the profiles on the pads,
// a colour per pad; rich presence is plain (no friend sees it).
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Quasar.GameUtils.Game;

namespace Quasar.GameUtils.Player
{
    public class Player
    {
        private static readonly Vector3[] colors =
        {
            new Vector3(0.2f, 0.8f, 0.2f),
            new Vector3(0.2f, 0.4f, 1.0f),
            new Vector3(1.0f, 0.3f, 0.2f),
            new Vector3(1.0f, 0.85f, 0.1f),
        };

        /// <summary>The name of a pad with nobody signed in.</summary>
        public static string GuestName
        {
            get { return "Guest"; }
        }

        public static Vector3 GetPlayerColor(PlayerIndex index)
        {
            return colors[(int)index];
        }

        public static string GetPlayerName(PlayerIndex index)
        {
            SignedInGamer gamer = Gamer.SignedInGamers[index];
            return gamer != null ? gamer.Gamertag : GuestName;
        }

        public static bool IsSignedIn(PlayerIndex index)
        {
            return Gamer.SignedInGamers[index] != null;
        }

        public static void SetPresence(GamerPresenceMode mode)
        {
        }
    }
}
