// Stand-in for the engine's stage loader: builds a round's stage.
namespace Quasar.GameUtils.Logic.Mode
{
    public interface IStageLoader<TStage>
    {
        TStage LoadStage();
    }
}
