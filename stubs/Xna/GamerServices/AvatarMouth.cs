// Stand-in for XNA's avatar mouth expressions.
namespace Microsoft.Xna.Framework.GamerServices
{
    public enum AvatarMouth
    {
        Neutral,
        Happy,
        Sad,
    }
}
