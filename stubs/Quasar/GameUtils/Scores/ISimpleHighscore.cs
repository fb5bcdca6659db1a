// SKELETON (generated from the inventory; to be filled in)
namespace Quasar.GameUtils.Scores
{
    public interface ISimpleHighscore
    {
        long Score { get; }
    }
}
