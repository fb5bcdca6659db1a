// SKELETON (generated from the inventory; to be filled in)
namespace Microsoft.Xna.Framework.GamerServices
{
    public enum AvatarEyebrow
    {
        Neutral,
        Raised,
        Sad,
    }
}
