/*
 * Models one tennis player as a state machine over PlayerState, backed by a physics body added to
 * the stage's world. On each Update it copies the body's ground position and then, depending on
 * the state, keeps the player inside its allowed area, steers the body, advances the aim, and
 * changes state on timers or on the ball's position. Subclasses decide what to do through the
 * protected PrepareServe, SetServePower and PrepareHit methods, and they may extend HitBall and
 * HitServeBall. The base class then calls Ball.Hit, notifies PointLogic and raises OnHit. A serve
 * goes StartServe, Serve, ChargingServe, HittingServe, Hitting; a rally stroke goes Normal,
 * ChargingHit, Hitting, Normal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Quasar.Global;
using Quasar.GameUtils.Jitter;
using Jitter.Dynamics;
using Jitter.LinearMath;
using Quasar.Input;
using Microsoft.Xna.Framework.Input;
using Quasar.GameUtils;

namespace AvatarTennis.Logic.Stage
{
    internal class Player
    {
        public enum PlayerState { 
            Normal,
            ChargingServe, //Prepared to take the service
            Serve,

            ChargingHit, //Prepared to take a strike
            Hitting,
            HittingServe
        }

        /// <summary>
        /// This field is protected so that subclasses can read it and call the preparing methods in
        /// their own Update before calling base.Update.
        /// </summary>
        protected PlayerState state;


        protected Stage stage;

        /// <summary>
        /// This is the ground-plane position: X comes from the body's X and Y from the body's Z. It
        /// is refreshed at the start of every Update.
        /// </summary>
        Vector2 position;

        PlayerBody body;

        PlayerSelection selection;


        float prepareServeTime;
        float serveStartTime;
        

        /// <summary>
        /// The value stays null until a serve power is locked. While it is null, ServeHitPower is
        /// derived live from the elapsed charge time.
        /// </summary>
        float? serveHitPower;
        bool ballLifted;


        float prepareHitTime;
        float hitTime;
        /// <summary>
        /// This is the ground point from Ball.ClosestHitPoint that the player walks toward while
        /// charging a stroke.
        /// </summary>
        Vector2 preparedHitPosition;
        protected ShotType preparedShotType;
        protected bool preparedBackHand;

        Vector2 desiredSpeed;

        protected CourtSide courtSide;
        protected DoublesPlayer doublesPosition;

        CourtSide serveSide;
        LateralSide serveLateral;

        
        //For serve and shot, it is aimed towards Y positive.
        //For serve,       X in [-1,1], from left to right
        //For topspin/slice can be [-1,1],[-1(closest to net),1(farthest)]
        //For lob [-1,1],[-1(closest to net),0(farthest)]
        protected Vector2 aimedTarget;
        /// <summary>
        /// This is the rate at which aimedTarget changes per second, set by subclasses from their
        /// input. Both prepare methods reset it to zero.
        /// </summary>
        protected Vector2 aimDirection;

        /// <summary>
        /// The arguments are the shot type, whether it is a backhand, and the ball's predicted time
        /// to the hit point, or 1 when no prediction exists.
        /// </summary>
        public event Action<ShotType,bool,float> OnPrepare;
        public event Action<ShotType, bool> OnHit;

        public PlayerState State
        {
            get { return state; }
        }

        public Stage Stage
        {
            get { return stage; }
        }

        public PlayerModifiedSkills Skills
        {
            get { return selection.Instance.Skills; }
        }

        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }

        public Vector2 Speed
        {
            get { return body.CenitalSpeed; }
        }

        public PlayerBody Body
        {
            get { return body; }
        }

        public PlayerSelection Selection
        {
            get { return selection; }
        }

        public bool BallLifted
        {
            get { return ballLifted; }
        }

        public bool IsServePowerSet
        {
            get { return serveHitPower.HasValue; }
        }

        public Vector2 PreparedHitPosition
        {
            get { return preparedHitPosition; }
        }

        public ShotType PreparedShotType
        {
            get { return preparedShotType; }
        }

        public bool PreparedBackHand
        {
            get { return preparedBackHand; }
        }

        public float ServeHitPower
        {
            // Returns the locked power if there is one; otherwise GameGlobals.ServeHitPower is
            // applied to the time since PrepareServe.
            get { return serveHitPower ?? GameGlobals.ServeHitPower(stage.Timer.TimeSince(prepareServeTime)); }
        }

        public float HitPower
        {
            // Always derived from the time since the last PrepareHit, so the value only has
            // meaning during and right after a charge.
            get { return GameGlobals.HitPower(stage.Timer.TimeSince(prepareHitTime)); }
        }

        public Player(Stage stage, PlayerSelection selection)
        {
            this.stage = stage;
            this.selection = selection;
            // The body is added to the stage's physics world, and all later movement goes through
            // body.SetSpeed or by writing body.Position directly.
            this.body = PlayerBody.CreatePlayerBody(stage, selection.Instance, this);

            stage.World.AddBody(body);
        }

        protected void SetDesiredSpeed(Vector2 desiredSpeed)
        {
            this.desiredSpeed = desiredSpeed;
        }

        public virtual void Update()
        {
            // The body uses Y for height, so its X and Z map to this position's X and Y.
            position = new Vector2(body.Position.X, body.Position.Z);
            switch (state)
            {
                case PlayerState.Normal:
                    LimitBounds();
                    body.SetSpeed(desiredSpeed);
                    break;
                case PlayerState.Serve:
                    LimitServeBounds();
                    // A server moves sideways at half the desired speed and never moves forward or
                    // back.
                    body.SetSpeed(new Vector2(desiredSpeed.X * 0.5f, 0));
                    break;
                case PlayerState.ChargingHit:
                    LimitBounds();
                    
                    Vector2 speedDirection = Vector2.Zero;

                    Vector2 toNextPosition = preparedHitPosition - Position;
                    // The player is steered only when off the hit point by more than 0.625 on X or
                    // 0.125 on Y. Inside that box the target speed is zero, so the player eases to
                    // a stop.
                    if (Math.Abs(toNextPosition.X) > 0.625f ||
                        Math.Abs(toNextPosition.Y) > 0.125f)
                    {
                        // The approach speed's length comes from GameMath.InterpolateClamp between
                        // 0.5 and 0.25, with HitPower times 1.5 as the blend.
                        speedDirection = ((preparedHitPosition - Position)).VectorSetLength(GameMath.InterpolateClamp(0.5f,0.25f,HitPower*1.5f));
                    }

                    // Each frame the speed moves 15% of the way toward the target. For example,
                    // going from 0 toward 0.5 gives 0.075 after the first frame.
                    desiredSpeed = Vector2.Lerp(desiredSpeed, speedDirection, 0.15f);

                    body.SetSpeed(desiredSpeed);

                    // The ball is struck once it is within almost-reach sideways, no higher than
                    // the maximum hit height, and within Z reach. HitBall may later reduce the
                    // shot to Almost.
                    if (Math.Abs(stage.Ball.Position.X - Position.X) <= GameGlobals.PlayerHitAlmostReach &&
                        stage.Ball.Position.Y <= GameGlobals.PlayerMaxHitHeight &&
                        Math.Abs(stage.Ball.Position.Z - Position.Y) <= GameGlobals.PlayerZReach)
                    {
                        HitBall();
                    }
                    else if (Math.Sign(stage.Ball.Position.Z) == Math.Sign(Position.Y) && (Math.Abs(stage.Ball.Position.Z) - Math.Abs(Position.Y) >= GameGlobals.PlayerZReach)){
                        //oppose caught
                        state = PlayerState.Hitting;
                        // If the ball is on this player's side and at least Z reach farther from
                        // the net than the player, the charge is dropped into Hitting without a
                        // stroke. This timestamp lets the Hitting branch return to Normal.
                        hitTime = stage.Timer.TotalTimeSeconds;
                    }
                    else
                    {
                        // The aim moves at a rate set by the accuracy skill and the distance from
                        // the net, scaled by the frame time. Both axes are then clamped to [-1,
                        // 1].
                        aimedTarget += aimDirection * GameGlobals.HitAimSpeed(Skills.GetLevelValue(SkillCategories.Accuracy),Math.Abs(position.Y)) * stage.Timer.LastIntervalSeconds;
                        aimedTarget.Y = GameMath.Clamp(-1, 1, aimedTarget.Y);
                        aimedTarget.X = GameMath.Clamp(-1, 1, aimedTarget.X);
                    }
                    //Go to where the ball is coming, and charge hit
                    break;
                case PlayerState.ChargingServe:
                    body.SetSpeed(Vector2.Zero);

                    // Serve aim is clamped to [-1, 0] on Y and [-1.1, 1.1] on X.
                    aimedTarget += aimDirection * GameGlobals.ServiceAimSpeed * stage.Timer.LastIntervalSeconds;
                    aimedTarget.Y = GameMath.Clamp(-1, 0, aimedTarget.Y);
                    aimedTarget.X = GameMath.Clamp(-1.1f, 1.1f, aimedTarget.X);

                    //Max time allowed to charge serve
                    if (stage.Timer.TimeSince(prepareServeTime) >= GameGlobals.ServiceChargeTime)
                    {
                        // When the charge limit is reached with no power locked, the serve goes
                        // out at power 0. DoServe then moves to HittingServe, so this branch does
                        // not run again.
                        if(!serveHitPower.HasValue)
                            SetServePower(0);
            
                        DoServe();
                    }
                    // The ball is lifted once per serve, after ServiceBallLiftDelay. This check
                    // still runs in the frame that DoServe was called.
                    if (!ballLifted && stage.Timer.TimeSince(prepareServeTime) >= GameGlobals.ServiceBallLiftDelay)
                    {
                        LiftBall();
                    }

                    break;
                case PlayerState.HittingServe:
                    body.SetSpeed(Vector2.Zero);

                    // The ball is struck ServiceHitTime after DoServe; the body stays still until
                    // then.
                    if (stage.Timer.TimeSince(serveStartTime) >= GameGlobals.ServiceHitTime)
                    {
                        HitServeBall();
                    }
                    break;
                case PlayerState.Hitting:
                    LimitBounds();
                    // Hitting lasts for the HitTime of the prepared shot and then returns to
                    // Normal. Meanwhile the body's speed drops by 10% each frame, for example 5,
                    // then 4.5, then 4.05.
                    if (stage.Timer.TimeSince(hitTime) >= GameGlobals.HitTime(preparedShotType))
                    {
                        state = PlayerState.Normal;
                    }
                    body.SetSpeed(body.SpeedValue * 0.9f);
                    break;
            }
        }

        public CourtSide CourtSide { get { return courtSide; } }
        public DoublesPlayer DoublesPosition { get { return doublesPosition; } }

        public virtual void ResetPosition(CourtSide side, LateralSide lateral,DoublesPlayer doublesPosition)
        {
            // The first doubles player uses the singles service spot, and the partner uses the
            // doubles spot.
            Vector2 pos = (doublesPosition == DoublesPlayer.First) ? GameGlobals.ServicePlayerPosition : GameGlobals.ServicePlayerDoublesPosition;
            // Worked example with the spot at (a, b): Bottom Right gives (a, b) and Bottom Left
            // gives (-a, b). For Top, the mirror below turns Right into (-a, -b).
            position = new Vector2( ((lateral == LateralSide.Right) ? 1 : -1) * pos.X, ((side == CourtSide.Bottom) ? 1 : -1) * pos.Y);
            if (side == CourtSide.Top)
            {
                position.X = -position.X;
            }
            // The body's height is set to the fixed 0.925 on every reset.
            body.Position = new JVector(position.X, 0.925f, position.Y);
            courtSide = side;
            this.doublesPosition = doublesPosition;

            // Setting the state to Normal cancels any charge or serve that was in progress.
            state = PlayerState.Normal;
        }

        /// <summary>
        /// This method does not move the player. The side and lateral it stores are used later by
        /// LimitServeBounds, AimedTarget and HitServeBall.
        /// </summary>
        public virtual void StartServe(CourtSide side, LateralSide lateral)
        {
            state = PlayerState.Serve;
            serveSide = side;
            serveLateral = lateral;
        }

        /// <summary>
        /// Clears all per-serve data. Setting serveHitPower to null makes ServeHitPower run live
        /// again from the new prepareServeTime.
        /// </summary>
        protected void PrepareServe()
        {
            state = PlayerState.ChargingServe;
            prepareServeTime = stage.Timer.TotalTimeSeconds;
            aimedTarget = Vector2.Zero;
            aimDirection = Vector2.Zero;
            preparedShotType = ShotType.Serve;
            preparedBackHand = false;
            serveHitPower = null;
            ballLifted = false;
        }

        protected void LiftBall()
        {
            //Create iniital position
            Vector2 ballInitPosition = Position+new Vector2( GameGlobals.PlayerLiftBallXOffset * ((courtSide == CourtSide.Bottom)?-1:1),0);

            // The ball starts offset sideways by PlayerLiftBallXOffset: toward negative X for a
            // Bottom player and positive X for a Top player.
            stage.Ball.StartServe(ballInitPosition);
            ballLifted = true;
        }

        protected void SetServePower(float power)
        {
            // Only the first call takes effect; later calls are ignored until PrepareServe clears
            // the value.
            if (!serveHitPower.HasValue)
                serveHitPower = power;
        }

        /// <summary>
        /// Does nothing unless a stroke is charging; a serve charge cannot be cancelled here.
        /// </summary>
        public void StopCharging()
        {
            if (state != PlayerState.ChargingHit)
                return;
            state = PlayerState.Normal;
        }


        /// <summary>
        /// This is the normalized aim before it is mapped onto the court.
        /// </summary>
        public Vector2 AimedDeviation { get { return aimedTarget; } }

        public Vector2 AimedTarget
        {
            get
            {
                // While a serve is charging, the aim is mapped into the service box chosen by
                // serveLateral. Otherwise it is mapped as a normal stroke for the match type.
                if (state == PlayerState.ChargingServe)
                {
                    return GameGlobals.ServiceTargetPosition(aimedTarget, courtSide, serveLateral);
                }
                else
                {
                    return GameGlobals.StandardTargetPosition(aimedTarget, courtSide,stage.MatchType);
                }
            }
        }

        protected void DoServe()
        {
            state = PlayerState.HittingServe;
            serveStartTime = stage.Timer.TotalTimeSeconds;
        }

        protected virtual void HitServeBall()
        {
            // Falls back to 0 if no power is locked, though the ChargingServe timeout normally
            // locks 0 before this point.
            float serveForce = serveHitPower ?? 0;

            float spin;
            // HitSpeed returns the speed and also gives back the spin through its out parameter.
            float shotSpeed = GameGlobals.HitSpeed(serveForce, Skills, preparedShotType, aimedTarget, preparedBackHand, out spin);
            
            // A serve is hit from the player's own ground position, whereas a stroke is hit from
            // the ball's position.
            stage.Ball.Hit(Position, 
                GameGlobals.ServiceHitHeight,
                GameGlobals.ServiceTargetPosition(aimedTarget,serveSide,serveLateral)
                ,shotSpeed, 
                spin);

            state = PlayerState.Hitting;

            hitTime = stage.Timer.TotalTimeSeconds;

            //Prepare times and general parameters
            

            stage.PointLogic.PlayerServeHit(serveSide, this);


            // Always reported as a Serve, whatever the preparedShotType is.
            if (OnHit != null) OnHit(ShotType.Serve, preparedBackHand);
        }

        protected void PrepareHit(BaseShotType shotType)
        {
            // Nothing is prepared when PointLogic.AttackingSide equals this player's side.
            if (stage.PointLogic.AttackingSide == courtSide)
                return;

            Vector2 ballPos = Quasar.Global.GameMath._XZ(stage.Ball.Position);

            // A stroke can be prepared only while the ball has bounced fewer than two times.
            if (stage.Ball.Bounces < 2)
            {

                Vector2 hitTarget = stage.Ball.ClosestHitPoint(Position);

                Vector2 toHitTarget = hitTarget - Position;
                float toHitTargetDist = toHitTarget.Length();

                //Prepare for smash and stuff
                float ballToGroundDist = Vector2.Distance(ballPos, hitTarget);

                // The height is predicted at the ball's ground distance to the hit point. A null
                // height compares false below, so an unpredictable ball never becomes a smash.
                float? ballHeight = stage.Ball.GetPredictedHeight(ballToGroundDist);
                
                switch (shotType)
                {
                    case BaseShotType.Lob:
                        preparedShotType = ShotType.Lob;
                        break;
                    case BaseShotType.Slice:
                        // Slice and topspin become a smash when the predicted height reaches
                        // SmashHitHeight and the hit point is within SmashMaxNetDistance of Y = 0.
                        // A lob never becomes a smash.
                        if (ballHeight >= GameGlobals.SmashHitHeight && ballHeight!=null && Math.Abs(hitTarget.Y) <= GameGlobals.SmashMaxNetDistance)
                        {
                            preparedShotType = ShotType.Smash;
                        }
                        else
                        {
                            preparedShotType = ShotType.Slice;
                        }
                        break;
                    case BaseShotType.TopSpin:
                        if (ballHeight >= GameGlobals.SmashHitHeight && ballHeight!=null && Math.Abs(hitTarget.Y) <= GameGlobals.SmashMaxNetDistance)
                        {
                            preparedShotType = ShotType.Smash;
                        }
                        else
                        {
                            preparedShotType = ShotType.TopSpin;
                        }
                        break;
                }


                state = PlayerState.ChargingHit;
                preparedHitPosition = hitTarget;
                prepareHitTime = stage.Timer.TotalTimeSeconds;
                aimedTarget = Vector2.Zero;
                aimDirection = Vector2.Zero;
                // A Bottom player plays a backhand when the hit point is at negative X from them;
                // for a Top player the sign is mirrored.
                if (courtSide == CourtSide.Bottom)
                    preparedBackHand = toHitTarget.X < 0;
                else
                    preparedBackHand = toHitTarget.X > 0;

                float? ballTimeTaken = stage.Ball.GetPredictedTimeToDistance(ballToGroundDist);

                // Falls back to 1 when no time can be predicted.
                if(OnPrepare!=null) OnPrepare(preparedShotType,preparedBackHand, ballTimeTaken ?? 1);
            }
        }

        void LimitServeBounds()
        {
            // This player's service spot, mirrored the same way as ResetPosition. The
            // server may stray 2.0575 sideways from it.
            Vector2 serviceSpot = GameGlobals.ServicePlayerPosition;
            if (courtSide == CourtSide.Top)
            {
                serviceSpot.Y = serviceSpot.Y * -1;
                serviceSpot.X = serviceSpot.X * -1;
            }
            if (serveLateral == LateralSide.Left)
            {
                serviceSpot.X = serviceSpot.X * -1;
            }

            Vector2 pos = Quasar.Global.GameMath._XZ(Body.Position.ToXNAVector());
            Vector2 toArea = pos - serviceSpot;
            // Example: with the spot at X = 3, the body is clamped to [0.9425, 5.0575] only once
            // it reaches that limit. Outward speed is then zeroed, while speed back toward the
            // spot is kept.
            if (Math.Abs(toArea.X) >= 2.0575f)
            {
                float clampedX = GameMath.Clamp(serviceSpot.X - 2.0575f, serviceSpot.X + 2.0575f, pos.X);
                Body.Position = new JVector(clampedX, Body.Position.Y, Body.Position.Z);
                if (Math.Sign(desiredSpeed.X)==Math.Sign(toArea.X))
                    desiredSpeed.X = 0;
            }
        }

        void LimitBounds()
        {
            // The movable area is mirrored in Y for a Top player and is not mirrored in X.
            Vector2 movableAreaCenter = GameGlobals.MovableAreaCenter;
            if (courtSide == CourtSide.Top)
                movableAreaCenter.Y = movableAreaCenter.Y * -1;

            Vector2 pos = Quasar.Global.GameMath._XZ(Body.Position.ToXNAVector());

            Vector2 movableAreaSize = GameGlobals.MovableAreaSize;

            Vector2 toArea = (pos - movableAreaCenter).VectorAbs();

            // Clamping starts at 49% of the size from the centre but clamps to 50%. For example,
            // with a width of 10, it triggers at |dx| ≥ 4.9 and clamps X to ±5.
            if (toArea.X >= movableAreaSize.X * 0.49f ||
                toArea.Y >= movableAreaSize.Y * 0.49f)
            {
                Vector2 fromCenter = pos - movableAreaCenter;

                pos = Vector2.Clamp(pos, movableAreaCenter - GameGlobals.MovableAreaSize * 0.5f, movableAreaCenter + GameGlobals.MovableAreaSize * 0.5f);

                // Only a speed component that points further outward is zeroed. In Normal and
                // ChargingHit this runs before SetSpeed, so the change takes effect in the same
                // frame.
                if (Math.Abs(fromCenter.X) >= movableAreaSize.X * 0.49f && Math.Sign(fromCenter.X) == Math.Sign(desiredSpeed.X))
                    desiredSpeed.X = 0;
                if (Math.Abs(fromCenter.Y) >= movableAreaSize.Y * 0.49f && Math.Sign(fromCenter.Y) == Math.Sign(desiredSpeed.Y))
                    desiredSpeed.Y = 0;

                Body.Position = new JVector(pos.X, body.Position.Y, pos.Y);
            }
        }

        protected virtual void HitBall()
        {
            // A ball that triggered the hit within almost-reach but lies beyond PlayerHitReach
            // turns the shot into Almost.
            if (Math.Abs(stage.Ball.Position.X - Position.X) > GameGlobals.PlayerHitReach) preparedShotType = ShotType.Almost;

            float hitPower = HitPower;
            float spin;
            float hitSpeed = GameGlobals.HitSpeed(hitPower, Skills, preparedShotType, aimedTarget, preparedBackHand, out spin);

            
            //Obtain deviation
            float maxDeviation = GameGlobals.GetMaxDeviation(Skills.GetLevelValue(SkillCategories.Accuracy), hitPower);

            // An Almost shot widens the random deviation by 1.5 and skips the clamp below, so its
            // aim can leave the [-1, 1] square.
            if (preparedShotType == ShotType.Almost) maxDeviation *= 1.5f;

            aimedTarget += Quasar.Global.GameMath.RandomPointInCircle() * maxDeviation;

            if (preparedShotType != ShotType.Almost)
            {
                aimedTarget = Vector2.Clamp(aimedTarget, -Vector2.One, Vector2.One);
            }
            

            // The stroke target is mapped for the match type from this player's side.
            Vector2 target = GameGlobals.StandardTargetPosition(aimedTarget,courtSide,stage.MatchType);

            //Start to throw the ball
            stage.Ball.Hit(
                Quasar.Global.GameMath._XZ(stage.Ball.Position),
                GameGlobals.StandardHitHeight,
                target,
                hitSpeed,
                spin);

            state = PlayerState.Hitting;
            hitTime = stage.Timer.TotalTimeSeconds;

            //Prepare times and general parameters

            stage.PointLogic.PlayerHitBall(courtSide,this);

            
            // The stage is notified after PointLogic.
            stage.PlayerHitBall(this);

            if(OnHit!=null)
                OnHit(preparedShotType, preparedBackHand);


        }



        /// <summary>
        /// Behaves the same as StopCharging: only a charging stroke is cancelled.
        /// </summary>
        public void ClearCharge()
        {
            if (state == PlayerState.ChargingHit)
                state = PlayerState.Normal;
        }

        /// <summary>
        /// Only the current speed is zeroed and the state is left as it is, so the next Update can
        /// set a speed again.
        /// </summary>
        public void Stop()
        {
            body.SetSpeed(Vector2.Zero);
        }



        /// <summary>
        /// Creates the subclass that matches the selection type; any other type returns null.
        /// </summary>
        public static Player LoadPlayer(Stage stage, PlayerSelection selection)
        {
            Player p = null;
            switch (selection.Type)
            {
                case PlayerSelection.PlayerType.Player:
                    p = new LocalPlayer(stage, (LocalPlayerSelection)selection);
                    break;
                case PlayerSelection.PlayerType.AI:
                    p = new AIPlayer(stage, (AIPlayerSelection)selection);
                    break;
            }


            return p;
        }
    }
}
