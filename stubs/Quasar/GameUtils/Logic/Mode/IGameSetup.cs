// Stand-in for the engine's game setup: who plays, and the persistent data a new game starts with.
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Quasar.GameUtils.Logic.Mode
{
    public interface IGameSetup
    {
        List<PlayerIndex> PlayerIndices { get; }

        IPersistentGameData SetupPersistentData();
    }
}
