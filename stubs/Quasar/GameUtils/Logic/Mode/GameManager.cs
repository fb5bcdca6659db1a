// SKELETON (generated from the inventory; to be filled in)
using System;

namespace Quasar.GameUtils.Logic.Mode
{
    public static class GameManager
    {
        public static IGameData CurrentGame { get; }
        public static IGameSetup CurrentSetup { get; }
        public static IPersistentGameData PersistentData { get; }
        public static void Clear() { throw new NotImplementedException(); }
        public static void PrepareNextRound() { throw new NotImplementedException(); }
        public static void SetSetup(IGameSetup setup) { throw new NotImplementedException(); }
        public static void StartGame() { throw new NotImplementedException(); }
    }
}
