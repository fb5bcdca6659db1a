// Stand-in for the engine's round data: the round's stage from the loader, and its finish.
using System;

namespace Quasar.GameUtils.Logic.Mode
{
    /// <summary>
    /// FinishStage tells the listeners; the persistent data hears first, as it subscribed when the
    /// round was made.
    /// </summary>
    public abstract class BaseGameData<TPersistentData, TStage> : Quasar.GameUtils.Logic.Mode.IGameData
        where TStage : IStage
    {
        protected TPersistentData persistentData;
        private readonly IStageLoader<TStage> loader;
        private TStage stage;

        protected BaseGameData(TPersistentData persistentData, IStageLoader<TStage> loader)
        {
            this.persistentData = persistentData;
            this.loader = loader;
        }

        public event Action<IGameData> OnStageFinished;

        public TStage Stage
        {
            get { return stage; }
        }

        protected virtual TStage DoLoadStage()
        {
            return loader.LoadStage();
        }

        public IStage LoadStage()
        {
            PrepareNextStage();
            stage = DoLoadStage();
            return stage;
        }

        public void FinishStage()
        {
            if (OnStageFinished != null)
            {
                OnStageFinished(this);
            }
        }

        /// <summary>Called before each stage is loaded.</summary>
        public virtual void PrepareNextStage()
        {
        }

        public virtual void StartGame()
        {
        }

        public void UpdateStage()
        {
            if (stage != null)
            {
                stage.Update();
            }
        }
    }
}
