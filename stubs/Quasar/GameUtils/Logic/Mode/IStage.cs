// Stand-in for the engine's stage: what a round is played in.
namespace Quasar.GameUtils.Logic.Mode
{
    public interface IStage
    {
        void Update();
    }
}
