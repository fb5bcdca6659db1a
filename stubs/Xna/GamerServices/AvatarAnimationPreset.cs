// Stand-in for XNA's built-in avatar animations (the ones the game names; they play as a rest pose here).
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
