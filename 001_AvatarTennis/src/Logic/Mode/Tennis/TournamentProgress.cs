/*
 * Tracks one run through a tournament: it stores each match result and counts wins and completed
 * matches. The run is marked finished after a loss or once wins reach the tournament's match
 * count.
 */
using System.Collections.Generic;

namespace AvatarTennis.Logic.Mode.Tennis
{
    class TournamentProgress
    {
        TournamentEvent tournament;
        int matchesWon;
        int matchesCompleted;

        bool tournamentFinished;

        List<MatchResult> matchResults = new List<MatchResult>();

        public TournamentEvent Tournament
        {
            get { return tournament; }
        }

        public List<MatchResult> MatchResults
        {
            get { return matchResults; }
        }

        public int MatchesWon
        {
            get { return matchesWon; }
        }

        public int MatchesCompleted
        {
            get { return matchesCompleted; }
        }

        public bool TournamentFinished
        {
            get { return tournamentFinished; }
        }

        public TournamentProgress(TournamentEvent tournament)
        {
            this.tournament = tournament;
        }

        /// <summary>
        /// A match counts as won only when home sets exceed away sets, so a tie counts as a loss.
        /// Any loss finishes the tournament; otherwise it finishes when wins reach
        /// tournament.Matches, for example on the third win of three.
        /// </summary>
        public bool MatchCompleted(MatchResult result)
        {
            matchResults.Add(result);
            bool won = result.HomeSets > result.AwaySets;
            if (won)
                matchesWon++;
            matchesCompleted++;

            tournamentFinished = matchesWon >= tournament.Matches || !won;

            return tournamentFinished;
        }
    }
}
