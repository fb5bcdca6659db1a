using AvatarTennis.Logic.Definition;
using AvatarTennis.Logic.Stage;
using Quasar.GameUtils.Logic.Mode;

namespace AvatarTennis.Logic.Mode.Tennis
{
    /// <summary>
    /// A class that stores persistant game data. 
    /// </summary>
    internal class TennisGameData : BaseGameData<TennisPersistentGameData, Stage.Stage>
    {
        /// <summary>
        /// The winner team (home for win, away for loss) when the match is over. When the match
        /// is not over, the value is unspecified.
        /// </summary>
        Team winnerTeam;

        /// <summary>
        /// Gets the winner team (home for win, away for loss) when the match is over. When
        /// the match is not over, the result is unspecified.
        /// </summary>
        public Team WinnerTeam
        {
            get { return winnerTeam; }
        }

        /// <summary>
        /// The match result for information collection purpose.
        /// </summary>
        MatchResult? matchResult;

        /// <summary>
        /// Gets the match result for information collection purpose.
        /// </summary>
        public MatchResult? MatchResult
        {
            get { return matchResult; }
        }

        /// <summary>
        /// Initializes a new instance of the GameData class.
        /// </summary>
        /// <param name="persistentData">The persistent game data.</param>
        public TennisGameData(TennisPersistentGameData persistentData)
            : base(persistentData, StageLoader.Instance)
        {
            // Runs in the constructor, so StageLoader already holds this match's parameters before
            // any stage is loaded.
            SetParameters();
        }

        /// <summary>
        /// Sets the parameters.
        /// </summary>
        void SetParameters()
        {
            StageParameters parameters = new StageParameters();

            LocalPlayerSelection homePlayer1;
            CareerAIPlayerDefinition awayPlayer1;
            AIPlayerSelection awayPlayer1Selection;

            LocalPlayerSelection homePlayer1Training;
            CareerAIPlayerDefinition awayPlayer1Training;
            AIPlayerSelection awayPlayer1TrainingSelection;

            switch (persistentData.GameMode)
            {
                case GameMode.Exhibition:
                    ExhibitionSetup setup = persistentData.ExhibitionSetup;
                    foreach (PlayerSelection selection in setup.Selections)
                    {
                        parameters.Selections.Add(selection);
                    }

                    // no need to change to random or other selections since setup is filled in MainMenu.
                    parameters.Stadium = setup.Stadium;
                    parameters.MatchType = setup.MatchType;

                    // Exhibition plays one set of six games, while both career modes play one set
                    // of two games.
                    parameters.Sets = 1;
                    parameters.GamesPerSet = 6;
                    break;

                case GameMode.CareerTournament:
                    parameters.Stadium = persistentData.TournamentProgress.Tournament.Stadium;
                    parameters.MatchType = MatchType.Singles;

                    // create the home player (young rookie) 1
                    homePlayer1 = new LocalPlayerSelection(persistentData.Setup.PlayerIndex, 1, Team.Home, DoublesPlayer.First);
                    // The home player is built from the career data, so the career character and
                    // its progress go onto the court.
                    homePlayer1.SetInstance(new PlayerInstance(persistentData.CareerData));
                    parameters.Selections.Add(homePlayer1);

                    // create away player 1
                    awayPlayer1 = persistentData.TournamentProgress.Tournament.AIPlayers[persistentData.TournamentProgress.MatchesWon];
                    // The opponent is picked by the matches won so far. After 0 wins it is
                    // AIPlayers[0], after 2 wins AIPlayers[2]. MatchesWon must stay below the
                    // number of AI players or the index throws.
                    awayPlayer1Selection = new AIPlayerSelection(awayPlayer1, persistentData.TournamentProgress.Tournament.AIDifficulty, 2, Team.Away, DoublesPlayer.First);
                    awayPlayer1Selection.SetInstance(new PlayerInstance(awayPlayer1));
                    parameters.Selections.Add(awayPlayer1Selection);

                    parameters.Sets = 1;
                    parameters.GamesPerSet = GameGlobals.GamesPerSetTournament;
                    break;

                case GameMode.CareerTraining:
                    // Training draws a random stadium each time parameters are set, unlike
                    // tournaments, which use the tournament's fixed stadium.
                    parameters.Stadium = StadiumDefinitionManager.Instance.RandomStadium;
                    parameters.MatchType = MatchType.Singles;

                    // create the home player (young rookie) 1
                    homePlayer1Training = new LocalPlayerSelection(persistentData.Setup.PlayerIndex, 1, Team.Home, DoublesPlayer.First);
                    homePlayer1Training.SetInstance(new PlayerInstance(persistentData.CareerData));
                    parameters.Selections.Add(homePlayer1Training);

                    // create away player 1
                    awayPlayer1Training = persistentData.TrainingRival.Definition;
                    // Training opponents always play on Easy, whatever the rival's definition or
                    // any tournament difficulty.
                    awayPlayer1TrainingSelection = new AIPlayerSelection(awayPlayer1Training, AIDifficulty.Easy, 2, Team.Away, DoublesPlayer.First);
                    awayPlayer1TrainingSelection.SetInstance(new PlayerInstance(awayPlayer1Training));
                    parameters.Selections.Add(awayPlayer1TrainingSelection);

                    parameters.Sets = 1;
                    parameters.GamesPerSet = 2;
                    break;
            }

            // The loader is a shared singleton, so this replaces any earlier match's parameters,
            // and later stage loads read these.
            StageLoader.Instance.StageParameters = parameters;
        }

        /// <summary>
        /// Prepares the next stage to play.
        /// </summary>
        public override void PrepareNextStage()
        {
            // Cleared so a result from an earlier stage is not read as this stage's result.
            // WinnerTeam is not reset and stays unspecified until the next finish.
            matchResult = null;
        }

        /// <summary>
        /// Loads the stage.
        /// </summary>
        /// <returns>The new stage.</returns>
        protected override Stage.Stage DoLoadStage()
        {
            Stage.Stage stage = base.DoLoadStage();

            // Subscribed on each newly loaded stage, so every stage reports its own finish back
            // here.
            stage.OnGameFinished += stage_OnGameFinished;

            return stage;
        }

        /// <summary>
        /// Called when stage's game has finished.
        /// </summary>
        /// <param name="stage">Stage that has finished.</param>
        private void stage_OnGameFinished(Stage.Stage stage)
        {
            // Winner and scores are stored before FinishStage so that anything reacting to the
            // finish can read them.
            winnerTeam = stage.MatchLogic.WinnerTeam;
            matchResult = new MatchResult(stage.MatchLogic.GetMatchScore(Team.Home), stage.MatchLogic.GetMatchScore(Team.Away));
            FinishStage();
        }

        /// <summary>
        /// Starts the game.
        /// </summary>
        public override void StartGame()
        {
            // Base start runs before the stage itself is started.
            base.StartGame();
            Stage.StartGame();
        }

    }
}
