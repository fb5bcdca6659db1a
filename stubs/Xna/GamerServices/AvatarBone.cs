// Stand-in for XNA's avatar bones (the ones the game asks for).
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
