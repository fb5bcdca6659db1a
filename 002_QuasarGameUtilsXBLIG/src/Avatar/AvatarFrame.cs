using Microsoft.Xna.Framework;

namespace Quasar.GameUtils.XBLIG.Avatar
{
    /// <summary>
    /// One bone's pose in every keyframe of an animation: rotation[i] and translation[i] belong to
    /// frame i.
    /// </summary>
    public struct AvatarFrame
    {
        public Quaternion[] rotation;
        public Vector3[] translation;
    }
}
