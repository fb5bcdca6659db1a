#region Using Directives

using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Win32;
using System.IO.Compression;
using Quasar.Global;

#endregion

namespace Quasar.GameUtils.XBLIG.Avatar
{
    /// <summary>
    /// Contains the supported gender-neutral avatar animation presets. A gender-neutral animation 
    /// is one that can be played back on avatars of either gender. See the 
    /// <see cref="AvatarAnimation.Type"/> property.
    /// </summary>
    public enum AvatarGenderNeutralAnimationPreset
    {
        /// <summary>
        /// The avatar celebrates with its arms raised over its head.
        /// </summary>
        Celebrate = 0,
        /// <summary>
        /// The avatar applauds.
        /// </summary>
        Clap = 1,
        /// <summary>
        /// The avatar makes an angry gesture.
        /// </summary>
        Angry = 2,
        /// <summary>
        /// The avatar makes a scratching gesture behind its ear as if it were confused.
        /// </summary>
        Confused = 3,
        /// <summary>
        /// The avatar appears to brush tears from its eyes.
        /// </summary>
        Cry = 4,
        /// <summary>
        /// The avatar appears to examine something in its hand.
        /// </summary>
        CheckHand = 5,
        /// <summary>
        /// The avatar looks to one side and then the other.
        /// </summary>
        LookAround = 6,
        /// <summary>
        /// The avatar appears to shift its weight from one foot to the other.
        /// </summary>
        ShiftWeight = 7,
        /// <summary>
        /// The avatar laughs.
        /// </summary>
        Laugh = 8,
        /// <summary>
        /// The avatar makes a surprised gesture
        /// </summary>
        Surpise = 9,
        /// <summary>
        /// The avatar stretches as if tired.
        /// </summary>
        Yawn = 10,
        /// <summary>
        /// The avatar stands at complete attention.
        /// </summary>
        Stand0 = 11,
        /// <summary>
        /// The avatar stands at complete attention.
        /// </summary>
        Stand1 = 12,
        /// <summary>
        /// The avatar stands with its body turned slightly to the side and its arms folded in front of it.
        /// </summary>
        Stand2 = 13,
        /// <summary>
        /// The avatar stands with its weight shifted to one leg and its hands clasped behind its back.
        /// </summary>
        Stand3 = 14,
        /// <summary>
        /// The avatar stands with its arms folded in front of it.
        /// </summary>
        Stand4 = 15,
        /// <summary>
        /// The avatar stands with its arms folded across its chest.
        /// </summary>
        Stand5 = 16,
        /// <summary>
        /// The avatar stands with its arms
        /// </summary>
        Stand6 = 17,
        /// <summary>
        /// The avatar stands with its arms slightly outstretched and open in a welcoming fashion.
        /// </summary>
        Stand7 = 18,
        /// <summary>
        /// The avatar waves while standing at attention.
        /// </summary>
        Wave = 19,
    }

    /// <summary>
    /// Samples a CustomAvatarAnimation at 30 frames per second and blends adjacent frames into one
    /// matrix per bone.
    /// </summary>
    public class AvatarAnimationPlayer
    {
        /// <summary>
        /// bone_transforms and the per-bone loop use this count, so animation.Frames needs at least
        /// this many entries.
        /// </summary>
        public static readonly int BoneCount = 71;
        public static readonly int FramesPerSecond = 30;

        CustomAvatarAnimation animation;
        int nframes;

        float current_frame;

        AvatarExpression avatarExpression = new AvatarExpression();

        Matrix[] bone_transforms = new Matrix[BoneCount];

        /// <summary>
        /// Identity until the first Update that has frames, so callers always get a full array.
        /// </summary>
        public AvatarAnimationPlayer()
        {
            for (int i = 0; i < BoneCount; i++)
                bone_transforms[i] = Matrix.Identity;
        }

        /// <summary>
        /// current_frame is not reset, so a new animation continues from the previous position.
        /// </summary>
        public void SetAnimation(CustomAvatarAnimation animation)
        {
            this.animation = animation;
            this.nframes = animation.NFrames;
        }

        public Matrix[] BoneTransforms
        {
            get { return bone_transforms; }
        }

        public AvatarExpression Expression
        {
            get { return avatarExpression; }
        }

        public TimeSpan CurrentPosition
        {
            get
            {
                // For example, frame 45 gives 1.5 s, or 1500 ms. Fractions of a millisecond are
                // truncated.
                float seconds = current_frame / FramesPerSecond;
                int ms = (int)(seconds * 1000f);
                return new TimeSpan(0, 0, 0, 0, ms);
            }
            set
            {
                // This is the inverse of the getter: 1500 ms gives frame 45.
                current_frame = FramesPerSecond * (float)value.TotalMilliseconds *
                                0.001f;
            }
        }

        public float Progress
        {
            get
            {
                TimeSpan pos = CurrentPosition;
                // Position over length. For example, 1500 ms into a 3000 ms animation gives 0.5.
                return GameMath.Saturate((float)(pos.TotalSeconds / Length.TotalSeconds));
            }
        }

        public TimeSpan Length
        {
            get
            {
                // For example, 90 frames gives 3 s, or 3000 ms.
                float seconds = (float)nframes / FramesPerSecond;
                int ms = (int)(seconds * 1000f);
                return new TimeSpan(0, 0, 0, 0, ms);
            }
        }

        /// <summary>
        /// Same value as Length, in whole milliseconds.
        /// </summary>
        public int LengthMilliseconds
        {
            get
            {
                float seconds = (float)nframes / FramesPerSecond;
                return (int)(seconds * 1000f);
            }
        }

        public int TotalFrames
        {
            get
            {
                return nframes;
            }
        }

        public void Update(TimeSpan elapsedAnimationTime, bool loop)
        {
            float elapsed = (float)elapsedAnimationTime.TotalSeconds;
            // Zero or negative elapsed time leaves the position unchanged.
            if (elapsed > 0.0f)
            {
                current_frame += FramesPerSecond * elapsed;
            }

            // With no frames the bones keep their previous transforms and the expression is not
            // touched.
            if (nframes > 0)
            {
                int begin_frame = (int)current_frame;
                int next_frame = begin_frame + 1;

                // Blending needs a valid next frame, so reaching the last frame either wraps or
                // holds.
                if (begin_frame + 1 >= nframes)
                {
                    if (loop)
                    {
                        // Keeps only the fraction. For example, 89.4 in a 90-frame animation
                        // becomes 0.4, so the span from the last frame back to frame 0 is never
                        // blended.
                        current_frame -= begin_frame;
                        begin_frame = 0;
                        next_frame = begin_frame + 1;
                    }
                    else
                    {
                        // Holds on the last frame. Since begin equals next, delta is 0 and the
                        // pose is exactly that frame.
                        current_frame = nframes - 1;
                        next_frame = begin_frame = nframes - 1;
                    }
                }

                // Weight toward next_frame in [0,1). For example, 12.25 blends frames 12 and 13 at
                // 0.25.
                float delta = current_frame - begin_frame;

                updateBoneTransforms(begin_frame, next_frame, delta);

                // Expressions are not blended. The whole frame index picks one.
                avatarExpression = animation.Expressions[begin_frame];
            }
        }


        /// <summary>
        /// Frames are indexed by bone first, then by frame number.
        /// </summary>
        void updateBoneTransforms(int begin_frame, int next_frame, float delta)
        {
            AvatarFrame[] frames = animation.Frames;

            for (int i = 0; i < BoneCount; i++)
            {

                Quaternion rotation;
                // A linear quaternion blend, not a spherical one.
                Quaternion.Lerp(ref frames[i].rotation[begin_frame], ref frames[i].rotation[next_frame], delta, out rotation);

                Vector3 translation;
                Vector3.Lerp(ref frames[i].translation[begin_frame], ref frames[i].translation[next_frame], delta, out translation);

                Matrix transform;
                Matrix.CreateFromQuaternion(ref rotation, out transform);
                // Setting Translation after building the rotation gives rotate-then-translate.
                transform.Translation = translation;

                bone_transforms[i] = transform;
            }
        }
    }

}
