// Stand-in for XNA's avatar eyebrow expressions.
namespace Microsoft.Xna.Framework.GamerServices
{
    public enum AvatarEyebrow
    {
        Neutral,
        Raised,
        Sad,
    }
}
