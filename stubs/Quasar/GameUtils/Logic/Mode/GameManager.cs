// Stand-in for the engine's game manager: the current setup, its persistent data and its round.
namespace Quasar.GameUtils.Logic.Mode
{
    public static class GameManager
    {
        private static IGameSetup currentSetup;
        private static IPersistentGameData persistentData;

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
