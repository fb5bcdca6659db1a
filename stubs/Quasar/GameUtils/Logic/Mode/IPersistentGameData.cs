// Stand-in for the engine's persistent game data: what lasts across rounds, and the current round.
namespace Quasar.GameUtils.Logic.Mode
{
    public interface IPersistentGameData
    {
        IGameData CurrentGame { get; }

        void PrepareNextRound();

        void ClearRound();

        void Update();
    }
}
