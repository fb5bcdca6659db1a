// The avatar mesh. It plays custom avatar animations as data through AvatarAnimationPlayer, gives
// bone matrices and raises the animations' triggers. Its XNA renderer is ready at once and draws
// nothing, so drawing is the plain mesh's.
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Quasar.Global;
using Quasar.Meshes;
using Quasar.Meshes.SkinnedBodies;

namespace Quasar.GameUtils.XBLIG.Avatar
{
    /// <summary>
    /// An avatar with its description and the animation it plays. Time comes from Timer (the
    /// default timer unless set), scaled by AnimationSpeed.
    /// There is no avatar skeleton here: a bone's matrix is the animation bone with the AvatarBone's
    /// index, as the animation stores it. A preset animation has no data and plays as the rest pose.
    /// </summary>
    public class Avatar : Mesh, IDisposable
    {
        /// <summary>
        /// Seconds a blended start takes to move from the old pose to the new animation.
        /// </summary>
        const float BlendTime = 0.25f;

        AvatarDescription description;
        AvatarRenderer renderer;

        AvatarAnimationPlayer player = new AvatarAnimationPlayer();
        CustomAvatarAnimation currentAnimation;
        bool loop;
        float animationSpeed = 1f;

        Timer timer = Timer.DefaultTimer;
        float lastTime;

        bool animateExpressions = true;
        AvatarExpression expression;

        Matrix[] pose = new Matrix[AvatarAnimationPlayer.BoneCount];
        Matrix[] blendFrom = new Matrix[AvatarAnimationPlayer.BoneCount];
        float blendElapsed = BlendTime;

        public event Action<string, Vector3> OnAnimationTrigger;

        /// <summary>
        /// An avatar from the pregenerated descriptions (friends' or random ones).
        /// </summary>
        public Avatar() : this(AvatarDescriptionManager.FetchDescription()) { }

        public Avatar(AvatarDescription description)
        {
            SetRestPose();
            ChangeDescription(description);
            lastTime = timer.TotalTimeSeconds;
        }

        public bool AnimateExpressions
        {
            get { return animateExpressions; }
            set { animateExpressions = value; }
        }

        public float AnimationSpeed
        {
            get { return animationSpeed; }
            set { animationSpeed = value; }
        }

        public CustomAvatarAnimation CurrentCustomAnimation
        {
            get { return currentAnimation; }
        }

        public AvatarDescription Description
        {
            get { return description; }
        }

        /// <summary>
        /// Set by hand, or taken from the animation on each Update while AnimateExpressions is on.
        /// </summary>
        public AvatarExpression Expression
        {
            get { return expression; }
            set { expression = value; }
        }

        public bool IsLoaded
        {
            get { return renderer != null && renderer.IsLoaded; }
        }

        public Timer Timer
        {
            get { return timer; }
            set
            {
                timer = value;
                lastTime = timer.TotalTimeSeconds;
            }
        }

        public void ChangeDescription(AvatarDescription description)
        {
            this.description = description;

            if (renderer != null)
                renderer.Dispose();

            renderer = new AvatarRenderer(description);
        }

        public void Dispose()
        {
            if (renderer != null)
            {
                renderer.Dispose();
                renderer = null;
            }
        }

        /// <summary>
        /// The bone's matrix in avatar space.
        /// </summary>
        public Matrix GetBone(AvatarBone bone)
        {
            return pose[(int)bone];
        }

        public void StartAnimation(CustomAvatarAnimation animation)
        {
            StartAnimation(animation, false, 0f, false);
        }

        public void StartAnimation(CustomAvatarAnimation animation, bool loop)
        {
            StartAnimation(animation, loop, 0f, false);
        }

        public void StartAnimation(CustomAvatarAnimation animation, bool loop, bool blend)
        {
            StartAnimation(animation, loop, 0f, blend);
        }

        /// <summary>
        /// Starts an animation at a fraction of its length (0 = start). With blend, the pose moves
        /// from the current one to the new animation over BlendTime.
        /// </summary>
        public void StartAnimation(CustomAvatarAnimation animation, bool loop, float startPosition, bool blend)
        {
            if (blend && currentAnimation != null)
            {
                Array.Copy(pose, blendFrom, pose.Length);
                blendElapsed = 0f;
            }
            else
            {
                blendElapsed = BlendTime;
            }

            currentAnimation = animation;
            this.loop = loop;
            lastTime = timer.TotalTimeSeconds;

            player.SetAnimation(animation);
            player.CurrentPosition = TimeSpan.FromSeconds(startPosition * animation.Length);
            // Poses the avatar at the start position without moving it on.
            player.Update(TimeSpan.Zero, loop);
            UpdatePose(0f);
        }

        /// <summary>
        /// Preset animations are the console's own and have no data here: the avatar stands at rest.
        /// </summary>
        public void StartAnimation(AvatarAnimationPreset preset, bool loop, float startPosition, bool b)
        {
            currentAnimation = null;
            this.loop = loop;
            blendElapsed = BlendTime;
            SetRestPose();
        }

        /// <summary>
        /// Moves the animation on by the time clocked on Timer since the last update, and raises the
        /// triggers it passes.
        /// </summary>
        public void Update()
        {
            float now = timer.TotalTimeSeconds;
            float elapsed = Math.Max(0f, now - lastTime);
            lastTime = now;

            if (currentAnimation == null)
                return;

            float before = (float)player.CurrentPosition.TotalSeconds;
            player.Update(TimeSpan.FromSeconds(elapsed * animationSpeed), loop);
            float after = (float)player.CurrentPosition.TotalSeconds;

            UpdatePose(elapsed);

            if (animateExpressions)
                expression = player.Expression;

            RaiseTriggers(before, after);
        }

        /// <summary>
        /// A trigger fires when the position passes its time; a looped animation that wrapped
        /// passes the end and then the start. It is reported at the root bone's position.
        /// </summary>
        void RaiseTriggers(float before, float after)
        {
            AnimationClip.Trigger[] triggers = currentAnimation.Triggers;

            if (triggers == null || OnAnimationTrigger == null)
                return;

            bool wrapped = after < before;

            foreach (AnimationClip.Trigger trigger in triggers)
            {
                bool passed = wrapped ? (trigger.Time > before || trigger.Time <= after)
                                      : (trigger.Time > before && trigger.Time <= after);

                if (passed)
                    OnAnimationTrigger(trigger.Name, pose[0].Translation);
            }
        }

        void UpdatePose(float elapsed)
        {
            Matrix[] animated = player.BoneTransforms;

            if (blendElapsed < BlendTime)
            {
                blendElapsed += elapsed;
                float amount = Math.Min(1f, blendElapsed / BlendTime);

                for (int i = 0; i < pose.Length; i++)
                    pose[i] = Matrix.Lerp(blendFrom[i], animated[i], amount);
            }
            else
            {
                Array.Copy(animated, pose, pose.Length);
            }
        }

        void SetRestPose()
        {
            for (int i = 0; i < pose.Length; i++)
                pose[i] = Matrix.Identity;
        }
    }
}
