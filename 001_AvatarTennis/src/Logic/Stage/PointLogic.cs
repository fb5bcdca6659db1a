/*
 * Judges a single tennis point from game events and reports the outcome through the OnFoul, OnLet
 * and OnPoint events. StartService resets the per-point flags and raises OnPointStart.
 * PlayerServeHit moves play into Serve. BallBounce, BallHitNet and PlayerHitBall then compare each
 * event with the attacking side, which is the side of the last hitter. Any foul, let or point sets
 * the state to Ended, and bounces that arrive in Ended or ServeStart are ignored. The fault flag
 * is cleared only when a point is called, so a first fault carries over to the next StartService.
 */
using System;
using Microsoft.Xna.Framework;
using Quasar.Global;
using Quasar.Meshes;
using Quasar.GameUtils.Meshes;
using Quasar.GameUtils.Config;

namespace AvatarTennis.Logic.Stage
{
    class PointLogic
    {
        /// <summary>
        /// ServeStart lasts until the serve is struck, Serve until the receiver returns it, and
        /// Normal covers the rally. Ended is set after any foul, let or point.
        /// </summary>
        public enum PlayState
        {
            ServeStart,
            Serve,
            Normal,
            Ended
        }

        MatchType matchType;
        public MatchType MatchType { get { return matchType; } }
        PlayState currentPlayState = PlayState.ServeStart;
        public PlayState CurrentPlayState { get { return currentPlayState; } }
        /// <summary>
        /// A bounce on this side means the ball never crossed the net.
        /// </summary>
        CourtSide attackingSide;
        public CourtSide AttackingSide { get { return attackingSide; } }
        CourtSide servingSide;
        public CourtSide ServingSide { get { return servingSide; } }
        LateralSide servingLateral;
        /// <summary>
        /// Set by the first in-court bounce on the receiving side after a hit, and cleared by each
        /// new hit. A second bounce while it is set gives the point to the attacker.
        /// </summary>
        bool hadLegalBounce = false;
        bool hitNet = false;

        public event Action<bool> OnFoul;
        public event Action OnLet;
        public event Action<ServiceSide> OnPoint;
        public event Action OnPointStart;
       
        /// <summary>
        /// A second fault while this flag is set gives the point to the receiver.
        /// </summary>
        bool alreadyFouled = false;
        Player pointWinnerPlayer;
        public Player PointWinnerPlayer { get { return pointWinnerPlayer; } }
        Player pointLoserPlayer;
        public Player PointLoserPlayer { get { return pointLoserPlayer; } }

        Player lastPlayerHit;

        public PointLogic(MatchType matchType)
        {
            this.matchType = matchType;
        }

        public void StartService(CourtSide service, LateralSide serveLateral)
        {
            this.attackingSide = service;
            this.servingSide = service;
            this.currentPlayState = PlayState.ServeStart;
            this.servingLateral = serveLateral;
            hadLegalBounce = false;
            hitNet = false;
            if (OnPointStart != null)
            {
                OnPointStart();
            }
        }

        public void BallBounce(CourtArea area, CourtSide? side)
        {
            switch (currentPlayState)
            {
                case PlayState.Serve:
                    // The ball landing on the server's own side is a fault. A null side skips this
                    // test and is judged as a bounce on the receiving side.
                    if (side.HasValue && side.Value == attackingSide)
                    {
                        CallFoul();
                    }
                    else
                    {
                        if (!hadLegalBounce)
                        {
                            // The serve must land diagonally: serving from the Left lateral needs
                            // ServiceRight, and serving from the Right lateral needs ServiceLeft.
                            var rightServeArea = servingLateral == LateralSide.Left ? CourtArea.ServiceRight : CourtArea.ServiceLeft;
                            if (area != rightServeArea)
                            {
                                CallFoul();
                            }
                            else
                            {
                                // A net touch followed by a good service box is a let. The break
                                // leaves hadLegalBounce unset.
                                if (hitNet)
                                {
                                    CallLet();
                                    break;
                                }
                                hadLegalBounce = true;
                            }
                        }
                        else
                        {
                            CallPoint(attackingSide, lastPlayerHit, null);
                        }
                    }
                    break;
                case PlayState.Normal:
                    if (side.HasValue && side.Value == attackingSide)
                    {
                        CallPoint(Enums.OppositeSide(attackingSide), null, lastPlayerHit);
                    }
                    else
                    {
                        // The doubles alleys count as out only in a singles match.
                        var isOutOfBounds = (area == CourtArea.OutOfBounds || (area == CourtArea.DoublesArea && matchType == MatchType.Singles));
                        if (isOutOfBounds)
                        {
                            // After a legal bounce the receiver has already failed to play the
                            // ball, so the attacker wins. Before one, the attacker hit the ball
                            // out and the other side wins.
                            if (hadLegalBounce)
                            {
                                CallPoint(attackingSide, lastPlayerHit, null);
                            }
                            else
                            {
                                CallPoint(Enums.OppositeSide(attackingSide), null, lastPlayerHit);
                            }
                        }
                        else
                        {
                            if (hadLegalBounce)
                            {
                                CallPoint(attackingSide, lastPlayerHit, null);
                            }
                            else
                            {
                                hadLegalBounce = true;
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Net touches are recorded only during the serve. They affect only the next good service
        /// bounce, which they turn into a let.
        /// </summary>
        public void BallHitNet()
        {
            switch (currentPlayState)
            {
                case PlayState.Serve:
                    hitNet = true;
                    break;
            }
        }

        /// <summary>
        /// attackingSide stays as StartService set it, so the server's side is the attacker for the
        /// whole serve.
        /// </summary>
        public void PlayerServeHit(CourtSide playerSide, Player player)
        {
            currentPlayState = PlayState.Serve;
            hadLegalBounce = false;
            lastPlayerHit = player;
        }

        public void PlayerHitBall(CourtSide playerSide, Player player)
        {
            switch (currentPlayState)
            { 
                case PlayState.Serve:
                    if (playerSide == attackingSide)
                    {
                        CallFoul();
                    }
                    else
                    {
                        // If the receiver plays the serve before it has bounced legally, the
                        // server wins the point. The earlier hitter is the winner and the current
                        // player is the loser.
                        if (!hadLegalBounce)
                        {
                            CallPoint(attackingSide, lastPlayerHit, player);
                        }
                        else
                        {
                            currentPlayState = PlayState.Normal;
                            SwitchHit(playerSide);
                        }
                    }
                    break;
                case PlayState.Normal:
                    // The attacking side striking the ball again gives the point to the other
                    // side.
                    if (playerSide == attackingSide)
                    {
                        CallPoint(Enums.OppositeSide(playerSide), null, player);
                    }
                    else
                    {
                        SwitchHit(playerSide);
                    }
                    break;
            }
            // This is assigned after the switch so that any foul or point called inside it still
            // credits the previous hitter.
            lastPlayerHit = player;
        }

        private void SwitchHit(CourtSide newSide)
        {
            hadLegalBounce = false;
            attackingSide = newSide;
        }

        /// <summary>
        /// OnFoul fires before any point is called and receives whether this is the second fault. A
        /// first fault only sets the flag. A second one awards the point to the side opposite the
        /// attacker, which is the receiver during a serve.
        /// </summary>
        void CallFoul()
        {
            if (OnFoul != null)
            {
                OnFoul(alreadyFouled);
            }
            if (alreadyFouled)
            {
                CallPoint(Enums.OppositeSide(attackingSide), null, lastPlayerHit);
            }
            else
            {
                alreadyFouled = true;
            }
            currentPlayState = PlayState.Ended;
        }

        void CallLet()
        {
            if (OnLet != null)
            {
                OnLet();
            }
            currentPlayState = PlayState.Ended;
        }

        void CallPoint(CourtSide pointWinner, Player pointWinnerPlayer, Player pointLoserPlayer)
        {
            // Service when the serving side won the point, otherwise Returner.
            ServiceSide pointServiceSide = pointWinner == servingSide ? ServiceSide.Service : ServiceSide.Returner;

            // These are stored before OnPoint fires so handlers can read them. Either may be null,
            // because some calls know only the winner or only the loser.
            this.pointWinnerPlayer = pointWinnerPlayer;
            this.pointLoserPlayer = pointLoserPlayer;

            if (OnPoint != null)
            {
                OnPoint(pointServiceSide);
            }
            this.currentPlayState = PlayState.Ended;
            // Clearing the fault here makes the next point begin with a first serve.
            alreadyFouled = false;
        }
    }
}
