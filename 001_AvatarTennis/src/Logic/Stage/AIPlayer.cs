/*
 * Each frame it drives an AI-controlled player by setting desired speed, serve power, aim and
 * shots from the point's play state and the player's own state, then runs the base Player update.
 * StartServe records the start time and picks a random lateral value. During serve start the
 * player drifts sideways for a wait time, then prepares the serve and aims against its drift. It
 * releases the serve once the charge reaches a difficulty-based power. In rallies it goes back to
 * a rest position while the opponent has the ball; otherwise it chases the ball's closest hit
 * point and prepares a shot once it is within reach, which is scaled by difficulty. Resilience
 * drops with each hit and is restored on ResetPosition; it scales both movement speed and aim
 * length.
 */
using System;
using System.Linq;
using Quasar;
using Quasar.Elements;
using Quasar.Global;
using Microsoft.Xna.Framework;
using Jitter;
using AvatarTennis.Logic.Definition;
using AvatarTennis.Scenes;
using AvatarTennis.Items.Game;

namespace AvatarTennis.Logic.Stage
{
    /// <summary>
    /// A player controlled by the AI.
    /// </summary>
    class AIPlayer : Player
    {
        private AIPlayerSelection aiSelection;

        /// <summary>
        /// The multiplier starts at 1 and is lowered by each hit, never below AIMinResilience.
        /// </summary>
        private float resilience = 1f;
        /// <summary>
        /// The target charge for the current serve, chosen when the serve is prepared.
        /// </summary>
        private float nextServePower;
        private long serveStartTime;
        /// <summary>
        /// This is either 0 or a signed value with magnitude 0.5 to 1. It is used as the sideways
        /// speed while waiting to serve, and negated for the serve's aim.
        /// </summary>
        private float serveStartPosition;

        public AIPlayer(Stage stage, AIPlayerSelection selection)
            : base(stage, selection)
        {
            aiSelection = selection;
        }

        /// <summary>
        /// Gets the other doubles partner controlled by the AI of this player. Null if this is not a doubles match.
        /// </summary>
        private Player DoublesPartner
        {
            get
            {
                // Returns the first other player on the same team, so the result is null only when
                // the player has no teammate.
                foreach (Player player in stage.Players)
                {
                    if (player != this && player.Selection.Team == Selection.Team)
                        return player;
                }

                return null;
            }
        }

        public override void Update()
        {
            switch (stage.PointLogic.CurrentPlayState)
            {
                case PointLogic.PlayState.ServeStart:
                    switch (state)
                    {
                        case PlayerState.Serve:
                            // The wait is timed from the moment StartServe recorded
                            // serveStartTime.
                            if (stage.Timer.TimeSince(serveStartTime) >= GameGlobals.AIServeWaitTime)
                            {
                                nextServePower = GameGlobals.AIServePower(aiSelection.Difficulty);
                                PrepareServe();

                                // The aim X is -serveStartPosition * 0.7 * the difficulty aim
                                // factor, limited to -0.6 to 0.6; for example, a start value of
                                // 0.8 with factor 1 gives -0.56, aiming back across its drift.
                                aimDirection = new Vector2(GameMath.Clamp(-0.6f, 0.6f, -serveStartPosition * 0.7f * GameGlobals.AIServeAimFactor(aiSelection.Difficulty)),
                                    GameMath.Random.NextFloat(0f, -0.15f));
                            }
                            else
                            {
                                SetDesiredSpeed(new Vector2(serveStartPosition, 0f));
                            }
                            break;
                        case PlayerState.ChargingServe:
                            // The charge rises until it reaches the target, and IsServePowerSet
                            // stops the power from being set more than once.
                            if (!IsServePowerSet && ServeHitPower >= nextServePower)
                            {
                                SetServePower(nextServePower);
                            }
                            break;
                        case PlayerState.Normal:
                            // Only the first doubles player on the receiving side moves into
                            // place; every other player is told to stand still.
                            if (courtSide == Enums.OppositeSide(stage.PointLogic.ServingSide) && doublesPosition == Logic.DoublesPlayer.First)
                            {
                                // If the AI player is the player receiving the serve, it gets ready.
                                Player opponent = stage.GetPlayer(stage.MatchLogic.ServingTeam, stage.MatchLogic.ServingPlayer);
                                // The server's X is negated because the receiver stands on the
                                // opposite court, facing the server diagonally.
                                float opponentSide = -opponent.Position.X;

                                // A server near the centre moves the target towards the receiver's
                                // service-position X on that side. Math.Sign of an exact 0 gives
                                // 0, so a dead-centre server keeps the target at 0.
                                if (Math.Abs(opponentSide) < GameGlobals.ServicePlayerPosition.X)
                                {
                                    // Compensate long serves by slightly pulling buying more space towards the middle middle of the service field
                                    opponentSide = GameMath.Interpolate(opponentSide, Math.Sign(opponentSide) * GameGlobals.ServicePlayerPosition.X, 0.75f);
                                }

                                float d = opponentSide - Position.X;
                                // The speed is proportional to the gap, so the player slows as it
                                // closes in: a gap of 2 gives a speed of 1.2.
                                SetDesiredSpeed(new Vector2(d * 0.6f, 0f));
                            }
                            else
                            {
                                SetDesiredSpeed(Vector2.Zero);
                            }
                            break;
                        default:
                            break;
                    }
                    break;
                case PointLogic.PlayState.Serve:
                case PointLogic.PlayState.Normal:
                    switch (state)
                    {
                        case PlayerState.Normal:
                            CourtSide attackingSide = stage.PointLogic.AttackingSide;

                            if (attackingSide == courtSide)
                            {
                                // The opponent has the ball
                                MoveToRestPosition();
                            }
                            else
                            {
                                Vector2 pos = GameMath._XZ(stage.Ball.Position);
                                Vector2 hit = stage.Ball.ClosestHitPoint(Position);
                                // This is the predicted time for the ball to travel as far as the
                                // hit point; null means no prediction, which is treated as still
                                // in the air.
                                float? ballTimeToHit = stage.Ball.GetPredictedTimeToDistance((hit - pos).Length());

                                Vector2 d = hit - Position;
                                // This estimate assumes the player moves at full speed the whole
                                // way, ignoring acceleration.
                                float timeToReachHit = d.Length() / Body.MaxSpeed;

                                // In doubles play, the other doubles partner could be better placed to hit the ball.
                                if (stage.MatchType == MatchType.Doubles)
                                {
                                    Player doublesPartner = DoublesPartner;

                                    // Each partner makes this test itself, so when both times are
                                    // equal neither one yields and both chase the ball.
                                    Vector2 hit2 = stage.Ball.ClosestHitPoint(doublesPartner.Position);
                                    Vector2 d2 = hit2 - doublesPartner.Position;
                                    float timeToReachHit2 = d2.Length() / doublesPartner.Body.MaxSpeed;

                                    if (timeToReachHit2 < timeToReachHit)
                                    {
                                        // The doubles partner is closer, just come back
                                        MoveToRestPosition();
                                        break;
                                    }
                                }

                                bool inAir = true;
                                // If the ball reaches the hit point before this player can, it
                                // counts as bouncing and the slice branch applies.
                                if (ballTimeToHit != null && ballTimeToHit.Value < timeToReachHit)
                                {
                                    // The ball will bounce soon, so get ready
                                    inAir = false;
                                }

                                // AI difficulty multiplicator
                                bool hitDone = false;
                                float factor = GameGlobals.AIReachFactor(aiSelection.Difficulty);

                                if (inAir)
                                {
                                    // Volley if there's enough time. Otherwise, wait for the ball's bounce.
                                    if (Math.Abs(d.X) < GameGlobals.PlayerHitReach * factor && Math.Abs(d.Y) < GameGlobals.PlayerZReach * factor)
                                    {
                                        var shotType = BaseShotType.TopSpin;

                                        if (stage.MatchType == MatchType.Singles)
                                        {
                                            // Lob if the opponent is close to the net.
                                            Player opponent = stage.GetPlayer(Enums.OppositeTeam(Selection.Team), DoublesPlayer.First);
                                            // The opponent lookup can return null, in which case
                                            // the shot stays topspin.
                                            if (opponent != null && Math.Abs(opponent.Position.Y) <= GameGlobals.AILobDistance)
                                            {
                                                shotType = BaseShotType.Lob;
                                            }
                                        }

                                        PrepareHit(shotType);
                                        hitDone = true;
                                    }
                                }
                                else
                                {
                                    // The ball bounces first, so use a slice.
                                    if (Math.Abs(d.X) < GameGlobals.PlayerHitAlmostReach * factor && Math.Abs(d.Y) < GameGlobals.PlayerZReach * factor)
                                    {
                                        PrepareHit(BaseShotType.Slice);
                                        hitDone = true;
                                    }
                                }

                                if (!hitDone)
                                {
                                    // Choose movement
                                    if (!GameMath.ZeroLength(d))
                                        d.Normalize();

                                    SetDesiredSpeed(d * resilience);
                                }
                            }
                            break;
                        case PlayerState.ChargingHit:
                            // Choose the aim direction
                            Vector2 dir = GetAimDirection();
                            // The unit direction is scaled by the difficulty aim factor and by
                            // resilience, so the aim vector shortens as resilience falls.
                            float aimDiff = GameGlobals.AIAimFactor(aiSelection.Difficulty) * resilience;
                            aimDirection = dir * aimDiff;

                            // The player stands still while charging a hit.
                            SetDesiredSpeed(Vector2.Zero);
                            break;
                        default:
                            break;
                    }
                    break;
                default:
                    break;
            }

            base.Update();
        }

        public override void StartServe(CourtSide side, LateralSide lateral)
        {
            serveStartTime = stage.Timer.TotalTime;

            // Here is where the artificial way of mixing random serves starts.
            bool standardServe = GameMath.Random.RollDice(0.75f);
            if (standardServe)
            {
                // With probability 1 minus Aggressiveness the drift side is random; otherwise it
                // is mirrored from the lateral side and court side. For example, Right on the
                // bottom side gives dir 1 and a start value between -1 and -0.5.
                if (!GameMath.Random.RollDice(aiSelection.AIPlayerDefinition.Aggressiveness))
                {
                    serveStartPosition = GameMath.Random.NextFloat(0.5f, 1f) * GameMath.Random.NextSign();
                }
                else
                {
                    // Serve middle:
                    int dir = (lateral == LateralSide.Right) ? 1 : -1;
                    if (side == CourtSide.Top)
                        dir = -dir;

                    serveStartPosition = GameMath.Random.NextFloat(0.5f, 1f) * -dir;
                }
            }
            else
            {
                serveStartPosition = 0f;
            }

            base.StartServe(side, lateral);
        }

        /// <summary>
        /// Returns a normalized vector that represents the point where the AI would best be placed to send
        /// the ball to.
        /// </summary>
        /// <returns>The aiming direction</returns>
        private Vector2 GetAimDirection()
        {
            // This sums the vectors from each opponent to the standard target, flips Y on the
            // bottom side and triples X to favour sideways aim. The result is a unit vector, or
            // zero if the sum is zero.
            Vector2 targetSum = Vector2.Zero;

            Vector2 aimTarget = GameGlobals.StandardTargetPosition(aimedTarget, courtSide, stage.MatchType);

            foreach (Player player in stage.Players)
            {
                if (player.Selection.Team != Selection.Team)
                {
                    targetSum += (aimTarget - player.Position);
                }
            }

            if (courtSide == CourtSide.Bottom)
                targetSum.Y = -targetSum.Y;

            // Other post-corrections
            targetSum.X *= 3f;

            if (!GameMath.ZeroLength(targetSum))
                targetSum.Normalize();

            return targetSum;
        }

        /// <summary>
        /// Makes the player move back in the resting or return position.
        /// </summary>
        private void MoveToRestPosition()
        {
            // The rest position is the centre of the baseline, at -CourtLength on the top side.
            Vector2 restPosition = new Vector2(0f, GameGlobals.CourtLength);
            if (courtSide == CourtSide.Top)
            {
                restPosition.Y = -restPosition.Y;
            }

            Vector2 restDestination;
            if (stage.MatchType == MatchType.Singles)
            {
                restDestination = restPosition;
                // The weight is the square of Aggressiveness, so an aggressiveness of 0.5 gives
                // 0.25 and only the more aggressive players move their rest point clearly towards
                // the net.
                restDestination.Y *= GameMath.InterpolateClamp(1f, 0.35f, aiSelection.AIPlayerDefinition.Aggressiveness * aiSelection.AIPlayerDefinition.Aggressiveness);
            }
            else
            {
                Vector2 partnerDelta = DoublesPartner.Position - restPosition;
                // In doubles, the first player rests at full depth and the second at half depth.
                float doublesRestY = restPosition.Y * (doublesPosition == Logic.DoublesPlayer.First ? 1f : 0.5f);
                Vector2 posDelta = Position - restPosition;

                // Since restPosition.X is 0, these deltas are just the players' X positions. When
                // both players are on the same side, the one further out keeps that side and the
                // other crosses over; when they are on different sides, each keeps its own. An X
                // of exactly 0 gives a Sign of 0 and a destination X of 0.
                if (Math.Sign(posDelta.X) == Math.Sign(partnerDelta.X))
                {
                    if (Math.Abs(posDelta.X) > Math.Abs(partnerDelta.X))
                    {
                        restDestination = new Vector2(2.4689999f * Math.Sign(posDelta.X),
                            doublesRestY);
                    }
                    else
                    {
                        restDestination = new Vector2(2.4689999f * -Math.Sign(posDelta.X),
                            doublesRestY);
                    }
                }
                else
                {
                    restDestination = new Vector2(2.4689999f * Math.Sign(posDelta.X),
                            doublesRestY);
                }
            }

            Vector2 d = restDestination - Position;
            // The 0.10 dead zone stops the player from jittering around the destination.
            if (d.Length() > 0.10f)
            {
                // Normalize direction
                if (!GameMath.ZeroLength(d))
                    d.Normalize();

                SetDesiredSpeed(d * resilience);
            }
            else
            {
                SetDesiredSpeed(Vector2.Zero);
            }
        }

        public override void ResetPosition(CourtSide side, LateralSide lateral, Logic.DoublesPlayer doublesPosition)
        {
            // Resilience is fully restored at every position reset.
            resilience = 1f;

            base.ResetPosition(side, lateral, doublesPosition);
        }

        protected override void HitBall()
        {
            // Each hit lowers resilience by the loss for this difficulty, so later rallies in a
            // point get slower movement and shorter aim.
            resilience = Math.Max(GameGlobals.AIMinResilience, (resilience - GameGlobals.AIResilienceLoss(aiSelection.Difficulty)));
            base.HitBall();
        }
    }
}
