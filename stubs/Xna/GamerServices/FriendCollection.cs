// SKELETON (generated from the inventory; to be filled in)
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.GamerServices
{
    public class FriendCollection : Microsoft.Xna.Framework.GamerServices.GamerCollection<Microsoft.Xna.Framework.GamerServices.FriendGamer>
    {
        public FriendCollection(IList<FriendGamer> list) : base(list) { }
    }
}
