/*
 * Keeps the score and serve rotation of one tennis match. It is driven by one OnPoint call per
 * rally, saying whether the server or the returner won the point. A won game cascades through
 * GameWon, SetWon and MatchWon. Each step updates its counters, raises its event, and either
 * records the level reached in PointResult or passes to the next level. As side effects, these
 * steps also advance the serving team, the doubles server, the service lateral and each team's
 * court end, including the per-point rotation in tie-breaks.
 */
using System;

namespace AvatarTennis.Logic.Stage
{
    class MatchLogic
    {
        #region Enums

        public enum PointResults
        {
            Point,
            Game,
            Set,
            Match
        }

        public enum ScoreStates
        {
            Standard,
            TieBreak
        }

        #endregion

        #region Events

        public event Action<Team> OnMatchEnded;
        public event Action<Team, bool> OnPointEnded;
        public event Action<Team, bool> OnGameEnded;
        public event Action<Team, bool> OnSetEnded;

        #endregion

        #region Fields

        private ScoreStates scoreState;

        private Team winnerTeam;
        private Team scoreTeam;

        private int[] team1SetScores;
        private int[] team2SetScores;
        /// <summary>
        /// This counts games across the whole match and is never reset, so changes of ends follow
        /// the match total rather than the games in the current set.
        /// </summary>
        private int totalGamesPlayed;
        private int homeMatchScore;
        private int awayMatchScore;
        private int homeCurrentSetScore;
        private int awayCurrentSetScore;
        private int homeCurrentGameScore;
        private int awayCurrentGameScore;
        /// <summary>
        /// Goes up by one per game, and its parity chooses the serving team for the next game.
        /// </summary>
        private int gameServingIndex;

        private DoublesPlayer servingPlayer;
        /// <summary>
        /// Outside tie-breaks this equals gameServingIndex. Inside a tie-break it goes up every two
        /// points, so the serve rotates within the game.
        /// </summary>
        private int serveIndex;
        private Team servingSide;
        private LateralSide serveLateral;

        private CourtSide homeSide;
        private CourtSide awaySide;

        private PointResults pointResult;
        private MatchType matchType;

        private int setsPerMatch;
        private int gamesPerSet;

        #endregion

        #region Properties

        public ScoreStates ScoreState
        {
            get { return scoreState; }
        }

        public bool IsTieBreak
        {
            get { return scoreState == ScoreStates.TieBreak; }
        }

        public Team WinnerTeam
        {
            get { return winnerTeam; }
        }

        public Team ScoreTeam
        {
            get { return scoreTeam; }
        }

        public int HomeCurrentGameScore
        {
            get { return homeCurrentGameScore; }
        }

        public int VisitorCurrentGameScore
        {
            get { return awayCurrentGameScore; }
        }

        public int GetGameScore(Team team)
        {
            switch (team)
            {
                case Team.Away:
                    return awayCurrentGameScore;

                default:
                    return homeCurrentGameScore;
            }
        }

        public int GetSetScore(Team team)
        {
            switch (team)
            {
                case Team.Away:
                    return awayCurrentSetScore;

                default:
                    return homeCurrentSetScore;
            }
        }

        public int GetMatchScore(Team team)
        {
            switch (team)
            {
                case Team.Away:
                    return awayMatchScore;

                default:
                    return homeMatchScore;
            }
        }

        /// <summary>
        /// This follows game order only. During a tie-break it can differ from ServingTeam, which
        /// rotates every two points.
        /// </summary>
        public Team GameServingTeam
        {
            get { return (Team)(gameServingIndex % 2); }
        }

        public DoublesPlayer ServingPlayer { get { return servingPlayer; } }

        public Team ServingTeam
        {
            get { return servingSide; }
        }

        public LateralSide ServeLateral { get { return serveLateral; } }

        public CourtSide GetSide(Team team)
        {
            switch (team)
            {
                case Team.Away:
                    return awaySide;

                default:
                    return homeSide;
            }
        }

        public PointResults PointResult
        {
            get { return pointResult; }
        }

        public MatchType MatchType
        {
            get { return matchType; }
        }

        #endregion

        #region Initialization


        /// <summary>
        /// sets is the match length, so 3 means best of three. gamesPerSet is the game count that
        /// wins a set with a two-game lead, and a tie at that count starts a tie-break. Home serves
        /// first, from the right, at the bottom end.
        /// </summary>
        public MatchLogic(MatchType matchType, int sets, int gamesPerSet)
        {

            this.matchType = matchType;

            team1SetScores = new int[sets];
            team2SetScores = new int[sets];

            gameServingIndex = 0;

            serveIndex = 0;
            servingSide = Team.Home;
            serveLateral = LateralSide.Right;
            servingPlayer = DoublesPlayer.First;

            homeSide = CourtSide.Bottom;
            awaySide = CourtSide.Top;

            this.setsPerMatch = sets;
            this.gamesPerSet = gamesPerSet;

        }

        #endregion

        #region Game play

        /// <summary>
        /// Returns the same value as ServeLateral.
        /// </summary>
        public LateralSide NextPointLateral
        {
            get
            {
                return serveLateral;
            }
        }

        public void OnPoint(ServiceSide serviceSide)
        {

            Team currentScoreTeam;
            switch (serviceSide)
            {
                case ServiceSide.Service:
                    currentScoreTeam = servingSide;
                    break;
                case ServiceSide.Returner:
                    currentScoreTeam = Enums.OppositeTeam(servingSide);
                    break;

                default:
                    currentScoreTeam = servingSide;
                    break;
            }
            scoreTeam = currentScoreTeam;

            bool gameWon = false;
            switch (currentScoreTeam)
            {
                case Team.Home:
                    homeCurrentGameScore++;
                    gameWon = CheckGameWon(homeCurrentGameScore, awayCurrentGameScore);
                    break;
                case Team.Away:
                    awayCurrentGameScore++;
                    gameWon = CheckGameWon(awayCurrentGameScore, homeCurrentGameScore);
                    break;
            }

            // This is raised before any reset, so listeners can still read the winning game score
            // through GetGameScore.
            if (OnPointEnded != null)
                OnPointEnded(currentScoreTeam, gameWon);

            if (gameWon)
            {
                GameWon(currentScoreTeam);
                // Returning here skips the lateral flip below, because GameWon already sets the
                // next game to start from the right.
                return;
            }

            pointResult = PointResults.Point;

            // The serve alternates between right and left after every point that does not end the
            // game.
            serveLateral = Enums.OppositeLateral(serveLateral);

            if (IsTieBreak)
            {
                int pointSum = homeCurrentGameScore + awayCurrentGameScore;

                // The serve changes after the first point and then after every two. For example,
                // points sums 1, 3 and 5 advance serveIndex, so one side serves point 1, the other
                // serves points 2-3, and the first serves again for points 4-5.
                if (pointSum % 2 == 1)
                {
                    serveIndex++;

                    servingSide = (Team)(serveIndex % 2);

                    if (matchType == MatchType.Doubles)
                        servingPlayer = (serveIndex % 4 < 2) ? DoublesPlayer.First : DoublesPlayer.Second;

                }

                // Ends change every six tie-break points, for example at 4-2 or 6-6. The sum can't
                // be zero here because a point was just added.
                if (pointSum % 6 == 0)
                {
                    ChangeSides();
                }
            }
        }

        /// <summary>
        /// In a standard game the winner needs 4 points and a two-point lead, so 4-2 wins, 4-3 does
        /// not and 5-3 does. A tie-break needs 7 points and a two-point lead, so 7-5 wins and 7-6
        /// does not.
        /// </summary>
        private bool CheckGameWon(int winnerScore, int loserScore)
        {
            switch (scoreState)
            {
                case ScoreStates.Standard:
                    if (winnerScore >= 4 && winnerScore - loserScore >= 2)
                        return true;
                    break;
                case ScoreStates.TieBreak:
                    if (winnerScore >= 7 && winnerScore - loserScore >= 2)
                        return true;
                    break;
            }

            return false;
        }

        private void GameWon(Team team)
        {

            // Next game
            homeCurrentGameScore = 0;
            awayCurrentGameScore = 0;
            // This is counted before the set check, so the game that ends a set still counts
            // toward the next change of ends.
            totalGamesPlayed++;

            gameServingIndex++;

            // Resetting serveIndex from game order makes a tie-break's per-point rotation have no
            // effect on who serves the following game.
            serveIndex = gameServingIndex;
            servingSide = (Team)(serveIndex % 2);
            serveLateral = LateralSide.Right;

            if (matchType == MatchType.Doubles)
                servingPlayer = (serveIndex % 4 < 2) ? DoublesPlayer.First : DoublesPlayer.Second;

            // Ends change after every odd game (1st, 3rd, ...) of the match.
            if (totalGamesPlayed % 2 == 1)
            {
                ChangeSides();
            }

            bool setWon = false;
            switch (team)
            {
                case Team.Home:
                    homeCurrentSetScore++;

                    setWon = CheckSetWon(homeCurrentSetScore, awayCurrentSetScore);
                    break;
                case Team.Away:
                    awayCurrentSetScore++;

                    setWon = CheckSetWon(awayCurrentSetScore, homeCurrentSetScore);
                    break;
            }

            if (OnGameEnded != null)
                OnGameEnded(team, setWon);

            // Reset before the set check, so the game after a tie-break is standard. A tie-break
            // can only end a set: at 6-6 with gamesPerSet 6 the winner reaches 7, which meets
            // CheckSetWon's 7-game rule.
            scoreState = ScoreStates.Standard;

            if (setWon)
            {
                SetWon(team);
                return;
            }

            pointResult = PointResults.Game;

            // With gamesPerSet 6, a set score of 6-6 makes the next game a tie-break.
            if (homeCurrentSetScore == awayCurrentSetScore &&
                homeCurrentSetScore == gamesPerSet)
            {
                scoreState = ScoreStates.TieBreak;
            }
        }

        /// <summary>
        /// With gamesPerSet 6: 6-4 wins because the loser is below 5. 6-5 does not, because a loser
        /// with 5 or more requires 7. So 6-5 continues to 7-5 or to 6-6 and a tie-break, which ends
        /// 7-6.
        /// </summary>
        private bool CheckSetWon(int winnerScore, int loserScore)
        {
            if (loserScore < gamesPerSet - 1)
            {
                if (winnerScore >= gamesPerSet)
                    return true;
            }
            else
            {
                if (winnerScore >= gamesPerSet + 1)
                    return true;
            }


            return false;
        }

        /// <summary>
        /// This repeats the Standard reset so the next set always starts outside a tie-break.
        /// </summary>
        private void SetWon(Team team)
        {

            scoreState = ScoreStates.Standard;

            bool matchWon = false;
            switch (team)
            {
                case Team.Home:
                    homeMatchScore++;

                    matchWon = CheckMatchWon(homeMatchScore, awayMatchScore);
                    break;
                case Team.Away:
                    awayMatchScore++;

                    matchWon = CheckMatchWon(awayMatchScore, homeMatchScore);
                    break;
            }

            if (OnSetEnded != null)
                OnSetEnded(team, matchWon);

            if (matchWon)
            {
                MatchWon(team);
                return;
            }

            // The next set starts from no games; the last set's games stay for the match's end.
            homeCurrentSetScore = 0;
            awayCurrentSetScore = 0;
            pointResult = PointResults.Set;
        }

        /// <summary>
        /// Integer division gives a majority: 3 sets need 2 and 5 sets need 3. The losing score
        /// plays no part in this check.
        /// </summary>
        private bool CheckMatchWon(int winnerScore, int loserScore)
        {
            if (winnerScore > setsPerMatch / 2)
                return true;

            return false;
        }

        /// <summary>
        /// No counters are reset here, so the final game, set and match scores stay readable after
        /// OnMatchEnded.
        /// </summary>
        private void MatchWon(Team winner)
        {

            pointResult = PointResults.Match;
            winnerTeam = winner;

            if (OnMatchEnded != null)
                OnMatchEnded(winner);

        }

        /// <summary>
        /// Swapping the two ends keeps the teams on opposite ends at all times.
        /// </summary>
        private void ChangeSides()
        {
            CourtSide swap = awaySide;
            awaySide = homeSide;
            homeSide = swap;
        }

        #endregion
    }
}
