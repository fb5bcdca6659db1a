// SKELETON (generated from the inventory; to be filled in)
namespace Microsoft.Xna.Framework.GamerServices
{
    public enum AvatarBone
    {
        AnkleLeft,
        AnkleRight,
        HandLeft,
        Neck,
        SpecialRight,
    }
}
