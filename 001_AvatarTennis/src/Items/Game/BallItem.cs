/*
 * Draws a physics ball and its effects as children of this item: a textured mesh, a trail, a flat
 * blob shadow, dust particles, and positional bounce and net sounds. The constructor subscribes to
 * the ball's bounce, hit and net events, and Dispose removes the same three handlers and frees
 * both sounds. Each update copies the ball's enabled flag, position and rotation onto the child
 * items and keeps the trail in step with visibility. The hit and bounce handlers replace the trail
 * so it begins again from the ball's current transform.
 */
using System;
using AvatarTennis.Logic;
using AvatarTennis.Logic.Stage;
using Quasar;
using Quasar.Elements;
using Quasar.Meshes;
using Quasar.Shaders;
using Quasar.Textures;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Quasar.Coroutine;
using Quasar.Global;
using Quasar.Input;
using Quasar.Meshes.Text;
using Quasar.Particles;
using Quasar.Render.Passes;
using AvatarTennis.Logic.Mode.Tennis;
using AvatarTennis.Logic.Definition;
using AvatarTennis.Scenes;
using Quasar.Trails;
using Quasar.Audios;
using Microsoft.Xna.Framework.Audio;
using Quasar.Behaviors;

namespace AvatarTennis.Items.Game
{
    class BallItem : RenderItem
    {
        /// <summary>
        /// Camera used as the listener for positional sound in the event handlers.
        /// </summary>
        private Quasar.Elements.Camera cam;
        public BallItem(Ball ball, Camera camera)
        {
            this.cam = camera;

            this.ball = ball;

            // The mesh sits on its own child item, so its 0.175 scale doesn't apply to the shadow
            // or trail.
            ballItem = new RenderItem();
            ballItem.addMesh(new XMesh("BallMesh"));
            ballItem.Mesh.Texture = TextureManager.Textures["Balls/Standard"];
            ballItem.Mesh.Ambient = new Vector3(1.2f);
            ballItem.Mesh.Diffuse = Vector3.One;

            ballItem.Transform.Scale = new Vector3(0.175f);
            addChild(ballItem);

            trailSystem = PointTrailSystem.Load("Ball");
            addChild(trailSystem);

            shadowItem = new RenderItem();
            // The shadow is a 0.525 square laid on the XZ plane, drawn with a multiply shader at
            // half alpha.
            Sized2DRectangleMesh shadow = new Sized2DRectangleMesh(new Vector2(0.525f), TextureManager.Textures["blobShadow"]);
            shadow.UseXZCoords = true;
            shadow.Shader = ShaderManager.Shaders["SimpleMultiply"];
            shadow.FirstMaterial.SetForcedAlpha(true);
            shadow.Alpha = 0.5f;
            shadowItem.addMesh(shadow);
            addChild(shadowItem);

            ballBounceSound = new SimpleAudio(SoundEffectManager.SoundEffects["BallBounce"]);
            ballHitNetSound = new SimpleAudio(SoundEffectManager.SoundEffects["BallHitNet"]);

            dustParticles = ParticleSystem.Load("Walking");
                addChild(dustParticles);

            ball.OnBallBounce += OnBallBounce;
            ball.OnHitNet += ball_OnHitNet;
            ball.OnBallHit += OnBallHit;
        }

        void ball_OnHitNet(bool soft)
        {
            PositionalAudioBehavior.Calculate3DValues(ballHitNetSound, cam, ballItem.Transform.WorldTranslation, 30, 60);
            // Playback speed varies randomly between 0.85 and 1.15 so repeated contacts don't
            // sound identical.
            ballHitNetSound.Speed = GameMath.Random.NextFloat(0.85f, 1.15f);
            ballHitNetSound.Start();
            dustParticles.Burst(ballItem.Transform.Translation);
        }

        public override void Dispose()
        {
            // The ball holds references to these handlers, so they are removed here; the sounds
            // are nulled so a second Dispose skips them.
            ball.OnBallBounce -= OnBallBounce;
            ball.OnBallHit -= OnBallHit;
            ball.OnHitNet -= ball_OnHitNet;

            if (ballBounceSound != null)
            {
                ballBounceSound.Dispose(); ballBounceSound = null;
            }

            if (ballHitNetSound != null)
            {
                ballHitNetSound.Dispose(); ballHitNetSound = null;
            }

            base.Dispose();
        }

        void OnBallHit()
        {

            // The trail is only restarted when one already exists; DoUpdate creates it when the
            // ball becomes visible.
            if (Visible && ballTrail != null)
            {
                trailSystem.RemoveTrail(ballTrail);
                ballTrail = trailSystem.CreateTrail(ballItem.Transform);
            }
        }

        void OnBallBounce()
        {
            float sqVelocity = ball.Body.LinearVelocity.LengthSquared();
            // Slow contacts are silent: a squared speed below 0.12 (a speed under about 0.35)
            // returns early, e.g. velocity (0.3, 0, 0.1) gives 0.10. Bounces also make no sound,
            // dust or trail restart unless the point is in normal play.
            if (sqVelocity < 0.12f ||
                ball.Stage.PointLogic.CurrentPlayState != PointLogic.PlayState.Normal)
                return;

            PositionalAudioBehavior.Calculate3DValues(ballBounceSound, cam, ballItem.Transform.WorldTranslation, 30, 60);
            ballBounceSound.Speed = GameMath.Random.NextFloat(0.85f, 1.15f);
            ballBounceSound.Start();
            dustParticles.Burst(ballItem.Transform.Translation);
            
                if (Visible && ballTrail != null)
                {
                    trailSystem.RemoveTrail(ballTrail);
                    ballTrail = trailSystem.CreateTrail(ballItem.Transform);
                }
        }

        protected override void DoUpdate()
        {
            // Visibility follows the ball's Enabled flag; hiding drops the trail, and showing
            // again creates a fresh one.
            Visible = ball.Enabled;

            if (!Visible)
            {
                if (ballTrail != null)
                {
                    trailSystem.RemoveTrail(ballTrail);
                    ballTrail = null;
                }
            }
            else if (ballTrail == null)
            {
                ballTrail = trailSystem.CreateTrail(ballItem.Transform);
            }

            
            Vector3 position = ball.Position;

            // A NaN X from the ball is replaced by the origin, so that value doesn't reach the
            // transforms; only X is checked.
            if (float.IsNaN(position.X))
            {
                    position = Vector3.Zero;
                
            }

            ballItem.Transform.Translation = position;
            ballItem.Transform.Rotation = ball.Rotation;
            // The shadow follows X and Z but stays at a fixed height of 0.01, flat under the ball.
            shadowItem.Transform.Translation = new Vector3(position.X, 0.01f, position.Z);

            base.DoUpdate();
        }

        private PointTrailSystem trailSystem;
        PointTrail ballTrail;


        Ball ball;

        RenderItem shadowItem;
        RenderItem ballItem;

        ParticleSystem dustParticles;

        SimpleAudio ballBounceSound;
        SimpleAudio ballHitNetSound;
    }
}
