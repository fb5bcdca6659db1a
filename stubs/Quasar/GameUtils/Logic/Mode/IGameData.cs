// Stand-in for the engine's round data: loads the round's stage, starts it and reports its end.
using System;

namespace Quasar.GameUtils.Logic.Mode
{
    public interface IGameData
    {
        event Action<IGameData> OnStageFinished;

        void FinishStage();

        IStage LoadStage();

        void StartGame();

        /// <summary>Steps the loaded stage once.</summary>
        void UpdateStage();
    }
}
