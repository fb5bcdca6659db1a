/*
 * Three base shot kinds: top spin, slice and lob.
 */
namespace AvatarTennis.Logic
{
    public enum BaseShotType
    {
        TopSpin,
        Slice,
        Lob
    }
}
