// SKELETON (generated from the inventory; to be filled in)
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Quasar.GameUtils.Logic.Mode
{
    public abstract class SinglePlayerSetup<TMode> : Quasar.GameUtils.Logic.Mode.IGameSetup
    {
        protected SinglePlayerSetup(TMode mode, PlayerIndex playerIndex) { throw new NotImplementedException(); }
        public PlayerIndex PlayerIndex { get; }
        public List<PlayerIndex> PlayerIndices { get; }
        public virtual IPersistentGameData SetupPersistentData() { throw new NotImplementedException(); }
    }
}
