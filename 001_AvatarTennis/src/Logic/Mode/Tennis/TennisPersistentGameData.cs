/*
 * Keeps the state of a tennis session that lasts between rounds: the active mode, plus the
 * exhibition setup, career data, tournament progress and training rival that the mode uses. A
 * caller picks a mode through one of the Prepare methods, each of which stores that mode's data
 * and sets the mode. LoadCareer has to run before a tournament or training round ends, because
 * RoundEnded writes into careerData. DoPrepareNextRound builds each round's TennisGameData from
 * this object. RoundEnded reads that round's match result to advance the tournament or record the
 * training, and then hands on to the base class.
 */
using Quasar.GameUtils.Logic.Mode;

namespace AvatarTennis.Logic.Mode.Tennis
{
    internal class TennisPersistentGameData : PersistentGameData<TennisGameSetup>
    {
        GameMode gameMode;
        ExhibitionSetup exhibitionSetup;
        CareerData careerData;

        TournamentProgress tournamentProgress;
        

        AICareerPlayer trainingRival;

        public GameMode GameMode { get { return gameMode; } }
        public ExhibitionSetup ExhibitionSetup { get { return exhibitionSetup; } }
        public CareerData CareerData { get { return careerData; } }
        public TournamentProgress TournamentProgress { get { return tournamentProgress; } }
        public AICareerPlayer TrainingRival { get { return trainingRival; } }

        

        public void PrepareExhibition()
        {
            exhibitionSetup = new ExhibitionSetup();

            gameMode = GameMode.Exhibition;
        }

        public void PrepareTournament(TournamentEvent tournament)
        {
            tournamentProgress = new TournamentProgress(tournament);

            gameMode = GameMode.CareerTournament;
        }

        public void PrepareTrainingMatch(AICareerPlayer player)
        {
            trainingRival = player;

            gameMode = GameMode.CareerTraining;
        }


        public void LoadCareer()
        {
            // Career data is built for the player index held in the game setup that was given to
            // the constructor.
            careerData = new CareerData(setup.PlayerIndex);
        }

        public TennisPersistentGameData(TennisGameSetup setup)
            : base(setup)
        { }

        protected override Quasar.GameUtils.Logic.Mode.IGameData DoPrepareNextRound()
        {
            return new TennisGameData(this);
        }

        public override void RoundEnded()
        {
            // The current game is the TennisGameData that DoPrepareNextRound produced for this
            // round.
            TennisGameData gd = CurrentGame as TennisGameData;

            
            // With no match result, nothing is recorded and only the base handling below runs.
            if (gd.MatchResult.HasValue)
            {
                switch (gameMode)
                {
                    case GameMode.Exhibition: 
                        //Do nothing, no tree to advance
                        break;
                    case GameMode.CareerTournament: {
                            // MatchCompleted reports whether this result finishes the tournament.
                            // The career receives the won and completed match counts only at that
                            // point, not after each match.
                            bool finishedTournament = tournamentProgress.MatchCompleted(gd.MatchResult.Value);

                            if (finishedTournament)
                            {
                                careerData.AddTournamentResult(
                                    tournamentProgress.Tournament,
                                    tournamentProgress.MatchesWon,
                                    tournamentProgress.MatchesCompleted);
                            }
                        }
                        break;
                    case GameMode.CareerTraining:
                        // A training match reports its result straight to the career, with no
                        // bracket to advance.
                        careerData.TrainingFinished(gd.MatchResult.Value);
                        break;
                }
            }

            
            // The base handling runs last, after the result has been read from CurrentGame.
            base.RoundEnded();
        }

        
    }
}
