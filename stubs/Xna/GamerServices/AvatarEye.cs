// SKELETON (generated from the inventory; to be filled in)
namespace Microsoft.Xna.Framework.GamerServices
{
    public enum AvatarEye
    {
        Neutral,
        Happy,
        Sad,
    }
}
