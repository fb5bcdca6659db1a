// Stand-in for the engine's loader states: how a loader ended (it is neither while it loads).
namespace Quasar.GameUtils.Template.Controls
{
    public enum ELoadState
    {
        Ready,
        Error,
    }
}
