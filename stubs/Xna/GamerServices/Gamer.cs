// Stand-in for XNA's gamer: a profile with its gamertag and the avatar it wears.
namespace Microsoft.Xna.Framework.GamerServices
{
    public abstract class Gamer
    {
        private readonly AvatarDescription avatar = AvatarDescription.CreateRandom();

        public string Gamertag { get; internal set; }

        /// <summary>The profiles signed in on this machine (pad One's "Player1" from the start).</summary>
        public static SignedInGamerCollection SignedInGamers
        {
            get { return SignedInGamer.Collection; }
        }

        public object Tag { get; set; }

        /// <summary>The avatar of the profile, one per gamer for its whole life.</summary>
        internal AvatarDescription Avatar
        {
            get { return avatar; }
        }
    }
}
