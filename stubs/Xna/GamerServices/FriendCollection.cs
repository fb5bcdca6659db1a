// Stand-in for XNA's friend list of a signed-in gamer (always empty here).
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.GamerServices
{
    public class FriendCollection : GamerCollection<FriendGamer>
    {
        public FriendCollection(IList<FriendGamer> list) : base(list) { }
    }
}
