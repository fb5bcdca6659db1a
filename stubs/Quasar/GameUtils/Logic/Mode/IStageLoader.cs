// SKELETON (generated from the inventory; to be filled in)
namespace Quasar.GameUtils.Logic.Mode
{
    public interface IStageLoader<TStage>
    {
    }
}
