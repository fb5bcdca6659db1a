/*
 * Models the tennis ball as a Jitter rigid sphere that rewrites its own contact responses. Before
 * each physics step UpdateEverything saves the current velocity in prevSpeed and, while spin is
 * nonzero, pushes the ball along its horizontal travel with a growing vertical term. After the
 * step PostStep walks the contact arbiters. Touching the court's NetSoft body repositions and
 * rebounds the ball; touching Ground replaces the velocity with a damped reflection once per Hit;
 * touching anything else raises OnCollide, plus OnOutOfBounds for Walls. The rebuilt velocities
 * start from prevSpeed, so PreStep must run before PostStep in each step.
 */
using System;
using Jitter;
using Jitter.Collision.Shapes;
using Jitter.Dynamics;
using Jitter.LinearMath;
using Quasar.GameUtils.Jitter;
using Microsoft.Xna.Framework;
namespace AvatarTennis.Logic.Stage
{
    class BallBody : RigidBody
    {
        private Stage stage;
        private Ball ball;
        public event Action OnCollide;
        public event Action OnBounce;
        public event Action OnOutOfBounds;

        /// <summary>
        /// Maps the horizontal plane to 2D, with X to X and Z to Y; the setter keeps the vertical
        /// velocity, so setting (3, 4) while Y is -2 gives (3, -2, 4).
        /// </summary>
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
        private static Shape CreateBallShape()
        {
            return new SphereShape(GameGlobals.BallRadius);
        }
        public static BallBody CreateBallBody(Stage stage, Ball ball)
        {
            Shape shape = BallBody.CreateBallShape();
            return new BallBody(stage, shape, ball)
            {
                Tag = ball
            };
        }

        private BallBody(Stage stage, Shape shape, Ball ball)
            : base(shape)
        {
            this.stage = stage;
            this.ball = ball;
            base.Mass = 1f;
            base.Material.Restitution = 0.5f;
            base.AllowDeactivation = false;
            base.Damping = DampingType.Angular;
            base.EnableSpeculativeContacts = true;
            // With the inverse flag set, a zero inverse inertia keeps contacts from turning the
            // ball, and the inverse mass of 1 matches Mass = 1.
            base.SetMassProperties(JMatrix.Zero, 1f, true);
        }

        private Vector2 speedValue;
        public void SetSpeed(Vector2 amount)
        {
            this.speedValue = amount;
        }
        public override void PreStep(float timeStep)
        {
            UpdateEverything(timeStep);
        }
        private JVector speedBeforeBounce;
        private JVector prevSpeed;
        
        public override void PostStep(float timestep)
        {
            base.PostStep(timestep);
            // An arbiter with no contacts is skipped; the later arbiters are still examined.
            foreach (Arbiter arbiter in _Arbiters)
            {
                if (arbiter.ContactList.Count == 0)
                {
                    continue;
                }
                RigidBody other = arbiter.Body1 == this ? arbiter.Body2 : arbiter.Body1;
                // Any real contact cancels spin, so the spin force from UpdateEverything stops at
                // the first touch of anything.
                this.spin = 0;

                if (other == this.stage.Court.NetSoft)
                {
                    // Rebuilds the velocity just before impact as prevSpeed plus one step of
                    // gravity, e.g. a Y of -5 with Gravity * timestep of -0.16 gives -5.16.
                    speedBeforeBounce = this.prevSpeed + new JVector(0, GameGlobals.Gravity, 0) * timestep;
                    // Places the ball's centre BallRadius + 0.950 up, on the Z = 0 plane, keeping
                    // only its X.
                    this.Position = new JVector(this.Position.X, GameGlobals.BallRadius + 0.950f, 0);
                    // Horizontal speed is scaled by NetRestitution, while the vertical speed is
                    // set to the fixed NetYRebound whatever the incoming vertical speed was.
                    this.LinearVelocity = new JVector(speedBeforeBounce.X * GameGlobals.NetRestitution, GameGlobals.NetYRebound, speedBeforeBounce.Z * GameGlobals.NetRestitution);
                    // The direction passed is the sign of the pre-step Z speed: 1, -1, or 0 if the
                    // ball had no Z motion.
                    this.ball.HitNet(this.Position.ToXNAVector(), Math.Sign(prevSpeed.Z), true);
                }
                else if (other != this.stage.Court.Ground)
                {
                    if (OnCollide != null)
                    {
                        foreach (Contact c in arbiter.ContactList)
                        {
                            // Negative penetration marks speculative contacts that are not yet
                            // touching, and the impulse threshold drops grazes. Because the test
                            // runs per contact, an arbiter with two qualifying contacts raises
                            // OnCollide twice.
                            if (c.Penetration >= -0.0001f && c.AppliedNormalImpulse > 0.1f)
                            {
                                OnCollide();
                            }
                        }                        
                    }
                    if (other == this.stage.Court.Walls)
                    {
                        if (OnOutOfBounds != null)
                        {
                            OnOutOfBounds();
                        }
                    }
                }
                else
                {
                    foreach (Contact c in arbiter.ContactList)
                    {
                        // Example: speedBeforeBounce (2, -6, 8) with friction 0.8 and restitution
                        // 0.7 becomes (1.6, 4.2, 6.4); the vertical part flips sign so the ball
                        // leaves upward.
                        speedBeforeBounce = this.prevSpeed +  new JVector(0, GameGlobals.Gravity, 0) * timestep;
                        // Only the first ground contact after Hit rewrites the velocity and lifts
                        // the ball to BallRadius + 0.05. Later contacts keep the solver's
                        // response, yet OnBounce still fires for every ground contact.
                        if (!bounced)
                        {
                            this.LinearVelocity = new JVector(speedBeforeBounce.X * GameGlobals.GroundFriction(stage.Court.Surface),
                                                               -speedBeforeBounce.Y * GameGlobals.GroundRestitution(stage.Court.Surface) , 
                                                               speedBeforeBounce.Z * GameGlobals.GroundFriction(stage.Court.Surface));
                            this.Position = new JVector(this.Position.X, GameGlobals.BallRadius + 0.05f, this.Position.Z);
                            bounced = true;
                        }
                        if (OnBounce != null)
                        {
                            OnBounce();
                        }
                    }
                }
            }
        }

        private float spin;
        private float spinAccel;
        private bool bounced;
        public float Spin { get { return spin; } }

        /// <summary>
        /// Starts a new shot: sets the spin, restarts the accumulated vertical spin term and
        /// re-arms the one rewritten ground bounce.
        /// </summary>
        public void Hit(float spin)
        {
            this.spin = spin;
            this.spinAccel = 0f;
            this.bounced = false;
        }

        /// <summary>
        /// Each call adds spin * SpinGravityEffect * lastInterval to spinAccel, so with spin 2,
        /// effect 3 and interval 0.02 it grows by 0.12 per step. The horizontal force has magnitude
        /// spin * SpinSpeedEffect along the travel direction. It is skipped below a horizontal
        /// speed of 0.1, which avoids normalising a near-zero vector, but spinAccel still keeps
        /// growing.
        /// </summary>
        public void UpdateEverything(float lastInterval)
        {
            prevSpeed = LinearVelocity;
            // Spin
            if (spin != 0)
            {
                JVector speed = prevSpeed;
                speed.Y = 0;
                spinAccel += spin * GameGlobals.SpinGravityEffect * lastInterval;
                if (speed.LengthSquared() > 0.01f)
                {
                    speed = JVector.Normalize(speed);
                    speed *= spin * GameGlobals.SpinSpeedEffect;
                    speed.Y = spinAccel;
                    base.AddForce(speed);
                }
            }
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
