// Stand-in for the engine's highscore with one number as its score.
namespace Quasar.GameUtils.Scores
{
    public interface ISimpleHighscore
    {
        long Score { get; }
    }
}
