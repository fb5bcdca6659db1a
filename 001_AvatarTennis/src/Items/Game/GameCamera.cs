/*
 * Moves and aims the match camera every frame, choosing its pose from the stage's match state.
 * During play it follows the players' average court position, either from a fixed side view or,
 * for Mid and Low, from behind the single local player. Point-end, fault and let events pick a
 * player and randomise a close-up, which is shown once the celebration wait has passed. The camera
 * type can be cycled only when exactly one local player exists, and the chosen type is stored in
 * the game config. Each update also records which court side the camera is on, for local players
 * to read.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using AvatarTennis.Logic.Stage;
using AvatarTennis.Logic;
using Quasar.Elements.Cameras;
using Quasar.Global;

namespace AvatarTennis.Items.Game
{
    class GameCamera : LookAtCamera
    {
        /// <summary>
        /// Side-view pose for the Court type; its length is the full pull-back distance and its
        /// direction is the view angle.
        /// </summary>
        readonly Vector3 DefaultCourtPos = new Vector3(0, 8.5f, 30);
        readonly Vector3 DefaultIsoPos = new Vector3(10, 8.5f, 20);

        public enum CameraType
        {
            Court,
            Mid,
            Low,
            Count
        }

        LocalPlayer mainPlayer;
        Stage stage;

        /// <summary>
        /// Starts as Count, so the first real value comes from the Type assignment in the
        /// constructor.
        /// </summary>
        CameraType type = CameraType.Count;
        /// <summary>
        /// Any type other than Court needs mainPlayer, because those views are placed from that
        /// player's position; without one the setter falls back to Court.
        /// </summary>
        public CameraType Type
        {
            get { return type; }
            set
            {
                if (value == CameraType.Court) type = value;
                else
                {
                    if (mainPlayer == null)
                    {
                        type = CameraType.Court;
                        return;
                    }
                    type = value;
                }
            }
        }

        /// <summary>
        /// Close-up settings, filled by SetCinematicData when a point ends or a fault or let
        /// happens, and read in the Scored and Foul states.
        /// </summary>
        Player closeUpPlayer;
        float closeUpDistance;
        Vector3 closeUpStartPos;
        float closeUpSpeed;
        float closeUpFov;

        public GameCamera(Stage stage)
            : base()
        {
            this.stage = stage;
            Transform.Translation = DefaultCourtPos;

            // mainPlayer is kept only if exactly one LocalPlayer exists; a second one resets it to
            // null, which keeps the camera on Court and leaves camera cycling without a handler.
            foreach (Player p in stage.Players)
            {
                if (p is LocalPlayer)
                {
                    if (mainPlayer == null) mainPlayer = p as LocalPlayer;
                    else
                    {
                        mainPlayer = null;
                        break;
                    }
                }
            }
            if (mainPlayer != null) mainPlayer.OnChangeCamera += new Action(mainPlayer_OnChangeCamera);
            stage.MatchLogic.OnPointEnded += new Action<Team, bool>(MatchLogic_OnPointEnded);
            stage.PointLogic.OnFoul += new Action<bool>(PointLogic_OnFoul);
            // A let is shown as a fault: the close-up goes to the server.
            stage.PointLogic.OnLet += () => PointLogic_OnFoul(false);

            Transform.Translation = DefaultCourtPos;
            // Goes through the Type setter, so a saved Mid or Low is replaced by Court when there
            // is no single local player.
            Type = AvatarTennisConfig.CameraType;
        }

        void PointLogic_OnFoul(bool doubleFault)
        {
            // A double fault gets no new close-up target.
            if (doubleFault) return;

            Player target = stage.GetPlayer(stage.MatchLogic.ServingTeam, stage.MatchLogic.ServingPlayer);
            SetCinematicData(target);
        }

        void MatchLogic_OnPointEnded(Team winnerTeam, bool gameWon)
        {
            Player winnerPlayer = stage.PointLogic.PointWinnerPlayer;
            Player opponentPlayer = stage.PointLogic.PointLoserPlayer;
            Player target = null;

            if (winnerPlayer != null && opponentPlayer != null)
            {
                // When both players of the point are known, the close-up shows one of them at
                // random.
                target = GameMath.Random.NextBool() ? winnerPlayer : opponentPlayer;
            }
            else if (winnerPlayer != null) target = winnerPlayer;
            else if (opponentPlayer != null) target = opponentPlayer;
            // Pick a random player
            else target = GameMath.PickOne(stage.Players);

            SetCinematicData(target);
        }

        void SetCinematicData(Player targetPlayer)
        {
            closeUpPlayer = targetPlayer;

            // Close-up parameters: the start X lies within 30% of the court width either side of
            // centre, the height is 2 to 4 and Z is 0; the speed is a sideways drift of up to 0.25
            // units a second in either direction.
            closeUpDistance = GameMath.Random.NextFloat(4, 6);
            closeUpStartPos = new Vector3(GameMath.Random.NextFloat(-GameGlobals.CourtSize.X * 0.3f, GameGlobals.CourtSize.X * 0.3f), GameMath.Random.NextFloat(2, 4), 0);
            closeUpSpeed = GameMath.Random.NextFloat(-0.25f, 0.25f);
            closeUpFov = GameMath.Random.NextFloat(30, 20) * GameGlobals.Deg2Rad;
        }

        void mainPlayer_OnChangeCamera()
        {
            // Cycles Court, Mid, Low and back: Low (2) becomes 3, which wraps to 0 (Court), so
            // Count is skipped.
            int nextType = (int)type;
            nextType++;
            if (nextType >= 3) nextType = 0;

            Type = (CameraType)nextType;
            AvatarTennisConfig.CameraType = Type;

            if (Type == CameraType.Court)
            {
                // Restore position
                Transform.Translation = DefaultCourtPos;
                // Mirrors the default pose in Z when the local player is on the negative-Y half,
                // so the side view stays behind that player.
                if (mainPlayer != null && mainPlayer.Position.Y < 0) Transform.Translation *= new Vector3(1, 1, -1);
            }
        }

        protected override void DoUpdate()
        {
            if (stage.MatchState == Stage.MatchStates.Intro)
            {
                // Intro
                target = new Vector3(0, 0.5f, 0);
                // Intro orbit: the camera sits at 70% of the court size on X and Z while its
                // height is blended from 7 toward 5 by the stage's elapsed seconds divided by 4.
                Transform.Translation = new Vector3(GameGlobals.CourtSize.X * 0.7f, GameMath.Interpolate(7, 5, stage.Timer.TotalTimeSeconds / 4), GameGlobals.CourtSize.Y * 0.7f);
                SetViewportSize(Engine.AspectRatio, 40 * GameGlobals.Deg2Rad, 0.1f, 500);
            }
            else if (stage.MatchState == Stage.MatchStates.Playing)
            {
                // Average camera midpoint
                float maxPlayer = 0;
                float minPlayer = 0;
                // camMid is the mean of all player court positions; the division assumes at least
                // one player.
                Vector2 camMid = Vector2.Zero;
                foreach (Player p in stage.Players)
                {
                    camMid.X += p.Position.X;
                    camMid.Y += p.Position.Y;
                }
                camMid /= stage.Players.Count;

                // Records how far the furthest players stand either side of the mean along the
                // court's length; both bounds start at 0, so they never pass zero in the wrong
                // direction.
                foreach (Player p in stage.Players)
                {
                    float diff = p.Position.Y - camMid.Y;
                    if (diff > maxPlayer) maxPlayer = diff;
                    else if (diff < minPlayer) minPlayer = diff;
                }

                Vector3 worldCamMid = GameGlobals.ToWorldTranslation(camMid);

                #region FOV
                if (type == CameraType.Court) SetViewportSize(Engine.AspectRatio, 25 * GameGlobals.Deg2Rad, 0.1f, 500);
                else SetViewportSize(Engine.AspectRatio, 35 * GameGlobals.Deg2Rad, 0.1f, 500);
                #endregion

                if (type == CameraType.Court)
                {
                    // Basic side camera
                    Vector3 translation = type == CameraType.Court ? DefaultCourtPos : DefaultIsoPos;
                    float dist = translation.Length();
                    translation.Normalize(); // Save normal

                    // Flip camera
                    if (mainPlayer != null && mainPlayer.Position.Y < 0) translation *= new Vector3(1, 1, -1);

                    // Spread over court length, clamped to 0..1 and raised to at least 0.8; for
                    // example a spread of 12 on a 24-long court gives 0.5, which becomes 0.8. The
                    // pull-back distance and the target height are both blended by this value.
                    float separationValue = Math.Max(0.8f, GameMath.Saturate((maxPlayer - minPlayer) / GameGlobals.CourtSize.Y));
                    translation *= GameMath.Interpolate(0, dist, separationValue);

                    Transform.Translation = translation;
                    float height = GameMath.Interpolate(1, -1, separationValue);
                    Target = new Vector3(0, height, worldCamMid.Z);
                }
                else
                {
                    // Points from the players' average toward the main player, so the camera sits
                    // behind that player looking across the court.
                    Vector3 cameraDir = GameGlobals.ToWorldTranslation(mainPlayer.Position) - worldCamMid;

                    // Flip Cameras
                    if (mainPlayer != null && mainPlayer.Position.Y < 0) cameraDir *= new Vector3(1, 1, -1);
                    
                    float distance = cameraDir.Length();
                    cameraDir.Normalize();

                    // Flip Cameras
                    if (mainPlayer != null && mainPlayer.Position.Y < 0) cameraDir *= new Vector3(1, 1, -1);

                    if (type == CameraType.Low)
                    {
                        // Low sits 5 units past the main player, raised 1.6 and shifted 1 on X,
                        // aimed 0.8 above the midpoint; Mid sits 7 units back, raised 2.4, aimed
                        // at the midpoint itself.
                        cameraDir = cameraDir * (distance + 5) + new Vector3(1, 1.6f, 0);
                        Target = new Vector3(0, 0.8f, 0);
                    }
                    else
                    {
                        cameraDir = cameraDir * (distance + 7) + new Vector3(0, 2.4f, 0);
                        Target = Vector3.Zero;
                    }

                    // Apply translation
                    cameraDir += worldCamMid;
                    // The Z cap and the X clamp to half the court width keep the camera near the
                    // court when players move far apart.
                    cameraDir.Z = Math.Min(18, cameraDir.Z); // Dont allow much longer than the back lines
                    cameraDir.X = GameMath.Clamp(-GameGlobals.CourtSize.X * 0.5f, GameGlobals.CourtSize.X * 0.5f, cameraDir.X);

                    Transform.Translation = cameraDir;

                    Target += worldCamMid;
                }

                #region Noise
                // Slow wobble of the target: three sine and cosine waves at different rates from
                // the default timer, each scaled to at most 0.2 units.
                Vector3 noise = new Vector3((float)(Math.Sin(Timer.DefaultTimer.TotalTimeSeconds * 0.273f)),
                                            (float)(Math.Cos(Timer.DefaultTimer.TotalTimeSeconds * 0.184f)),
                                            (float)(Math.Cos(Timer.DefaultTimer.TotalTimeSeconds * 0.127f))) * 0.2f;
                Target += noise;
                #endregion
            }
            else if (stage.MatchState == Stage.MatchStates.Scored || stage.MatchState == Stage.MatchStates.Foul)
            {
                // The close-up waits one second after the point ends, then drifts sideways at
                // closeUpSpeed units a second, with the time converted from milliseconds.
                if (stage.Timer.TimeSince(stage.ScoreTime) > GameGlobals.WaitingCelebrationTime)
                {
                    // Relies on closeUpPlayer having been set by a point-end, fault or let event
                    // before this state is reached; court Y maps to world Z here.
                    Target = new Vector3(closeUpPlayer.Position.X, 1.5f, closeUpPlayer.Position.Y);

                    Transform.Translation = closeUpStartPos + new Vector3(closeUpSpeed, 0, 0) * stage.Timer.TimeSince(stage.ScoreTime) * 0.001f;

                    SetViewportSize(Engine.AspectRatio, closeUpFov);
                }
            }

            // A camera at exactly Z = 0 counts as the Bottom side; this runs in every match state.
            if (Transform.WorldTranslation.Z >= 0) LocalPlayer.CameraCourtSide = CourtSide.Bottom;
            else LocalPlayer.CameraCourtSide = CourtSide.Top;

            // Called last, so the base camera works from the translation and target set above.
            base.DoUpdate();
        }
    }
}
