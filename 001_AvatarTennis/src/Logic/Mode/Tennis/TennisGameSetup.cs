/*
 * Single-player setup for the tennis mode, bound to one controller index. When persistent data is
 * requested, it creates tennis-specific persistent data from this setup.
 */
using Microsoft.Xna.Framework;
using Quasar.GameUtils.Logic.Mode;
using Quasar.Global;
using Quasar.Utils;

namespace AvatarTennis.Logic.Mode.Tennis
{
    class TennisGameSetup : SinglePlayerSetup<DummyMode>
    {
        #region Constructors

        public TennisGameSetup(PlayerIndex playerIndex)
            : base(DummyMode.Tennis, playerIndex)
        {
        }

        #endregion
        #region Methods

        public override IPersistentGameData SetupPersistentData()
        {
            return new TennisPersistentGameData(this);
        }

        #endregion
    }
}
