using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;

namespace Quasar.GameUtils.XBLIG.Avatar
{
    public static class AvatarUtils
    {
        /// <summary>
        /// The avatar of the gamer signed in on the pad; a pad with nobody on it gets a random one.
        /// </summary>
        public static AvatarDescription GetAvatarDescription(PlayerIndex index)
        {
            SignedInGamer gamer = Gamer.SignedInGamers[index];

            if (gamer == null)
                return AvatarDescription.CreateRandom();

            return AvatarDescription.EndGetFromGamer(AvatarDescription.BeginGetFromGamer(gamer, null, null));
        }
    }
}
