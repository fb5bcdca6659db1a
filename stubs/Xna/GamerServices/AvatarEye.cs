// Stand-in for XNA's avatar eye expressions.
namespace Microsoft.Xna.Framework.GamerServices
{
    public enum AvatarEye
    {
        Neutral,
        Happy,
        Sad,
    }
}
