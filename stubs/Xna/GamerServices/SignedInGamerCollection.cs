// SKELETON (generated from the inventory; to be filled in)
using System;
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.GamerServices
{
    public class SignedInGamerCollection : Microsoft.Xna.Framework.GamerServices.GamerCollection<Microsoft.Xna.Framework.GamerServices.SignedInGamer>
    {
        public SignedInGamerCollection(IList<SignedInGamer> list) : base(list) { }
        public SignedInGamer this[PlayerIndex index] { get { throw new NotImplementedException(); } }
    }
}
