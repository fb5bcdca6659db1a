// The partner-game unlock codes are a scheme the original code keeps hidden. It stays in force and is
// not made up here: no code is accepted and none is generated.
using Microsoft.Xna.Framework;

namespace Quasar.GameUtils.XBLIG.CrossPromotion
{
    public static class CrossPromotionCodes
    {
        /// <summary>Refuses every code.</summary>
        public static bool CheckCode(PlayerIndex player, string code, out string gameId)
        {
            gameId = null;
            return false;
        }

        /// <summary>Makes no code: gives an empty one and false.</summary>
        public static bool GenerateCode(PlayerIndex player, string gameCode, out string code)
        {
            code = "";
            return false;
        }
    }
}
