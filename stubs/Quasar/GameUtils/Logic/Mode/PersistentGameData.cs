// Stand-in for the engine's persistent game data: the rounds of a game and their ends.
namespace Quasar.GameUtils.Logic.Mode
{
    /// <summary>
    /// Each PrepareNextRound makes a new round; when that round's stage finishes, RoundEnded runs
    /// before anyone else hears of the finish.
    /// </summary>
    public abstract class PersistentGameData<TSetup> : Quasar.GameUtils.Logic.Mode.IPersistentGameData
    {
        protected TSetup setup;
        private IGameData currentGame;

        protected PersistentGameData(TSetup setup)
        {
            this.setup = setup;
        }

        public IGameData CurrentGame
        {
            get { return currentGame; }
        }

        public TSetup Setup
        {
            get { return setup; }
        }

        protected abstract IGameData DoPrepareNextRound();

        public void PrepareNextRound()
        {
            IGameData game = DoPrepareNextRound();
            game.OnStageFinished += OnStageFinished;
            currentGame = game;
        }

        public void ClearRound()
        {
            currentGame = null;
        }

        /// <summary>Called once a frame by the game.</summary>
        public virtual void Update()
        {
        }

        /// <summary>Called when the current round's stage has finished.</summary>
        public virtual void RoundEnded()
        {
        }

        private void OnStageFinished(IGameData game)
        {
            if (game == currentGame)
            {
                RoundEnded();
            }
        }
    }
}
