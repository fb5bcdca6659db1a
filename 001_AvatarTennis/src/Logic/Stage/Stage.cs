/*
 * Runs one tennis match by combining a Jitter physics world with the players, court, ball, point
 * rules and match rules. The match needs two nested state machines. StageState covers playing,
 * paused and finishing, and MatchStates covers the phases inside play: intro, rally, foul pause
 * and score pause. Events from PointLogic set matchState and stamp scoreTime, and UpdateElements
 * waits for a delay from that stamp before it calls StartPoint. When MatchLogic reports the match
 * ended, Update waits MatchEndTime and then calls FinishStage, which raises OnGameFinished.
 * StartGame must be called before Update does any work, because only StartGame sets the Playing
 * state and resets the timer.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Quasar.GameUtils.Logic.Mode;
using Quasar.Global;
using Jitter;
using Jitter.Collision;
using Jitter.Dynamics;

using JVector = Jitter.LinearMath.JVector;

namespace AvatarTennis.Logic.Stage
{
    internal class Stage : IStage, IDisposable
    {
        /// <summary>
        /// Sub-states that only advance while StageState is Playing, because UpdateElements is
        /// called only in that state.
        /// </summary>
        public enum MatchStates
        {
            Intro,
            Playing,
            Foul,
            Scored,
        }
                
        private StageState state;

        public StageState StageState
        {
            get { return this.state; }
        }

        public bool IsInPlayableState
        {
            get { return this.state == StageState.Playing; }
        }

        /// <summary>
        /// StartGame overwrites this with Intro, so the Playing value here only holds before the
        /// game starts.
        /// </summary>
        private MatchStates matchState = MatchStates.Playing;

        public MatchStates MatchState
        {
            get { return this.matchState; }
        }

        public event Action<Stage> OnGameFinished;

        private Timer stageTimer = new Timer();
        private List<Player> players = new List<Player>();
        public List<Player> Players
        {
            get { return this.players; }
        }

        private Ball ball;

        public Ball Ball
        {
            get { return this.ball; }
        }

        private Court court;

        public Court Court
        {
            get { return this.court; }
        }

        private World world;

        public World World
        {
            get { return this.world; }
        }

        private CollisionSystem collisionSystem;

        public CollisionSystem CollisionSystem
        {
            get { return this.collisionSystem; }
        }

        public Timer Timer
        {
            get { return this.stageTimer; }
        }

        private PointLogic pointLogic;

        public PointLogic PointLogic
        {
            get { return this.pointLogic; }
        }

        private MatchLogic matchLogic;

        public MatchLogic MatchLogic
        {
            get { return this.matchLogic; }
        }

        /// <summary>
        /// Timer time of the last point, fault or let; the Scored and Foul delays in UpdateElements
        /// are measured from it.
        /// </summary>
        private long scoreTime = 0;
        
        public long ScoreTime
        {
            get { return this.scoreTime; }
        }

        /// <summary>
        /// Timer time when MatchLogic reported the end; Update compares against it while Finishing.
        /// </summary>
        private long matchEndTime = 0;

        public long MatchEndTime
        {
            get { return this.matchEndTime; }
        }

        public MatchType MatchType
        {
            get { return this.matchLogic.MatchType; }
        }

        /// <summary>
        /// Physics is created first because players, court and ball all receive this stage and can
        /// reach World and CollisionSystem through it during construction.
        /// </summary>
        public Stage(StageParameters parameters)
        {
            this.InitPhysics();

            foreach (PlayerSelection selection in parameters.Selections)
            {
                Player player = Player.LoadPlayer(this, selection);
                this.players.Add(player);
            }

            this.court = new Court(this, parameters.Stadium);

            this.ball = new Ball(this);

            this.pointLogic = new PointLogic(parameters.MatchType);
            // Points, faults and lets from the point rules drive matchState; points are also
            // forwarded to MatchLogic in pointLogic_OnPoint.
            this.pointLogic.OnPoint += new Action<ServiceSide>(pointLogic_OnPoint);
            this.pointLogic.OnFoul += new Action<bool>(pointLogic_OnFoul);
            this.pointLogic.OnLet += new Action(pointLogic_OnLet);

            this.matchLogic = new MatchLogic(parameters.MatchType, parameters.Sets, parameters.GamesPerSet);
            this.matchLogic.OnMatchEnded += new Action<Team>(matchLogic_OnMatchEnded);
        }

        /// <summary>
        /// Does not finish at once: Finishing keeps the stage out of UpdateElements while Update
        /// counts down MatchEndTime before FinishStage runs.
        /// </summary>
        void matchLogic_OnMatchEnded(Team winner)
        {
            this.state = StageState.Finishing;
            this.matchEndTime = this.Timer.TotalTime;
        }

        /// <summary>
        /// Cancels every charging swing before the point rules see the net contact.
        /// </summary>
        public void BallHitNet(bool soft)
        {
            foreach (Player player in this.players)
            {
                if (player.State == Player.PlayerState.ChargingHit)
                {
                    player.StopCharging();
                }
            }

            this.pointLogic.BallHitNet();
        }

        /// <summary>
        /// In doubles, clears the charge of the hitter's teammates; singles has no teammate, so it
        /// returns early.
        /// </summary>
        public void PlayerHitBall(Player player)
        {
            if (this.MatchType == MatchType.Singles)
            {
                return;
            }

            foreach (Player p in this.players)
            {
                if (p != player && p.Selection.Team == player.Selection.Team)
                {
                    p.ClearCharge();
                }
            }
        }

        /// <summary>
        /// Faults and lets share the Foul phase, so both lead to the same 2500 wait before the next
        /// StartPoint.
        /// </summary>
        private void pointLogic_OnFoul(bool doubleFault)
        {
            this.matchState = MatchStates.Foul;
            this.scoreTime = this.Timer.TotalTime;
        }

        private void pointLogic_OnLet()
        {
            this.matchState = MatchStates.Foul;
            this.scoreTime = this.Timer.TotalTime;
        }

        /// <summary>
        /// MatchLogic is updated first so that ServingTeam, ServeLateral and the sides are already
        /// current when StartPoint later reads them.
        /// </summary>
        private void pointLogic_OnPoint(ServiceSide serviceSide)
        {
            this.matchLogic.OnPoint(serviceSide);
            this.matchState = MatchStates.Scored;
            
            foreach (Player item in this.players)
            {
                item.Stop();
            }

            this.scoreTime = this.Timer.TotalTime;
        }

        #region Physics Stuff
        /// <summary>
        /// Sets up a sweep-and-prune broadphase with gravity along the Y axis. Contact settings
        /// take the larger material coefficient of the two bodies in a contact.
        /// </summary>
        private void InitPhysics()
        {
            this.collisionSystem = new CollisionSystemSAP();

            this.world = new World(this.collisionSystem);
            this.world.Gravity = new JVector(0, GameGlobals.Gravity, 0);
            this.world.ContactSettings.AllowedPenetration = 0.02f;
            this.world.ContactSettings.BiasFactor = 0.25f;
            this.world.SetIterations(3, 3);
            this.world.ContactSettings.MaterialCoefficientMixing = Jitter.Dynamics.ContactSettings.MaterialCoefficientMixingType.TakeMaximum;

            this.collisionSystem.PassedBroadphase += new PassedBroadphaseHandler(CollisionSystem_PassedBroadphase);
        }

        /// <summary>
        /// Returning false drops a pair before narrowphase. Ball–player pairs are dropped in either
        /// order, so player bodies never physically push the ball. Pairs that are not both rigid
        /// bodies, or any other pairing, go through.
        /// </summary>
        private bool CollisionSystem_PassedBroadphase(IBroadphaseEntity entity1, IBroadphaseEntity entity2)
        {
            RigidBody body1 = entity1 as RigidBody;
            RigidBody body2 = entity2 as RigidBody;

            if (body1 == null || body2 == null)
            {
                return true;
            }
                        

            if (body1.Tag is Ball && body2.Tag is Player)
            {
                return false;
            }

            if (body2.Tag is Ball && body1.Tag is Player)
            {
                return false;
            }

            return true;
        }
        #endregion

        /// <summary>
        /// The timer is reset so that the Intro check in UpdateElements, which reads TotalTime
        /// directly, counts MatchIntroTime from this call.
        /// </summary>
        public void StartGame()
        {
            this.stageTimer.Reset();
            this.stageTimer.Resume();
            this.state = StageState.Playing;

            this.matchState = MatchStates.Intro;

            this.SetInitialPositions();
        }

        /// <summary>
        /// Pause only from Playing and Resume only from Paused, so a finishing or finished stage
        /// cannot be paused or brought back to Playing.
        /// </summary>
        public void Pause()
        {
            if (this.state != StageState.Playing)
            {
                return;
            }

            this.stageTimer.Pause();
            this.state = StageState.Paused;
        }

        public void Resume()
        {
            if (this.state != StageState.Paused)
            {
                return;
            }

            this.stageTimer.Resume();
            this.state = StageState.Playing;
        }

        public bool IsPaused
        {
            get { return this.state == StageState.Paused; }
        }

        public bool IsFinished
        {
            get { return this.state == StageState.Finished; }
        }

        /// <summary>
        /// Returns the first player whose team and doubles slot both match, or null if none do.
        /// </summary>
        public Player GetPlayer(Team team, DoublesPlayer doublesPlayer)
        {
            foreach (Player player in this.players)
            {
                if (player.Selection.Team == team && player.Selection.DoublesPlayer == doublesPlayer)
                {
                    return player;
                }
            }

            return null;
        }

        /// <summary>
        /// Advances the timer by a fixed 0.035 per call, whatever the real frame time was.
        /// </summary>
        public void Update()
        {
            this.stageTimer.Clock(0.035f);

            switch (this.StageState)
            {
                case StageState.Playing:
                    this.UpdateElements();
                    break;
                case StageState.Finishing:
                    // Once MatchEndTime has passed since the match ended, FinishStage moves to
                    // Finished, so this branch fires once.
                    if (this.Timer.TimeSince(this.matchEndTime) >= GameGlobals.MatchEndTime)
                    {
                        this.FinishStage();
                    }

                    break;
                case StageState.Finished:
                    break;
                case StageState.Paused:
                    break;
            }
        }

        /// <summary>
        /// Begins a new point: the service is set up from the serving team's current side and
        /// lateral, then players are repositioned. Only after that does the rally phase resume.
        /// </summary>
        private void StartPoint()
        {
            CourtSide side = this.matchLogic.GetSide(this.matchLogic.ServingTeam);
            LateralSide lateral = this.matchLogic.ServeLateral;

            this.pointLogic.StartService(side, lateral);

            this.SetInitialPositions();

            this.ball.Disable();

            this.matchState = MatchStates.Playing;
        }

        /// <summary>
        /// Places every player for the current serve. In singles, the server stands at (side,
        /// lateral) and the opponent at the opposite side with the same lateral. In doubles, the
        /// server takes slot First at (side, lateral) and the partner takes the other lateral as
        /// Second. On the receiving team, the player facing the serve goes to the same lateral as
        /// First, and the other goes to the opposite lateral as Second.
        /// </summary>
        private void SetInitialPositions()
        {
            CourtSide side = this.matchLogic.GetSide(this.matchLogic.ServingTeam);
            LateralSide lateral = this.matchLogic.ServeLateral;

            foreach (Player player in this.players)
            {
                if (this.MatchType == MatchType.Singles)
                {
                    if (player.Selection.Team == this.matchLogic.ServingTeam)
                    {
                        player.ResetPosition(side, lateral, DoublesPlayer.First);
                        player.StartServe(side, lateral);
                    }
                    else
                    {
                        player.ResetPosition(Enums.OppositeSide(side), lateral, DoublesPlayer.First);
                    }
                }
                else
                {
                    if (player.Selection.Team == this.matchLogic.ServingTeam)
                    {
                        if (this.matchLogic.ServingPlayer == player.Selection.DoublesPlayer)
                        {
                            player.ResetPosition(side, lateral, DoublesPlayer.First);
                            player.StartServe(side, lateral);
                        }
                        else
                        {
                            player.ResetPosition(side, Enums.OppositeLateral(lateral), DoublesPlayer.Second);
                        }
                    }
                    else
                    {
                        DoublesPlayer which = player.Selection.DoublesPlayer;

                        // The receiving First player takes serves to the right and Second takes
                        // serves to the left. For example, with lateral Left, Second becomes
                        // receiver at Left in slot First, and First moves to Right in slot Second.
                        bool isReceiver = ((lateral == LateralSide.Right && which == DoublesPlayer.First) ||
                                               (lateral == LateralSide.Left && which == DoublesPlayer.Second));
                        
                        if (isReceiver)
                        {
                            player.ResetPosition(Enums.OppositeSide(side), lateral, DoublesPlayer.First);
                        }
                        else
                        {
                            player.ResetPosition(Enums.OppositeSide(side), Enums.OppositeLateral(lateral), DoublesPlayer.Second);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Players are updated only during the rally. The ball and the physics world advance on
        /// every call, including during the intro and the score and foul pauses.
        /// </summary>
        private void UpdateElements()
        {
            switch (this.matchState)
            {
                case MatchStates.Intro:
                    if (this.Timer.TotalTime >= GameGlobals.MatchIntroTime)
                    {
                        this.StartPoint();
                    }

                    break;
                case MatchStates.Scored:
                    if (this.Timer.TimeSince(this.scoreTime) >= GameGlobals.ScoreCelebrationTime)
                    {
                        this.StartPoint();
                    }

                    break;
                case MatchStates.Foul:
                    // Delay after a fault or let, in Timer units, compared against the time
                    // stamped by pointLogic_OnFoul or pointLogic_OnLet.
                    if (this.Timer.TimeSince(this.scoreTime) >= 2500)
                    {
                        this.StartPoint();
                    }

                    break;

                case MatchStates.Playing:

                    foreach (Player player in this.players)
                    {
                        player.Update();
                    }

                    break;
            }

            this.ball.Update();

            // Jitter splits the last timer interval into fixed substeps of 0.0038461538 s (1/260),
            // running at most 8 of them per call, with multithreading enabled.
            this.World.Step(this.stageTimer.LastIntervalSeconds, true, 0.0038461538f, 8);
        }

        /// <summary>
        /// Public, so callers can end the stage without waiting out the Finishing delay;
        /// OnGameFinished is raised on each call.
        /// </summary>
        public void FinishStage()
        {
            this.state = StageState.Finished;

            if (this.OnGameFinished != null)
            {
                this.OnGameFinished(this);
            }
        }

        /// <summary>
        /// The finalizer only calls Dispose, which changes state; it does not raise OnGameFinished.
        /// </summary>
        ~Stage()
        {
            this.Dispose();
        }

        /// <summary>
        /// Marks the stage Finished without raising OnGameFinished, so later Update calls do
        /// nothing.
        /// </summary>
        public void Dispose()
        {
            this.state = StageState.Finished;
        }
    }
}
