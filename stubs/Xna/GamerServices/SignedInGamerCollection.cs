// Stand-in for XNA's collection of the gamers signed in on this machine.
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.GamerServices
{
    public class SignedInGamerCollection : GamerCollection<SignedInGamer>
    {
        public SignedInGamerCollection(IList<SignedInGamer> list) : base(list) { }

        /// <summary>The gamer signed in on a pad, or null.</summary>
        public SignedInGamer this[PlayerIndex index]
        {
            get
            {
                foreach (SignedInGamer gamer in this)
                {
                    if (gamer.PlayerIndex == index)
                        return gamer;
                }

                return null;
            }
        }
    }
}
