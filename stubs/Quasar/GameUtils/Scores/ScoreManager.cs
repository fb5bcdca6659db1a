// SKELETON (generated from the inventory; to be filled in)
using System;
using System.Collections.Generic;

namespace Quasar.GameUtils.Scores
{
    public abstract class ScoreManager<T> : System.IDisposable
    {
        protected ScoreManager(ScoreOrganizer<T> organizer) { throw new NotImplementedException(); }
        protected bool dataLoaded;
        protected bool storeGlobalData;
        protected bool AreNewScoresPending { get; }
        protected bool AreTasksRunning { get; }
        protected virtual bool CanStartTasks { get; }
        protected void AddScore(T score) { throw new NotImplementedException(); }
        protected List<T> AggregateHighscores(ScorePeriod period) { throw new NotImplementedException(); }
        protected T CreateEmptyHighScore() { throw new NotImplementedException(); }
        public virtual void Dispose() { throw new NotImplementedException(); }
        public virtual void Update() { throw new NotImplementedException(); }
    }
}
