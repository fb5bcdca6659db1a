/*
 * Drives a player's 3D avatar and its props from the Player's game logic. Each update picks an
 * animation, facial expression, facing and animation speed from the stage's match state and the
 * player's state. It then places the model at the player's world position and fixes the racket to
 * the left hand bone. The Player's OnPrepare and OnHit events start charge and swing animations,
 * and a hit also plays a positional racket sound and bursts hit particles. The avatar's "Step"
 * triggers play footstep audio and kick up dust.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quasar;
using Microsoft.Xna.Framework;
using Quasar.Elements;
using Quasar.Meshes;
using AvatarTennis.Logic.Stage;
using Quasar.GameUtils.XBLIG.Avatar;
using Quasar.Global;
using Quasar.Audios;
using Microsoft.Xna.Framework.GamerServices;
using Quasar.Behaviors;
using Quasar.Textures;
using Quasar.Particles;
using AvatarTennis.Logic;
using Quasar.Xml;

namespace AvatarTennis.Items.Game
{
    class PlayerItem : RenderItem
    {
        /// <summary>
        /// Used only by SetExpression, which maps each value to eye, eyebrow and mouth settings.
        /// </summary>
        private enum AvatarExpressions
        {
            Neutral,
            Happy,
            Sad
        }

        /// <summary>
        /// Applied in the hand bone's space before the bone matrix in DoUpdate, so the racket keeps
        /// this offset from the left hand whatever pose the avatar takes.
        /// </summary>
        public static readonly Vector3 RacketBoneOffset = new Vector3(-0.07f, -0.05f, 0.1f);

        private Player player;
        Avatar avatar;
        Camera cam;

        /// <summary>
        /// All clips are loaded once in the constructor; DoUpdate and the event handlers only
        /// switch between them.
        /// </summary>
        CustomAvatarAnimation idleAnim, runAnim;
        CustomAvatarAnimation forehandAnim, forehandChargeAnim;
        CustomAvatarAnimation backhandAnim, backhandChargeAnim;
        CustomAvatarAnimation serveAnim, serveWalkAnim, serveIdleAnim;
        CustomAvatarAnimation smashAnim, smashChargeAnim;
        CustomAvatarAnimation forehandAlmostAnim, backhandAlmostAnim;
        CustomAvatarAnimation bigWinAnim, bigLoseAnim;
        /// <summary>
        /// Each list holds two variants; GameMath.PickOne chooses one when a point or foul reaction
        /// starts.
        /// </summary>
        List<CustomAvatarAnimation> winAnims, loseAnims;

        /// <summary>
        /// Loaded from a model definition keyed by the selected racket's id; its matrix is
        /// overwritten every update, and it parents the charge particles so they follow the swing.
        /// </summary>
        RenderItem racketItem;

        //Ball
        RenderItem ballItem;

        #region audio

        /// <summary>
        /// Holds six hard footstep variants, plus two squeak variants on hard-surface courts.
        /// </summary>
        private GroupedAudio stepSound;
        /// <summary>
        /// Built from the selected racket's hit sound and started on every OnHit.
        /// </summary>
        private PooledAudio racketSound;

        #endregion

        #region particle systems

        /// <summary>
        /// Burst at each "Step" trigger position; it is a direct child of this item, so it takes
        /// that position in local space.
        /// </summary>
        private ParticleSystem dustParticles;
        /// <summary>
        /// Its emitters are switched on only while the match is Playing and the player is in
        /// ChargingHit.
        /// </summary>
        private ParticleSystem chargeParticles;
        /// <summary>
        /// Child of chargeParticles, so each burst appears at the same offset along the racket.
        /// </summary>
        private ParticleSystem hitParticles;

        #endregion

        /// <summary>
        /// Wiring order matters: the avatar, racket and particles must exist before the event
        /// handlers are attached, because those handlers use them.
        /// </summary>
        public PlayerItem(Player player, Camera camera)
        {
            this.player = player;
            cam = camera;

            avatar = new Avatar(player.Selection.Instance.AvatarDescription);
            // Sharing the stage timer keeps avatar animation in step with the stage clock.
            avatar.Timer = player.Stage.Timer;
            // Expressions are set explicitly by SetExpression on every update, so automatic
            // expression animation is turned off.
            avatar.AnimateExpressions = false;
            addMesh(avatar);
            Transform.Scale = new Vector3(1.2f);

            avatar.Ambient = Vector3.One;
            avatar.Diffuse = Vector3.One;

            // One shadow per ankle, so each foot casts its own shadow.
            addChild(new FootShadow(avatar, AvatarBone.AnkleLeft));
            addChild(new FootShadow(avatar, AvatarBone.AnkleRight));

            //Load animations
            idleAnim = Engine.ContentManager.Load<CustomAvatarAnimation>("Animations/Idle");

            runAnim = Engine.ContentManager.Load<CustomAvatarAnimation>("Animations/Run");

            forehandAnim = Engine.ContentManager.Load<CustomAvatarAnimation>("Animations/Forehand");
            forehandChargeAnim = Engine.ContentManager.Load<CustomAvatarAnimation>("Animations/Forehand_Charge");
            
            backhandAnim = Engine.ContentManager.Load<CustomAvatarAnimation>("Animations/Backhand");
            backhandChargeAnim = Engine.ContentManager.Load<CustomAvatarAnimation>("Animations/Backhand_Charge");

            serveAnim = Engine.ContentManager.Load<CustomAvatarAnimation>("Animations/Serve");
            serveWalkAnim = Engine.ContentManager.Load<CustomAvatarAnimation>("Animations/ServeWalk");
            serveIdleAnim = Engine.ContentManager.Load<CustomAvatarAnimation>("Animations/ServeIdle");

            smashAnim = Engine.ContentManager.Load<CustomAvatarAnimation>("Animations/Smash");
            smashChargeAnim = Engine.ContentManager.Load<CustomAvatarAnimation>("Animations/Smash_Charge");

            bigWinAnim = Engine.ContentManager.Load<CustomAvatarAnimation>("Animations/WinBig");
            bigLoseAnim = Engine.ContentManager.Load<CustomAvatarAnimation>("Animations/LoseBig");

            winAnims = new List<CustomAvatarAnimation>(2);
            winAnims.Add(Engine.ContentManager.Load<CustomAvatarAnimation>("Animations/Win"));
            winAnims.Add(Engine.ContentManager.Load<CustomAvatarAnimation>("Animations/Win2"));

            loseAnims = new List<CustomAvatarAnimation>(2);
            loseAnims.Add(Engine.ContentManager.Load<CustomAvatarAnimation>("Animations/Lose"));
            loseAnims.Add(Engine.ContentManager.Load<CustomAvatarAnimation>("Animations/Lose2"));

            forehandAlmostAnim = Engine.ContentManager.Load<CustomAvatarAnimation>("Animations/Forehand_Almost");
            backhandAlmostAnim = Engine.ContentManager.Load<CustomAvatarAnimation>("Animations/Backhand_Almost");

            // Gives the avatar a pose before the first DoUpdate chooses its animation.
            avatar.StartAnimation(idleAnim, true);


            //Add racket item
            racketItem = ModelLoader.LoadModelDefinition("/Models/Rackets/Models", player.Selection.Instance.Racket.Id);
            // The racket is a child of this item, but its matrix is replaced each update by the
            // hand bone transform.
            addChild(racketItem);

            //Add ball
            ballItem = new RenderItem();
            ballItem.addMesh(new XMesh("BallMesh"));
            ballItem.Mesh.Texture = TextureManager.Textures["Balls/Standard"];
            ballItem.Mesh.Ambient = Vector3.One;
            ballItem.Mesh.Diffuse = Vector3.One;
            ballItem.Transform.Scale = new Vector3(0.14f);
            addChild(ballItem);
            // Hidden until ShowBall makes it visible during a serve.
            ballItem.Visible = false;

            chargeParticles = ParticleSystem.Load("RacketCharge");
            // Shifts the charge effect 0.43 units along the racket's local Z axis, away from the
            // grip.
            chargeParticles.Transform.Translation = new Vector3(0, 0, 0.43f);
            chargeParticles.EnableEmitters = false;
            chargeParticles.Timer = player.Stage.Timer;
            racketItem.addChild(chargeParticles);

            hitParticles = ParticleSystem.Load("RacketHit");
            hitParticles.Timer = player.Stage.Timer;
            // As a child of chargeParticles, the hit burst inherits the same offset.
            chargeParticles.addChild(hitParticles);

            dustParticles = ParticleSystem.Load("Walking");
            addChild(dustParticles);

            stepSound = new GroupedAudio();
            stepSound.AddAudio(SoundEffectManager.SoundEffects["Footsteps/Hard1"]);
            stepSound.AddAudio(SoundEffectManager.SoundEffects["Footsteps/Hard2"]);
            stepSound.AddAudio(SoundEffectManager.SoundEffects["Footsteps/Hard3"]);
            stepSound.AddAudio(SoundEffectManager.SoundEffects["Footsteps/Hard4"]);
            stepSound.AddAudio(SoundEffectManager.SoundEffects["Footsteps/Hard5"]);
            stepSound.AddAudio(SoundEffectManager.SoundEffects["Footsteps/Hard6"]);
            // Only hard courts add the squeak variants, giving eight step sounds there instead of
            // six.
            if (player.Stage.Court.Stadium.Surface == CourtSurface.Hard)
            {
                stepSound.AddAudio(SoundEffectManager.SoundEffects["Footsteps/Squeak1"]);
                stepSound.AddAudio(SoundEffectManager.SoundEffects["Footsteps/Squeak2"]);
            }

            racketSound = new PooledAudio(SoundEffectManager.SoundEffects[player.Selection.Instance.Racket.HitSound], 2);

            // Step triggers fire as the run and walk clips play, which ties footstep sounds to the
            // animation.
            avatar.OnAnimationTrigger += avatar_OnTrigger;

            player.OnHit += player_OnHit;
            player.OnPrepare += player_OnPrepare;
        }

        /// <summary>
        /// Starts the wind-up clip for the coming shot and stretches it over the preparation time,
        /// so the wind-up ends as the hit lands.
        /// </summary>
        void player_OnPrepare(ShotType type, bool isBackHand, float preparationTime)
        {
            CustomAvatarAnimation anim;
            switch (type)
            {
                case ShotType.Serve:
                    anim = serveAnim;
                    break;
                case ShotType.TopSpin:
                case ShotType.Lob:
                case ShotType.Almost:
                default:
                    // TopSpin, Lob, Almost and any unlisted shot type share the forehand or
                    // backhand charge; only serve and smash have their own.
                    anim = isBackHand ? backhandChargeAnim : forehandChargeAnim;
                    break;
                case ShotType.Smash:
                    anim = smashChargeAnim;
                    break;
            }
            avatar.StartAnimation(anim);
            // Clamping to 0.1 guards against a zero or negative time. For example, a clip of
            // length 0.8 with preparationTime 0.4 plays at speed 2. With preparationTime 0.02 the
            // clamp gives a speed of 8.
            avatar.AnimationSpeed = anim.Length / Math.Max(0.1f, preparationTime);
        }

        /// <summary>
        /// Every hit, including a serve, plays the racket sound and hit burst; only the swing clip
        /// depends on the shot type.
        /// </summary>
        void player_OnHit(ShotType type, bool isBackHand)
        {
            PositionalAudioBehavior.Calculate3DValues(racketSound, cam, ballItem.Transform.WorldTranslation, 30, 60);
            // A random pitch between 0.85 and 1.15 keeps repeated hits from sounding identical.
            racketSound.Speed = GameMath.Random.NextFloat(0.85f, 1.15f);
            racketSound.Start();
            hitParticles.Burst();

            CustomAvatarAnimation anim;
            switch (type)
            {
                case ShotType.Serve:
                    // Returns after the sound and particles, so no swing starts here for a serve.
                    return; //Animation is played in ChargeServe stage
                case ShotType.TopSpin:
                case ShotType.Lob:
                default:
                    anim = isBackHand ? backhandAnim : forehandAnim;
                    break;
                case ShotType.Smash:
                    anim = smashAnim;
                    break;
                // Almost shares the normal charge in OnPrepare but gets its own follow-through
                // clip here.
                case ShotType.Almost:
                    anim = isBackHand ? backhandAlmostAnim : forehandAlmostAnim;
                    break;
            }
            avatar.StartAnimation(anim);
            // Resets the speed that OnPrepare may have scaled for the charge.
            avatar.AnimationSpeed = 1f;
        }

        /// <summary>
        /// Only the "Step" trigger is handled; any other trigger name is ignored.
        /// </summary>
        void avatar_OnTrigger(string trigger, Vector3 pos)
        {
            if (trigger == "Step")
            {
                // The trigger position is in this item's local space. It is converted to world
                // space for the positional audio, but the dust burst keeps the local position
                // because dustParticles is a child.
                Vector3 worldPos = Vector3.Transform(pos, Transform.WorldMatrix);
                PositionalAudioBehavior.Calculate3DValues(stepSound, cam, worldPos, 30, 60);
                stepSound.Speed = GameMath.Random.NextFloat(0.85f, 1.15f);
                stepSound.Start();
                dustParticles.Burst(pos);
            }
        }

        /// <summary>
        /// Fields are nulled after disposal, so a second call skips them before reaching the base
        /// class.
        /// </summary>
        public override void Dispose()
        {
            if (stepSound != null)
            {
                stepSound.Dispose();
                stepSound = null;
            }

            if (racketSound != null)
            {
                racketSound.Dispose();
                racketSound = null;
            }

            base.Dispose();
        }

        /// <summary>
        /// Builds a new expression on every call; DoUpdate calls this every frame in Intro, Scored,
        /// Foul and Playing.
        /// </summary>
        private void SetExpression(AvatarExpressions expression)
        {
            AvatarExpression exp = new AvatarExpression();
            switch (expression)
            {
                case AvatarExpressions.Neutral:
                    exp.LeftEye = exp.RightEye = AvatarEye.Neutral;
                    exp.LeftEyebrow = exp.RightEyebrow = AvatarEyebrow.Neutral;
                    exp.Mouth = AvatarMouth.Neutral;
                    break;
                case AvatarExpressions.Happy:
                    exp.LeftEyebrow = exp.RightEyebrow = AvatarEyebrow.Raised;
                    exp.LeftEye = exp.RightEye = AvatarEye.Happy;
                    exp.Mouth = AvatarMouth.Happy;
                    break;
                case AvatarExpressions.Sad:
                    exp.LeftEyebrow = exp.RightEyebrow = AvatarEyebrow.Sad;
                    exp.LeftEye = exp.RightEye = AvatarEye.Sad;
                    exp.Mouth = AvatarMouth.Sad;
                    break;
            }
            avatar.Expression = exp;
        }

        /// <summary>
        /// The ball is hidden first and re-shown only by ShowBall, so it stays visible only for
        /// frames in a serve state. Match states other than the four handled still update the
        /// charge particles, position and racket matrix.
        /// </summary>
        protected override void DoUpdate()
        {
            //Hide ball by default
            ballItem.Visible = false;

            switch (player.Stage.MatchState)
            {
                case Stage.MatchStates.Intro:
                    // Players on the negative Y side turn half a revolution. Each update lerps 0.1
                    // of the way toward this target, so the turn eases in over several frames.
                    Quaternion rotTo = Quaternion.CreateFromAxisAngle(Vector3.Up, player.Position.Y < 0 ? MathHelper.Pi : 0);
                    Transform.Rotation = Quaternion.Lerp(Transform.Rotation, rotTo, 0.1f);

                    // The identity check stops the clip from restarting every frame, which would
                    // freeze it on its first pose.
                    if (avatar.CurrentCustomAnimation != idleAnim)
                    {
                        avatar.StartAnimation(idleAnim, true, true);
                    }

                    SetExpression(AvatarExpressions.Neutral);

                    break;
                case Stage.MatchStates.Scored:
                    // True when this player's team is the team that won the point.
                    bool localTeamScore = player.Selection.Team == player.Stage.MatchLogic.ScoreTeam;
                    switch (player.Stage.MatchLogic.PointResult)
                    {
                        case MatchLogic.PointResults.Point:
                            List<CustomAvatarAnimation> anims = localTeamScore ? winAnims : loseAnims;
                            // Contains keeps the variant already picked, so a new random clip is
                            // not chosen each frame.
                            if (!anims.Contains(avatar.CurrentCustomAnimation))
                            {
                                avatar.StartAnimation(GameMath.PickOne(anims), true, true);
                            }
                            break;
                        case MatchLogic.PointResults.Game:
                        case MatchLogic.PointResults.Match:
                        // Game, Match and any other result use the big celebration or
                        // disappointment clip.
                        default:
                            CustomAvatarAnimation bigAnim = localTeamScore ? bigWinAnim : bigLoseAnim;
                            if (avatar.CurrentCustomAnimation != bigAnim)
                            {
                                avatar.StartAnimation(bigAnim, true, true);
                            }
                            break;
                    }

                    SetExpression(localTeamScore ? AvatarExpressions.Happy : AvatarExpressions.Sad);
                    avatar.AnimationSpeed = 1;

                    break;
                case Stage.MatchStates.Foul:
                    // On a foul the team that is not serving wins the point, so its players
                    // celebrate and the serving team reacts with the lose clips.
                    bool opponentTeamScore = player.Selection.Team != player.Stage.MatchLogic.ServingTeam;
                    List<CustomAvatarAnimation> reactionAnims = opponentTeamScore ? winAnims : loseAnims;
                    if (!reactionAnims.Contains(avatar.CurrentCustomAnimation))
                    {
                        avatar.StartAnimation(GameMath.PickOne(reactionAnims), true, true);
                    }
                    SetExpression(opponentTeamScore ? AvatarExpressions.Happy : AvatarExpressions.Sad);
                    avatar.AnimationSpeed = 1;
                    break;
                case Stage.MatchStates.Playing:
                    bool moving;
                    Quaternion rotFinal;
                    float angle;

                    // A speed length below 0.1 counts as standing still, which avoids flickering
                    // between clips from tiny drift.
                    moving = player.Speed.Length() >= 0.1f;

                    //Calculate rotation
                    rotFinal = Quaternion.CreateFromAxisAngle(Vector3.Up, player.Position.Y < 0 ? MathHelper.Pi : 0);
                    // States not listed here, such as ChargingHit, keep the clip started by
                    // OnPrepare or OnHit and face the default direction.
                    switch (player.State)
                    {
                        case Player.PlayerState.Serve:
                            ShowBall();
                            if (!moving)
                            {
                                if (avatar.CurrentCustomAnimation != serveIdleAnim)
                                {
                                    avatar.StartAnimation(serveIdleAnim, true, true);
                                }
                                avatar.AnimationSpeed = 1;
                            }
                            else
                            {
                                if (avatar.CurrentCustomAnimation != serveWalkAnim)
                                {
                                    avatar.StartAnimation(serveWalkAnim, true, true);
                                }

                                // Y is negated before taking the angle, and PiOver2 is subtracted,
                                // so the model faces its direction of travel.
                                angle = GameMath.VectorAngle(new Vector2(player.Speed.X, -player.Speed.Y));
                                rotFinal = Quaternion.CreateFromAxisAngle(Vector3.UnitY, angle - MathHelper.PiOver2);
                                // Scales step rate to the fraction of top speed for this speed
                                // skill. At top speed the walk plays at 2, and at half speed it
                                // plays at 1.
                                avatar.AnimationSpeed = player.Speed.Length() / GameGlobals.PlayerSpeed(player.Skills.GetLevelValue(SkillCategories.Speed)) * 2f;
                            }
                            break;
                        case Player.PlayerState.Normal:
                            if (moving)
                            {
                                if (avatar.CurrentCustomAnimation != runAnim)
                                {
                                    avatar.StartAnimation(runAnim, true, true);
                                }

                                angle = GameMath.VectorAngle(new Vector2(player.Speed.X, -player.Speed.Y));
                                rotFinal = Quaternion.CreateFromAxisAngle(Vector3.UnitY, angle - MathHelper.PiOver2);
                                // The same ratio with factor 1.5, so a run at top speed plays at
                                // 1.5 times normal rate.
                                avatar.AnimationSpeed = player.Speed.Length() / GameGlobals.PlayerSpeed(player.Skills.GetLevelValue(SkillCategories.Speed)) * 1.5f;
                            }
                            else
                            {
                                avatar.AnimationSpeed = 1f;
                                if (avatar.CurrentCustomAnimation != idleAnim)
                                {
                                    avatar.StartAnimation(idleAnim, true, true);
                                }
                            }
                            break;
                        case Player.PlayerState.ChargingServe:
                        case Player.PlayerState.HittingServe:
                            // The ball stays in hand until the logic reports it lifted, after
                            // which the reset at the top of the update hides it.
                            if (!player.BallLifted)
                            {
                                ShowBall();
                            }

                            if (avatar.CurrentCustomAnimation != serveAnim)
                            {
                                // Started once when the serve begins; OnHit returns early for
                                // serves, so this clip carries the whole serve motion.
                                avatar.StartAnimation(serveAnim, false, false);
                            }
                            avatar.AnimationSpeed = 1;

                            break;
                    }

                    SetExpression(AvatarExpressions.Neutral);

                    // Uses the same 0.1 lerp as Intro, so direction changes while running turn
                    // smoothly.
                    Transform.Rotation = Quaternion.Lerp(Transform.Rotation, rotFinal, 0.1f);
                    break;
            }

            //Charge particle config
            chargeParticles.EnableEmitters = player.Stage.MatchState == Stage.MatchStates.Playing && player.State == Player.PlayerState.ChargingHit;

            //Animation update
            avatar.Update();

            //Set 3d position of player
            Transform.Translation = GameGlobals.ToWorldTranslation(player.Position);
            //Set racket orientation
            racketItem.Transform.Matrix = Matrix.Multiply(
                Matrix.CreateTranslation(RacketBoneOffset),
                avatar.GetBone(AvatarBone.HandLeft));

            // Called last, after this item's translation and racket matrix are set for the frame.
            base.DoUpdate();
        }

        /// <summary>
        /// Called every frame during a serve, because DoUpdate hides the ball at its start.
        /// </summary>
        private void ShowBall()
        {
            ballItem.Visible = true;
            // Uses the neck bone's translation, which places the ball at the avatar's neck height.
            ballItem.Transform.Translation = avatar.GetBone(AvatarBone.Neck).Translation;
        }
    }
}
