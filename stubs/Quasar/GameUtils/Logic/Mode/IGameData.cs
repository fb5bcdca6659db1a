// SKELETON (generated from the inventory; to be filled in)
using System;

namespace Quasar.GameUtils.Logic.Mode
{
    public interface IGameData
    {
        event Action<IGameData> OnStageFinished;
        void FinishStage();
        IStage LoadStage();
        void StartGame();
    }
}
