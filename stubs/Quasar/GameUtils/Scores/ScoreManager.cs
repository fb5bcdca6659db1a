// Stand-in for the engine's score manager: a highscore table for each period, kept in memory (nothing is
// stored, so the data counts as loaded from the start). Added scores wait until the manager may start its
// tasks (CanStartTasks); then its Update puts them into the tables through the organizer, the scores of
// other machines only when storeGlobalData is set. Its tasks run inside Update, never in the background.
using System;
using System.Collections.Generic;

namespace Quasar.GameUtils.Scores
{
    public abstract class ScoreManager<T> : IDisposable
        where T : Highscore, IEquatable<T>, IComparable<T>, new()
    {
        private readonly ScoreOrganizer<T> organizer;
        private readonly List<T>[] tables = new List<T>[(int)ScorePeriod.Max];
        private readonly List<T> newScores = new List<T>();
        protected bool dataLoaded = true;
        protected bool storeGlobalData;

        protected ScoreManager(ScoreOrganizer<T> organizer)
        {
            this.organizer = organizer;
            for (int i = 0; i < tables.Length; i++)
                tables[i] = new List<T>();
        }

        protected bool AreNewScoresPending
        {
            get { return newScores.Count > 0; }
        }

        protected bool AreTasksRunning
        {
            get { return false; }
        }

        protected virtual bool CanStartTasks
        {
            get { return true; }
        }

        protected void AddScore(T score)
        {
            newScores.Add(score);
        }

        /// <summary>The table of the period, best first.</summary>
        protected List<T> AggregateHighscores(ScorePeriod period)
        {
            return tables[(int)period];
        }

        protected T CreateEmptyHighScore()
        {
            return new T();
        }

        public virtual void Dispose()
        {
        }

        public virtual void Update()
        {
            if (newScores.Count == 0 || CanStartTasks == false)
                return;

            foreach (T score in newScores)
            {
                if (score.IsLocal || storeGlobalData)
                {
                    foreach (List<T> table in tables)
                        organizer.Insert(table, score);
                }
            }
            newScores.Clear();
        }
    }
}
