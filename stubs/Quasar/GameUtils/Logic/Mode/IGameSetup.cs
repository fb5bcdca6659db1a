// SKELETON (generated from the inventory; to be filled in)
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Quasar.GameUtils.Logic.Mode
{
    public interface IGameSetup
    {
        List<PlayerIndex> PlayerIndices { get; }
    }
}
