using Microsoft.Xna.Framework.GamerServices;

using Quasar.Meshes.SkinnedBodies;
using Quasar.Global;

namespace Quasar.GameUtils.XBLIG.Avatar
{
    /// <summary>
    /// Holds the keyframe data of one avatar animation; the arrays are kept as given, not copied,
    /// so later changes by the caller show through.
    /// </summary>
    public class CustomAvatarAnimation
    {
        AvatarFrame[] bones;
        AvatarExpression[] expressions;
        AnimationClip.Trigger[] triggers;
        int nframes;

        /// <summary>
        /// The bone orientations of all the keyframes.
        /// </summary>
        public AvatarFrame[] Frames
        {
            get { return bones; }
        }

        /// <summary>
        /// The expressions of all the keyframes.
        /// </summary>
        public AvatarExpression[] Expressions
        {
            get { return expressions; }
        }

        /// <summary>
        /// Triggers attached to the clip, stored as passed and possibly null.
        /// </summary>
        public AnimationClip.Trigger[] Triggers
        {
            get { return triggers; }
        }

        /// <summary>
        /// The number of keyframes in this animation.
        /// </summary>
        public int NFrames
        {
            get { return nframes; }
        }

        /// <summary>
        /// The duration of this animation, measured in seconds.
        /// </summary>
        public float Length
        {
            // With a rate of 30 frames per second, 90 keyframes give 3.0 seconds; a count of zero
            // gives 0.
            get { return (float)nframes / AvatarAnimationPlayer.FramesPerSecond; }
        }

        /// <summary>
        /// The arrays and the frame count are stored as passed; nothing checks that their lengths
        /// agree with frameCount.
        /// </summary>
        public CustomAvatarAnimation(AvatarFrame[] bones, int frameCount, AvatarExpression[] expressions, AnimationClip.Trigger[] triggers)
        {
            this.bones = bones;
            nframes = frameCount;
            this.expressions = expressions;

            this.triggers = triggers;
        }

    }
}
