// SKELETON (generated from the inventory; to be filled in)
using System;
using Quasar.GameUtils.Game;

namespace Quasar
{
    public class XNAGame : Microsoft.Xna.Framework.Game
    {
        public void Run(BaseGame game) { throw new NotImplementedException(); }
    }
}
