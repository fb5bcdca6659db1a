// SKELETON (generated from the inventory; to be filled in)
namespace Microsoft.Xna.Framework.GamerServices
{
    public enum AvatarMouth
    {
        Neutral,
        Happy,
        Sad,
    }
}
