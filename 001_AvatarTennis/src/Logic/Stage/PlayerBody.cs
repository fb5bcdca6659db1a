/*
 * Models a player as an upright box driven directly rather than by forces. SetSpeed stores a 2D
 * input. Each PreStep turns it into a linear velocity scaled by MaxSpeed, which comes from the
 * player's speed skill level, and clears the vertical part. PostStep then resets the orientation,
 * so collisions can push the box sideways but never tip it.
 */
using Jitter;
using Jitter.Collision.Shapes;
using Jitter.Dynamics;
using Jitter.LinearMath;
using Quasar.GameUtils.Jitter;
using Microsoft.Xna.Framework;
using Quasar;
namespace AvatarTennis.Logic.Stage
{
    class PlayerBody : RigidBody
    {
        private PlayerInstance playerInstance;
        private Stage stage;
        public PlayerInstance Instance { get { return playerInstance; } }
        private JVector boxOffset;

        public float MaxSpeed { get { return GameGlobals.PlayerSpeed(playerInstance.Skills.GetLevelValue(SkillCategories.Speed)); } }
        public Vector2 CenitalSpeed
        {
            get
            {
                return new Vector2(base.LinearVelocity.X, base.LinearVelocity.Z);
            }
            set
            {
                base.LinearVelocity = new JVector(value.X, base.LinearVelocity.Y, value.Y);
            }
        }
        /// <summary>
        /// Fraction of top speed in the horizontal plane, e.g. a speed of 3 with MaxSpeed 6 gives
        /// 0.5.
        /// </summary>
        public float RelativeSpeed { get { return this.CenitalSpeed.Length() / this.MaxSpeed; } }
        public JVector ConvexHullShift { get { return this.boxOffset; } }

        private static Shape CreatePlayerShape(out JVector offset)
        {
            // The box is PlayerHeight tall and 0.65 wide and deep; the offset returned beside it
            // is (0, 0.925, 0).
            offset = new JVector(0, 0.925f, 0);
            return new BoxShape(new JVector(0.65f, GameGlobals.PlayerHeight, 0.65f));
        }
        public static PlayerBody CreatePlayerBody(Stage stage, PlayerInstance instance, Player player)
        {
            JVector offset;
            Shape shape = PlayerBody.CreatePlayerShape(out offset);
            PlayerBody body = new PlayerBody(stage, instance, shape)
            {
                boxOffset = offset
            };
            // Stored negated, so ConvexHullShift reads (0, -0.925, 0).
            body.boxOffset.Negate();
            body.Tag = player;
            return body;
        }

        private PlayerBody(Stage stage, PlayerInstance instance, Shape shape)
            : base(shape)
        {
            this.stage = stage;
            this.playerInstance = instance;
            base.Mass = 10f;
            base.Material.StaticFriction = 1f;
            base.Material.Restitution = 0f;
            base.Material.KineticFriction = 0f;
            base.AllowDeactivation = false;
            base.Damping = DampingType.None;
            base.AffectedByGravity = false;
            // Inverse mass 1 / 10 = 0.1 matches Mass = 10, and the zero inverse inertia keeps
            // contacts from rotating the box.
            base.SetMassProperties(JMatrix.Zero, 1f / base.Mass, true);
        }

        private Vector2 speedValue;
        public Vector2 SpeedValue { get { return this.speedValue; } }
        public void SetSpeed(Vector2 amount)
        {
            this.speedValue = amount;
        }
        public override void PreStep(float timeStep)
        {
            UpdateEverything(timeStep);
        }
        public override void PostStep(float timestep)
        {
            base.PostStep(timestep);
            base.Orientation = JMatrix.Identity;
        }

        public void UpdateEverything(float lastInterval)
        {
            // Overwrites the solver's velocity every step. For example, an input of (0.5, -1) with
            // MaxSpeed 4 gives (2, 0, -4). The input is not clamped, so its length sets the
            // fraction of MaxSpeed.
            base.LinearVelocity = new JVector(speedValue.X, 0, speedValue.Y)* this.MaxSpeed;
        }

        public void Reset()
        {
        }

        public override void Update()
        {
            base.Update();
        }
    }
}
