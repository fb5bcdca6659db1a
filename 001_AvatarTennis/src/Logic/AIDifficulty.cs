/*
 * Four computer-opponent difficulty levels, ordered from easiest to hardest.
 */
namespace AvatarTennis.Logic
{
    public enum AIDifficulty
    {
        Easy,
        Medium,
        Hard,
        VeryHard
    }
}
