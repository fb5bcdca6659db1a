using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Jitter.LinearMath;
using Quasar.GameUtils.Jitter;
using Quasar.Global;

namespace AvatarTennis.Logic.Stage
{
    /// <summary>
    /// The ball within a stage. It creates a <see cref="BallBody"/>.
    /// </summary>
    internal class Ball
    {
        //Fields
        #region int bounces
        /// <summary>
        /// Stores the number of time that the ball has bounced (after a hit).
        /// </summary>
        private int bounces;
        #endregion

        #region BallBody body
        /// <summary>
        /// Stores the body that represents this ball.
        /// </summary>
        private BallBody body;
        #endregion

        #region bool enabled
        /// <summary>
        /// Stores whether this ball is enabled: it is part of its stage's world.
        /// </summary>
        private bool enabled;
        #endregion

        #region Stage stage
        /// <summary>
        /// Stores the stage, when this ball is part of it.
        /// </summary>
        private Stage stage;
        #endregion

        #region event OnBallHit
        public event Action OnBallHit;
        #endregion

        #region event OnBallBounce
        public event Action OnBallBounce;
        #endregion

        #region event OnHitNet
        public event Action<bool> OnHitNet;
        #endregion

        #region float firstBounceTime
        /// <summary>
        /// Stores how many seconds will pass between the hit and the first bounce.
        /// </summary>
        private float firstBounceTime;
        #endregion

        #region Vector2 predictedSecondBounce
        /// <summary>
        /// Stores the position where, according to current calculations, the ball will make its second bounce.
        /// </summary>
        private Vector2 predictedSecondBounce;
        #endregion

        #region float startYHeight;
        /// <summary>
        /// Stores the Y-position of the ball when it was hit.
        /// </summary>
        private float startYHeight;
        #endregion

        #region float startYSpeed;
        /// <summary>
        /// Stores the Y-speed of the ball when it was hit.
        /// </summary>
        private float startYSpeed;
        #endregion

        #region float startSpin
        /// <summary>
        /// Stores the spin of the ball at the moment of the hit.
        /// </summary>
        private float startSpin;
        #endregion

        #region float firstBounceYSpeed
        /// <summary>
        /// Stores the Y-speed of the ball after its first collision. In absolute value.
        /// </summary>
        private float firstBounceYSpeed;
        #endregion

        #region float secondBounceTime;
        /// <summary>
        /// Stores how many seconds will pass between the first and the second bounce.
        /// </summary>
        private float secondBounceTime;
        #endregion

        #region float firstBounceDistance
        /// <summary>
        /// Stores the X-distance between the ball start position and the first bounce.
        /// </summary>
        private float firstBounceDistance;
        #endregion

        #region float secondBounceDistance
        /// <summary>
        /// Stores the X-distance between the first bounce and the second bounce.
        /// </summary>
        private float secondBounceDistance;
        #endregion

        #region float ballTime
        /// <summary>
        /// Stores the ball time variable, in function of the start of the ball from the player.
        /// </summary>
        private float ballTime;
        #endregion

        #region float advancedDistance
        /// <summary>
        /// Stores the distance th ball has advanced so far.
        /// </summary>
        private float advancedDistance;
        #endregion


        //Properties
        #region BallBody Body [get]
        public BallBody Body
        {
            get { return this.body; }
        }
        #endregion

        #region Stage Stage [get]
        public Stage Stage
        {
            get { return this.stage; }
        }
        #endregion

        #region Vector3 Position [get]
        public Vector3 Position
        {
            get { return this.body.Position.ToXNAVector(); }
        }
        #endregion

        #region Vector3 Speed [get]
        public Vector3 Speed
        {
            get { return this.body.LinearVelocity.ToXNAVector(); }
        }
        #endregion

        #region Quaternion Rotation [get]
        public Quaternion Rotation
        {
            get { return this.body.Orientation.ToQuaternion(); }
        }
        #endregion

        #region Vector2 PredictedFirstBounce [get]
        /// <summary>
        /// Stores the position where, according to current calculations, the ball will make its first bounce.
        /// </summary>
        private Vector2 predictedFirstBounce;
        /// <summary>
        /// Gets a vector poiting to the predicted position of the ball at its first bounce on floor.
        /// </summary>
        public Vector2 PredictedFirstBounce
        {
            get { return this.predictedFirstBounce; }
        }
        #endregion

        #region Vector2 PredictedSecondBounce [get]
        /// <summary>
        /// Gets a vector poiting to the predicted position of the ball at its second bounce on floor.
        /// </summary>
        public Vector2 PredictedSecondBounce
        {
            get { return this.predictedSecondBounce; }
        }
        #endregion

        #region int Bounces [get]
        public int Bounces
        {
            get { return this.bounces; }
        }
        #endregion

        #region bool Enabled [get]
        public bool Enabled
        {
            get { return this.enabled; }
        }
        #endregion

        //Methods
        #region Constructor
        public Ball(Stage stage)
        {
            this.stage = stage;

            this.body = BallBody.CreateBallBody(this.stage, this);
            this.body.Position = new JVector(2.0f, 4.0f, 2.0f);
            this.body.LinearVelocity = JVector.Zero;
            this.body.AngularVelocity = JVector.Zero;

            this.body.OnCollide += new Action(body_OnCollide);
            this.body.OnBounce += new Action(body_OnBounce);
            this.body.OnOutOfBounds += new Action(body_OnOutOfBounds);
        }
        #endregion

        #region void body_OnBounce();
        private void body_OnBounce()
        {
            // A floor bounce is counted. body_OnCollide reports out of bounds without counting a
            // bounce.
            if (OnBallBounce != null) OnBallBounce();

            CourtSide? side;
            CourtArea area = GameGlobals.GetCourtArea(Position._XZ(), out side);

            this.stage.PointLogic.BallBounce(area, side);
            this.bounces++;
        }
        #endregion

        #region void body_OnOutOfBounds();
        private void body_OnOutOfBounds()
        {
            if (OnBallBounce != null) OnBallBounce();
            this.stage.PointLogic.BallBounce(CourtArea.OutOfBounds, null);
            this.bounces++;
        }
        #endregion

        #region void body_OnCollide();
        private void body_OnCollide()
        {
            if (OnBallBounce != null) OnBallBounce();

            this.stage.PointLogic.BallBounce(CourtArea.OutOfBounds, null);
        }
        #endregion

        #region void StartServe(Vector2 position)
        public void StartServe(Vector2 position)
        {
            this.body.Position = new JVector(position.X, GameGlobals.ServiceBallHeight, position.Y);
            // A fixed upward toss from a height of 1.5, with no horizontal speed.
            this.body.LinearVelocity = new JVector(0.0f, GameGlobals.LiftServiceBallSpeed, 0.0f);
            this.body.AngularVelocity = JVector.Zero;
            this.Enable();
        }
        #endregion

        #region void Enable()
        public void Enable()
        {
            // Guards against adding the body to the world twice. Disable likewise removes it only
            // once.
            if (!this.enabled)
            {
                this.stage.World.AddBody(this.body);
                this.enabled = true;
            }
        }
        #endregion

        #region void Disable()
        public void Disable()
        {
            if (this.enabled)
            {
                this.stage.World.RemoveBody(this.body);
                this.enabled = false;
            }
        }
        #endregion

        #region void HitNet(Vector3 bouncePosition, int speedSign, bool soft)
        public void HitNet(Vector3 bouncePosition, int speedSign, bool soft)
        {
            if (OnHitNet != null) OnHitNet(soft);

            if (soft)
            {
                // A soft net touch sends the ball back over the net one time in four, to a random
                // spot with speed 3 and no spin.
                int direction = GameMath.Random.RollDice(GameGlobals.NetHitBounceBackChance) ? -speedSign : speedSign;
                Hit(bouncePosition._XZ(), bouncePosition.Y, new Vector2(GameMath.Random.NextFloat(-GameGlobals.NetBounceXDeviation, GameGlobals.NetBounceXDeviation), direction * GameMath.Random.NextFloat(GameGlobals.MinNetBounceDistance, GameGlobals.MaxNetBounceDistance)), GameGlobals.NetBounceSpeed, 0);
            }
            this.stage.BallHitNet(soft);
            // Reset after Hit, which also zeroes the count.
            this.bounces = 0;
        }
        #endregion

        #region void Hit(Vector2 startPosition, float startHeight, Vector2 targetPosition, float ballSpeed, float spin)
        public void Hit(Vector2 startPosition, float startHeight, Vector2 targetPosition, float ballSpeed, float spin)
        {
            // Set values for future calculations
            this.body.Position = new JVector(startPosition.X, startHeight, startPosition.Y);
            this.bounces = 0;

            //Calculate the vector of direction.
            Vector2 incomeVector = targetPosition - startPosition;
            Vector2 directionVector = Vector2.Normalize(incomeVector);

            // Calculate the first bounce time.
            if (spin != 0)
            {
                float x1, x2;

                // Horizontal movement: (spin * SpinSpeedEffect) / 2 * t^2 + ballSpeed * t = distance
                if (!GameMath.SolveQuadratic((spin * GameGlobals.SpinSpeedEffect) / 2, ballSpeed, -incomeVector.Length(), out x1, out x2))
                    return;

                // Takes the smaller absolute root as the landing time. A negative root is folded
                // in by its absolute value, so a strong spin can pick a root that does not fit the
                // forward motion.
                firstBounceTime = Math.Min(Math.Abs(x1), Math.Abs(x2));
            }
            else
            {
                // Without spin the horizontal speed is constant. For example, 12 units at speed 8
                // gives 1.5 seconds. A zero ballSpeed divides by zero here.
                firstBounceTime = incomeVector.Length() / ballSpeed;
            }

            // The Y-speed is chosen so that the ball reaches the ground at the first bounce time.
            float startYSpeed = -((spin * GameGlobals.SpinGravityEffect / 6) * firstBounceTime * firstBounceTime * firstBounceTime + -4.91f * firstBounceTime * firstBounceTime + startHeight) / firstBounceTime;
            // Horizontal speed is set without spin. The spin's deceleration is applied through
            // body.Hit, which the prediction models as -0.1 * spin per second squared.
            this.body.LinearVelocity = new JVector(directionVector.X * ballSpeed, startYSpeed, directionVector.Y * ballSpeed);
            this.body.AngularVelocity = new JVector(0, 0, 0);
            this.body.Hit(spin);

            // We can calculate the first bounce distance using speed and first bounce time
            firstBounceDistance = firstBounceTime * ballSpeed + spin * GameGlobals.SpinSpeedEffect * firstBounceTime * firstBounceTime * 0.5f;
            predictedFirstBounce = startPosition + directionVector * firstBounceDistance;

            // Y-speed at the first bounce, reduced by the ground restitution
            firstBounceYSpeed = Math.Abs(startYSpeed + GameGlobals.Gravity * firstBounceTime + spin * GameGlobals.SpinGravityEffect * firstBounceTime * firstBounceTime * firstBounceTime * 0.25f) * GameGlobals.GroundRestitution(this.stage.Court.Surface);

            // We'll also calculate horizontal speed after the first bounce.
            // The spin will have a major effect.
            float supplementarySpin = firstBounceTime * spin * GameGlobals.SpinSpeedEffect;
            float bounceXSpeed = ballSpeed + supplementarySpin;

            // Also we'll calculate the time it will take for the ball to bounce again
            float a, b;
            // The roots of -4.91 t^2 + firstBounceYSpeed t = 0 are 0 and the time to land again.
            // The larger root is the flight time, for example 4.91 / 4.91 = 1 second.
            if (GameMath.SolveQuadratic(-4.91f, firstBounceYSpeed, 0, out a, out b))
            {
                secondBounceTime = Math.Max(a, b);

                // If the solve fails, secondBounceTime, secondBounceDistance and
                // predictedSecondBounce keep their values from the previous hit.
                secondBounceDistance = bounceXSpeed * GameGlobals.GroundFriction(this.stage.Court.Surface) * secondBounceTime;

                predictedSecondBounce = predictedFirstBounce + directionVector * secondBounceDistance;
            }


            // ballTime and advancedDistance are measured from this hit. Update advances them, and
            // the prediction methods subtract them.
            ballTime = 0; // starts counting ball time
            advancedDistance = 0;
            this.startYSpeed = startYSpeed;
            this.startYHeight = startHeight;
            this.startSpin = spin;

            if (OnBallHit != null) OnBallHit();
        }
        #endregion

        #region Vector2 ClosestHitPoint(Vector2 playerPosition)
        public Vector2 ClosestHitPoint(Vector2 playerPosition)
        {
            // The ball's path between the two bounces is scaled so that its Y component is 1.25 in
            // magnitude. When that path is almost parallel to X, the X component is set to 1
            // instead. The player is then projected onto a line that ends at that offset before
            // the second bounce.
            Vector2 lineVector = predictedSecondBounce - predictedFirstBounce;

            if (Math.Abs(lineVector.Y) > 0.001f)
            {
                float xPerY = lineVector.X / lineVector.Y;
                lineVector.Y = Math.Sign(lineVector.Y) * 0.5f * 2.5f;
                lineVector.X = xPerY * lineVector.Y;
            }
            else
            {
                lineVector.X = Math.Sign(lineVector.X) * 1;
            }

            Vector2 hitPoint = GameMath.ClosestPointOnLine(Position._XZ(), predictedSecondBounce - lineVector, playerPosition);
            float distance = Vector2.Distance(Position._XZ(), hitPoint);

            // A missing height, past the second bounce, becomes float.MaxValue, so it never counts
            // as reachable.
            float? height = GetPredictedHeight(distance) ?? float.MaxValue;
            // 2.25 is the highest ball height treated as hittable.
            if (height <= GameGlobals.PlayerMaxHitHeight && height != null)
            {
                return hitPoint;
            }

            // The distance still left to the second bounce, counted from the candidate point. It
            // is stepped forward in quarters, three times at most, to find a lower point that can
            // be reached.
            float remainingDistance = (firstBounceDistance + secondBounceDistance - advancedDistance - distance);

            for (int i = 0; i < 3; i++)
            {
                distance += remainingDistance * 0.25f;
                height = GetPredictedHeight(distance) ?? float.MaxValue;
                if (height <= GameGlobals.PlayerMaxHitHeight && height != null)
                {
                    hitPoint = Position._XZ() + Vector2.Normalize(predictedSecondBounce - predictedFirstBounce) * distance;
                    break;
                }
            }

            return hitPoint;
        }
        #endregion

        #region float? GetPredictedTimeToDistance(float advanceDistance)
        /// <summary>
        /// Gets the predicted time when the ball arrives to a certain distance.
        /// This is used to facilitate players to come near to unexpected speed variations of the ball.
        /// </summary>
        /// <param name="advanceDistance">The distance to get.</param>
        /// <returns>The time, or null if it is not known.</returns>
        public float? GetPredictedTimeToDistance(float advanceDistance)
        {
            advanceDistance += advancedDistance;

            if (advanceDistance < this.firstBounceDistance)
            {
                // Time is assumed linear in distance within each arc. ballTime is subtracted so
                // the result is counted from now.
                return ((advanceDistance / firstBounceDistance) * firstBounceTime) - ballTime;
            }
            else if (advanceDistance < this.firstBounceDistance + this.secondBounceDistance)
            {
                return firstBounceTime + (((advanceDistance - firstBounceDistance) / secondBounceDistance) * secondBounceTime) - ballTime;
            }

            return null;
        }
        #endregion

        #region float? GetPredictedHeight(float advanceDistance)
        /// <summary>
        /// Gets the height at which the ball will be at a certain distance.
        /// </summary>
        /// <param name="advanceDistance">The distance from ball start position.</param>
        /// <returns>The height, in meters.</returns>
        public float? GetPredictedHeight(float advanceDistance)
        {
            // advanceDistance is relative to the ball's current position. This shifts it to a
            // distance measured from the hit.
            advanceDistance += this.advancedDistance;

            if (advanceDistance < this.firstBounceDistance)
            {
                // Time since the hit, as the height curve starts at the hit.
                float time = (advanceDistance / firstBounceDistance) * firstBounceTime;
                // The first-arc height uses the same cubic spin term as the Y-speed at landing.
                // The null result past the second bounce is what ClosestHitPoint relies on.
                return this.startYHeight + this.startYSpeed * time + GameGlobals.Gravity * time * time * 0.5f + this.startSpin * GameGlobals.SpinGravityEffect * time * time * time * 0.25f;
            }
            else if (advanceDistance < this.firstBounceDistance + this.secondBounceDistance)
            {
                float time = ((advanceDistance - this.firstBounceDistance) / this.secondBounceDistance) * this.secondBounceTime;
                return this.firstBounceYSpeed * time + GameGlobals.Gravity * time * time * 0.5f;
            }

            return null;
        }
        #endregion

        #region void Update()
        public void Update()
        {
            if (this.enabled)
            {
                this.ballTime += this.stage.Timer.LastIntervalSeconds;
                // Only horizontal travel is added, to match the X-distances the prediction uses.
                this.advancedDistance += this.Speed._XZ().Length() * this.stage.Timer.LastIntervalSeconds;
            }
        }
        #endregion
    }
}
