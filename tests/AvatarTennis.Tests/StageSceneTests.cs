/*
 * Runs a singles exhibition scene by scene without a game loop. Match builds a stage through
 * LogicTests.StartExhibition and wraps it in a StageScene and a HUDScene. It records referee sound
 * names from Audio.Started and captures the console, where the HUD writes its lines. Frame
 * advances the default timer by 35 ms and then updates the stage, the stage scene and the HUD, in
 * that order. The tests check the referee calls and HUD text for a finished point, the camera
 * framing after a point or a let, and when the crowd appears.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AvatarTennis.Items.Game;
using AvatarTennis.Logic;
using AvatarTennis.Logic.Mode.Tennis;
using AvatarTennis.Logic.Stage;
using AvatarTennis.Scenes;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Quasar.Audios;
using Quasar.Global;
using Xunit;

namespace AvatarTennis.Tests
{
    public class StageSceneTests
    {
        /// <summary>The scenes of a match as the stage section builds them, run frame by frame.</summary>
        private class Match : IDisposable
        {
            /// <summary>
            /// Field initialisers run before the constructor body, so the stage already exists when
            /// the scenes are built from it.
            /// </summary>
            public readonly Stage Stage = LogicTests.StartExhibition(AvatarTennis.Logic.MatchType.Singles);
            public readonly StageScene StageScene;
            public readonly HUDScene HUDScene;
            public readonly List<string> RefereeCalls = new List<string>();
            public readonly StringWriter Output = new StringWriter();
            /// <summary>
            /// The original writer is saved at construction so that Dispose can put it back.
            /// </summary>
            private readonly TextWriter console = Console.Out;

            public Match()
            {
                StageScene = new StageScene(Stage);
                // The HUD projects through the stage scene's camera, so it must be built after
                // StageScene.
                HUDScene = new HUDScene(Stage, StageScene.Camera);
                Audio.Started += OnSoundStarted;
                Console.SetOut(Output);
            }

            /// <summary>One frame of the game loop: the clock, the stage, then its scenes.</summary>
            public void Frame()
            {
                // At 35 ms per frame, the 1100 ms waits below take 32 frames: 31 frames reach only
                // 1085 ms.
                Timer.DefaultTimer.Clock(0.035f);
                Stage.Update();
                StageScene.Update();
                HUDScene.Update();
            }

            public void FrameUntil(Func<bool> condition)
            {
                // The cap is 20000 frames, 700 s of game time, so a match that never reaches the
                // condition fails the test instead of hanging it.
                for (int frame = 0; !condition(); frame++)
                {
                    Assert.True(frame < 20000, "the match did not get there");
                    Frame();
                }
            }

            public void Dispose()
            {
                // The console is restored first, so output from disposing the scenes is not
                // captured.
                Console.SetOut(console);
                Audio.Started -= OnSoundStarted;
                StageScene.Dispose();
                HUDScene.Dispose();
            }

            private void OnSoundStarted(SoundEffect effect)
            {
                // Other tests may run sounds on their own threads.
                if (effect.Name.StartsWith("Referee/") && effect.Name != "Referee/Title")
                {
                    RefereeCalls.Add(effect.Name);
                }
            }
        }

        [Fact]
        public void APointPlayedToItsEndIsCalledByTheRefereeAndShownOnTheHUD()
        {
            using (Match match = new Match())
            {
                MatchLogic logic = match.Stage.MatchLogic;
                int callsBefore = -1;
                // callsBefore stays at -1 until a point ends; it then holds the number of calls
                // made before that point's score is announced.
                logic.OnPointEnded += delegate(Team team, bool gameWon) { callsBefore = match.RefereeCalls.Count; };

                match.FrameUntil(() => callsBefore >= 0);
                // The next point starts 2.5 s after the last; the call is over by then.
                match.FrameUntil(() => match.Stage.MatchState == Stage.MatchStates.Playing);
                // One more frame after play resumes lets the HUD write the new score.
                match.Frame();

                // Only one point has been played, so a game score of 1 for the serving team means
                // the server won it.
                bool serverWon = logic.GetGameScore(logic.GameServingTeam) == 1;
                Assert.Equal(1, logic.GetGameScore(Team.Home) + logic.GetGameScore(Team.Away));
                // The server's score is called first with In and the receiver's with Out. For
                // example, a point won by the server gives 15In and then LoveOut.
                Assert.Equal(serverWon ? new[] { "Referee/15In", "Referee/LoveOut" } : new[] { "Referee/LoveIn", "Referee/15Out" },
                    match.RefereeCalls.Skip(callsBefore));

                string[] lines = match.Output.ToString().Split(Environment.NewLine);
                // The short HUD line puts the server's score first, for example 15-00.
                Assert.Contains("HUD: " + (serverWon ? "15-00" : "00-15"), lines);
                string home = match.Stage.Players.Single(p => p.Selection.Team == Team.Home).Selection.PlayerName;
                string away = match.Stage.Players.Single(p => p.Selection.Team == Team.Away).Selection.PlayerName;
                bool homeWon = logic.GetGameScore(Team.Home) == 1;
                // The full line reads home name, away name, games, games, then the home and away
                // points; the last such line is the current one.
                Assert.Equal("HUD: " + home + " | " + away + " | 0 | 0 | " + (homeWon ? "15 | 00" : "00 | 15"),
                    lines.Last(l => l.StartsWith("HUD: " + home + " | ")));
            }
        }

        [Fact]
        public void TheCameraClosesInOnAPlayerOfTheEndedPoint()
        {
            using (Match match = new Match())
            {
                Stage stage = match.Stage;
                GameCamera camera = match.StageScene.GameCamera;
                match.FrameUntil(() => stage.MatchState == Stage.MatchStates.Playing);
                match.Frame();
                // With no local player the camera keeps the side view of the whole court.
                Assert.Equal(GameCamera.CameraType.Court, camera.Type);
                Vector3 direction = Vector3.Normalize(camera.Transform.Translation);
                // The camera's position must point in the same direction as (0, 8.5, 30), within
                // 1e-4 after normalising.
                Assert.True(Vector3.Distance(Vector3.Normalize(new Vector3(0, 8.5f, 30)), direction) < 1e-4f, "side view " + direction);

                // The close-up starts one second after a point or a fault.
                match.FrameUntil(() => stage.MatchState != Stage.MatchStates.Playing && stage.Timer.TimeSince(stage.ScoreTime) > 1100);
                Vector3 target = camera.Target;
                Assert.Equal(1.5f, target.Y);
                // The target sits at height 1.5 above some player; a player's 2D Position.Y maps
                // to the world Z axis.
                Assert.Contains(stage.Players, p => p.Position.X == target.X && p.Position.Y == target.Z);
            }
        }

        [Fact]
        public void ALetAsTheMatchsFirstEventClosesInOnTheServer()
        {
            using (Match match = new Match())
            {
                Stage stage = match.Stage;
                MatchLogic logic = stage.MatchLogic;
                match.FrameUntil(() => stage.MatchState == Stage.MatchStates.Playing);

                // The serve clips the net and lands in the cross-court box.
                CourtSide serverSide = logic.GetSide(logic.ServingTeam);
                // The point logic is driven directly: serve hit, net clip, then a bounce in the
                // service box across from the serve's lateral side (Left lands in ServiceRight) on
                // the opposite end.
                stage.PointLogic.PlayerServeHit(serverSide, null);
                stage.PointLogic.BallHitNet();
                stage.PointLogic.BallBounce(logic.ServeLateral == LateralSide.Left ? CourtArea.ServiceRight : CourtArea.ServiceLeft,
                    Enums.OppositeSide(serverSide));
                // A let that lands in the box is treated as a Foul state.
                Assert.Equal(Stage.MatchStates.Foul, stage.MatchState);

                match.FrameUntil(() => stage.Timer.TimeSince(stage.ScoreTime) > 1100);
                Player server = stage.GetPlayer(logic.ServingTeam, logic.ServingPlayer);
                // The close-up targets the serving player at height 1.5, not whoever hit last.
                Assert.Equal(new Vector3(server.Position.X, 1.5f, server.Position.Y), match.StageScene.GameCamera.Target);
            }
        }

        [Fact]
        public void TheCrowdShowsOnceItsAvatarsHaveLoaded()
        {
            using (Match match = new Match())
            {
                StadiumItem stadium = match.StageScene.Elements.OfType<StadiumItem>().Single();
                CrowdItem crowd = stadium.Children.OfType<CrowdItem>().Single();
                // Before the first frame the crowd avatars have not loaded, so the crowd stays
                // hidden; one Frame is enough to load them.
                Assert.False(crowd.Visible);
                match.Frame();
                Assert.True(crowd.Visible);
            }
        }
    }
}
