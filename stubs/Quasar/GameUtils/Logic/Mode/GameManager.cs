// Stand-in for the engine's game manager: the current setup, its persistent data and its round.
namespace Quasar.GameUtils.Logic.Mode
{
    public static class GameManager
    {
        private static IGameSetup currentSetup;
        private static IPersistentGameData persistentData;
        private static float stageTime;

        /// <summary>A stage step is this long: each Stage.Update clocks the stage by it.</summary>
        internal const float StageStep = 0.035f;

        public static IGameData CurrentGame
        {
            get { return persistentData != null ? persistentData.CurrentGame : null; }
        }

        public static IGameSetup CurrentSetup
        {
            get { return currentSetup; }
        }

        public static IPersistentGameData PersistentData
        {
            get { return persistentData; }
        }

        public static void Clear()
        {
            currentSetup = null;
            persistentData = null;
        }

        public static void PrepareNextRound()
        {
            persistentData.PrepareNextRound();
        }

        /// <summary>Called by the game loop each frame: steps the current round's stage in real time.</summary>
        internal static void Update(float seconds)
        {
            IGameData game = CurrentGame;
            if (game == null)
            {
                stageTime = 0;
                return;
            }

            stageTime += seconds;
            while (stageTime >= StageStep)
            {
                stageTime -= StageStep;
                game.UpdateStage();
            }
        }

        public static void SetSetup(IGameSetup setup)
        {
            currentSetup = setup;
        }

        /// <summary>Starts a new game of the current setup, with fresh persistent data.</summary>
        public static void StartGame()
        {
            persistentData = currentSetup.SetupPersistentData();
        }
    }
}
