// SKELETON (generated from the inventory; to be filled in)
namespace Microsoft.Xna.Framework.GamerServices
{
    public enum AvatarAnimationPreset
    {
        MaleIdleLookAround,
        Stand1,
        Stand3,
        Stand5,
        Stand6,
    }
}
