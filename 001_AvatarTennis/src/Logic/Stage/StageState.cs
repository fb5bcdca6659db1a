/*
 * Stage lifecycle: created, playing, finishing, finished or paused.
 */
namespace AvatarTennis.Logic.Stage
{
    public enum StageState
    {
        Created,
        Playing,
        Finishing,
        Finished,
        Paused
    }
}
