// Stand-in for the engine's setup of a game owned by one controller.
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Quasar.GameUtils.Logic.Mode
{
    public abstract class SinglePlayerSetup<TMode> : Quasar.GameUtils.Logic.Mode.IGameSetup
    {
        private readonly PlayerIndex playerIndex;
        private readonly List<PlayerIndex> playerIndices;

        protected SinglePlayerSetup(TMode mode, PlayerIndex playerIndex)
        {
            this.playerIndex = playerIndex;
            playerIndices = new List<PlayerIndex> { playerIndex };
        }

        public PlayerIndex PlayerIndex
        {
            get { return playerIndex; }
        }

        public List<PlayerIndex> PlayerIndices
        {
            get { return playerIndices; }
        }

        public abstract IPersistentGameData SetupPersistentData();
    }
}
