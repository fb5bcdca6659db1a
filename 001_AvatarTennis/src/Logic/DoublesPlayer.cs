/*
 * Selects either partner of a doubles team; Count gives two.
 */
namespace AvatarTennis.Logic
{
    public enum DoublesPlayer
    {
        First,
        Second,
        Count
    }
}
