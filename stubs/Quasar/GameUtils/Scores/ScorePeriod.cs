// Stand-in for the engine's highscore periods (Max is their count).
namespace Quasar.GameUtils.Scores
{
    public enum ScorePeriod
    {
        Total,
        Max,
    }
}
