// SKELETON (generated from the inventory; to be filled in)
using System;

namespace Quasar.GameUtils.Logic.Mode
{
    public abstract class PersistentGameData<TSetup> : Quasar.GameUtils.Logic.Mode.IPersistentGameData
    {
        protected PersistentGameData(TSetup setup) { throw new NotImplementedException(); }
        protected TSetup setup;
        public IGameData CurrentGame { get; }
        public TSetup Setup { get; }
        protected virtual IGameData DoPrepareNextRound() { throw new NotImplementedException(); }
        public void ClearRound() { throw new NotImplementedException(); }
        public virtual void Update() { throw new NotImplementedException(); }
        public void PrepareNextRound() { throw new NotImplementedException(); }
        public virtual void RoundEnded() { throw new NotImplementedException(); }
    }
}
