// SKELETON (generated from the inventory; to be filled in)
using System;

namespace Microsoft.Xna.Framework.GamerServices
{
    public class GamerServicesComponent : Microsoft.Xna.Framework.GameComponent
    {
        public GamerServicesComponent(Game game) : base(game) { throw new NotImplementedException(); }
    }
}
