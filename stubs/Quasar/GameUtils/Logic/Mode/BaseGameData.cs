// SKELETON (generated from the inventory; to be filled in)
using System;

namespace Quasar.GameUtils.Logic.Mode
{
    public abstract class BaseGameData<TPersistentData,TStage> : Quasar.GameUtils.Logic.Mode.IGameData
    {
        protected BaseGameData(TPersistentData persistentData, IStageLoader<TStage> loader) { throw new NotImplementedException(); }
        protected TPersistentData persistentData;
        public TStage Stage { get; }
        protected virtual TStage DoLoadStage() { throw new NotImplementedException(); }
        public event Action<IGameData> OnStageFinished;
        public IStage LoadStage() { throw new NotImplementedException(); }
        public void FinishStage() { throw new NotImplementedException(); }
        public virtual void PrepareNextStage() { throw new NotImplementedException(); }
        public virtual void StartGame() { throw new NotImplementedException(); }
    }
}
