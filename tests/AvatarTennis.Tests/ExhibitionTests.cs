/*
 * These tests play the exhibition mode from the main menu through the real game loop with pad One.
 * GameDriver supplies the game, Press, RunUntil, the held set of buttons and the output text in
 * which the game writes its screens, focus changes, dialogs and HUD lines. Each test moves through
 * the sections with button presses, then checks the section type, the exhibition setup, the stage
 * and those output lines. ToMatch, Run and PlayUntil are shared helpers: ToMatch gets to a running
 * singles match, Run ticks for a set length of game time, and PlayUntil ticks until a condition
 * holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AvatarTennis.Logic;
using AvatarTennis.Logic.Definition;
using AvatarTennis.Logic.Mode.Tennis;
using AvatarTennis.Logic.Stage;
using AvatarTennis.Sections;
using AvatarTennis.Template.Controls;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Quasar.GameUtils.Game;
using Quasar.GameUtils.Logic.Mode;
using Quasar.GameUtils.Template.Controls;
using Quasar.Global;
using Xunit;

namespace AvatarTennis.Tests
{
    /// <summary>An exhibition from the main menu to the match results, as pad One plays it.</summary>
    public class ExhibitionTests : GameDriver
    {
        /// <summary>A singles match of pad One against the computer in the first stadium.</summary>
        private Stage ToMatch()
        {
            // From the stadium select's starting focus, one press to the right reaches stadium
            // definition 0. The stadium test's two presses reach definition 1.
            ToStadiumSelect();
            Press(Buttons.DPadRight);
            Press(Buttons.A);
            RunUntil<StageSection>();
            return CurrentStage;
        }

        private void Run(float seconds)
        {
            // The loop ticks in steps of Frame until the elapsed time reaches the given seconds.
            // Because the sum is kept in a float, it can take one tick more than seconds divided
            // by Frame.
            for (float t = 0; t < seconds; t += Frame)
                game.Tick(Frame);
        }

        /// <summary>Frames until the condition holds; pad One only serves, with A, when its player waits to serve.</summary>
        private void PlayUntil(Func<bool> done)
        {
            for (int frame = 0; !done(); frame++)
            {
                // The bound turns a match that never reaches the condition into a failed assertion
                // instead of a hang.
                Assert.True(frame < 20000, "the match did not get there");
                // The human player is looked up only while a stage section is current. On other
                // screens, such as the results, it is null and no button is pressed.
                Player human = game.CurrentGameSection is StageSection ? CurrentStage.Players.Single(p => p is LocalPlayer) : null;
                // A is added only on even frames and removed after each tick, so each serve is a
                // fresh press rather than a held button.
                if (frame % 2 == 0 && human != null && human.State == Player.PlayerState.Serve)
                    held.Add(Buttons.A);
                game.Tick(Frame);
                held.Remove(Buttons.A);
            }
        }

        [Fact]
        public void MatchTypeGoesBackToTheMenuOrOnToThePlayerSelect()
        {
            ToMainMenu();
            Press(Buttons.A);
            RunUntil<MatchTypeSelectSection>();
            Press(Buttons.B);
            RunUntil<MainMenuSection>();

            Press(Buttons.A);
            RunUntil<MatchTypeSelectSection>();
            // One step down moves the focus from Singles to Doubles, as the output line shows.
            Press(Buttons.DPadDown);
            Assert.Equal("Focus: Doubles", LastLine);
            Press(Buttons.A);
            RunUntil<PlayerSelectSection>();
            Assert.Equal(MatchType.Doubles, Data.ExhibitionSetup.MatchType);

            // B with nothing picked steps back to the match type.
            Press(Buttons.B);
            RunUntil<MatchTypeSelectSection>();
            Assert.Equal("Focus: Singles", LastLine);
        }

        [Fact]
        public void PadOnePicksItsCharacterRacketAndAvatarAndTheComputerFillsTheOtherSlots()
        {
            ToPlayerSelect(true);
            PlayerSelector selector = ((PlayerSelectSection)game.CurrentGameSection).Layout.Controls.OfType<PlayerSelector>().Single();
            List<RacketDefinition> rackets = RacketDefinitionManager.Instance.Rackets;
            int racket = selector.Players[0].RacketIndex;
            // This works out the racket that RightShoulder should pick: the next index, wrapping
            // with modulo and skipping unavailable rackets. With 5 rackets and current index 4, it
            // tries 0 next.
            do
                racket = (racket + 1) % rackets.Count;
            while (!rackets[racket].IsAvailable);

            // Pad One on the 4 x 3 grid: left and up wrap round to the last column and the bottom
            // row (11), right from there back to the row's start (8). Then the next racket and its
            // own avatar.
            Press(Buttons.DPadLeft);
            Press(Buttons.DPadUp);
            Press(Buttons.DPadRight);
            Press(Buttons.RightShoulder);
            // Y swaps in the player's own avatar, which is why the picked avatar must differ from
            // the character's.
            Press(Buttons.Y);
            Press(Buttons.A);
            Assert.True(selector.Players[0].IsSelected);

            // Then it sets up the computer's slots one by one: up a level, down to the lowest, as is.
            Press(Buttons.RightTrigger);
            Press(Buttons.A);
            Press(Buttons.LeftTrigger);
            Press(Buttons.LeftTrigger);
            Press(Buttons.A);
            // B takes back the last computer pick first, then it is picked again.
            Press(Buttons.B);
            Assert.False(selector.Players[2].IsSelected);
            Assert.IsType<PlayerSelectSection>(game.CurrentGameSection);
            Press(Buttons.A);
            Press(Buttons.A);

            // The countdown hands over to the stadium select.
            Run(1.5f);
            Assert.IsType<PlayerSelectSection>(game.CurrentGameSection);
            RunUntil<StadiumSelectSection>();

            List<PlayerSelection> selections = Data.ExhibitionSetup.Selections;
            LocalPlayerSelection human = Assert.IsType<LocalPlayerSelection>(selections[0]);
            // Index 8 is the grid cell the pad moves ended on.
            FixedCharacterDefinition character = FixedCharacterDefinitionManager.Instance.Characters[8];
            Assert.Equal(PlayerIndex.One, human.PlayerIndex);
            Assert.Same(character, human.Instance.Character);
            Assert.Same(rackets[racket], human.Instance.Racket);
            Assert.NotSame(character.AvatarDescription, human.Instance.AvatarDescription);
            Assert.Equal(new[] { AIDifficulty.Hard, AIDifficulty.Easy, AIDifficulty.Medium },
                selections.Skip(1).Select(s => Assert.IsType<AIPlayerSelection>(s).Difficulty));
            // Slots 0 and 1 make up the home team and slots 2 and 3 the away team, each as the
            // first and then the second doubles player.
            Assert.Equal(new[] { Team.Home, Team.Home, Team.Away, Team.Away }, selections.Select(s => s.Team));
            Assert.Equal(new[] { DoublesPlayer.First, DoublesPlayer.Second, DoublesPlayer.First, DoublesPlayer.Second },
                selections.Select(s => s.DoublesPlayer));
            // Only pad One is registered for input; the computer slots take no pad.
            Assert.Equal(new[] { PlayerIndex.One }, Quasar.Input.InputManager.PlayerIndices);
        }

        [Fact]
        public void StadiumSelectStepsBackOrLoadsThePickedStadium()
        {
            ToStadiumSelect();
            // B returns to the player select. The two A presses there lead back to the stadium
            // select.
            Press(Buttons.B);
            RunUntil<PlayerSelectSection>();
            Press(Buttons.A);
            Press(Buttons.A);
            RunUntil<StadiumSelectSection>();

            StadiumDefinition stadium = StadiumDefinitionManager.Instance.GetDefinition(1);
            Press(Buttons.DPadRight);
            Press(Buttons.DPadRight);
            Assert.Equal("Focus: " + stadium.Name, LastLine);
            Press(Buttons.A);
            // The picked stadium is already in the setup while loading, and the loaded court uses
            // that same definition.
            RunUntil<LoadingSection>();
            Assert.Same(stadium, Data.ExhibitionSetup.Stadium);
            RunUntil<StageSection>();
            Assert.Same(stadium, CurrentStage.Court.Stadium);
        }

        [Fact]
        public void TheLoadingScreenHandsOverAfterItsDelayAMatchThatStaysAlive()
        {
            ToStadiumSelect();
            Press(Buttons.A);
            LoadingSection loading = RunUntil<LoadingSection>();
            Loader loader = loading.Layout.Controls.OfType<Loader>().Single();
            // The loop ticks and sleeps until the loader reports Ready or Error. An Error fails
            // the assertion that follows.
            while (loader.LoadState != ELoadState.Ready && loader.LoadState != ELoadState.Error)
            {
                game.Tick(Frame);
                System.Threading.Thread.Sleep(1);
            }
            Assert.Equal(ELoadState.Ready, loader.LoadState);

            long loaded = Timer.DefaultTimer.TotalTime;
            StageSection section = RunUntil<StageSection>();
            // The hand-over comes a fixed delay after loading is done. The window is 3500 to 3600
            // on the default timer's total time.
            Assert.InRange(Timer.DefaultTimer.TotalTime - loaded, 3500, 3600);
            Stage stage = CurrentStage;
            string names = string.Join(" | ", stage.Players.Select(p => p.Selection.PlayerName));
            // On start the HUD writes the stadium and the player names, then a VS line.
            Assert.Contains("HUD: " + stage.Court.Stadium.Name + " | " + names + Environment.NewLine + "HUD: VS", output.ToString());

            // The loading screen is gone and the match it handed over goes on, on the score board,
            // through its intro to the end of the first point.
            PlayUntil(() => stage.MatchState == Stage.MatchStates.Scored);
            Assert.Same(section, game.CurrentGameSection);
            // The score board line shows the names, both set scores and both game scores. At 0
            // games each, the scores read 0, 0, 00 and 00.
            Assert.Contains("HUD: " + names + " | 0 | 0 | 00 | 00", output.ToString());
        }

        [Fact]
        public void ThePadMovesServesWithThePowerBarAndHitsAndTheComputerPlaysBack()
        {
            Stage stage = ToMatch();
            Player human = stage.Players.Single(p => p is LocalPlayer);
            Player computer = stage.Players.Single(p => p is AIPlayer);
            // Reaching Playing means the intro is over, and the human stands waiting to serve.
            PlayUntil(() => stage.MatchState == Stage.MatchStates.Playing);
            Assert.Equal(Player.PlayerState.Serve, human.State);

            // Holding left for half a second must move the human along X.
            float x = human.Position.X;
            held.Add(Buttons.DPadLeft);
            Run(0.5f);
            held.Remove(Buttons.DPadLeft);
            Assert.NotEqual(x, human.Position.X);

            // A starts the serve's power bar, a second A stops it near its top.
            Press(Buttons.A);
            Assert.Equal(Player.PlayerState.ChargingServe, human.State);
            Run(0.45f);
            Press(Buttons.A);
            // The power is read right after the second A, and 0.3 seconds later it must be
            // unchanged, which shows the bar has stopped.
            float power = human.ServeHitPower;
            Assert.True(human.IsServePowerSet && power > 0.7f, "power " + power);
            Run(0.3f);
            Assert.Equal(power, human.ServeHitPower);

            // A, X and Y in turn on the balls that come back; the computer returns them.
            Buttons[] shots = { Buttons.A, Buttons.X, Buttons.Y };
            List<Buttons> hits = new List<Buttons>();
            int returns = 0;
            // Every hit by the human other than a serve records the button used for it. Because
            // the count picks the next button, the shots go A, X, Y in turn.
            human.OnHit += (type, backhand) => { if (type != ShotType.Serve) hits.Add(shots[hits.Count % 3]); };
            computer.OnHit += (type, backhand) => returns++;
            // The loop ends only once the human has hit three times, the computer has returned at
            // least once, and the point is scored.
            for (int frame = 0; hits.Count < 3 || returns == 0 || stage.MatchState != Stage.MatchStates.Scored; frame++)
            {
                Assert.True(frame < 20000, hits.Count + " hits, " + returns + " returns");
                if (frame % 2 == 0 && human.State == Player.PlayerState.Normal)
                    held.Add(shots[hits.Count % 3]);
                // If the point ends and a new serve is due, A serves again so the rally can go on.
                if (frame % 2 == 0 && human.State == Player.PlayerState.Serve)
                    held.Add(Buttons.A);
                game.Tick(Frame);
                // All buttons are released after each tick, so the next even frame gives a new
                // press.
                held.Clear();
            }

            // The point is counted, and the score board shows the score before the next point.
            MatchLogic score = stage.MatchLogic;
            ScoreState home, away;
            // GetScoreState turns the two game scores into display states, and GetScoreText gives
            // the text the board shows for each.
            Enums.GetScoreState(score.GetGameScore(Team.Home), score.GetGameScore(Team.Away), out home, out away);
            string board = string.Join(" | ", "HUD: " + human.Selection.PlayerName, computer.Selection.PlayerName, score.GetSetScore(Team.Home),
                score.GetSetScore(Team.Away), Enums.GetScoreText(home), Enums.GetScoreText(away));
            // Ticks continue while the point is still scored until the board line appears, since
            // the board is written some frames after the point.
            while (stage.MatchState == Stage.MatchStates.Scored && !output.ToString().Contains(board))
                game.Tick(Frame);
            Assert.Contains(board, output.ToString());
        }

        [Fact]
        public void PauseExitAsksAndLeavesTheExhibitionForTheMainMenu()
        {
            Stage stage = ToMatch();
            Press(Buttons.Start);
            Press(Buttons.DPadDown);
            Press(Buttons.A);
            // Start pauses, down and A pick Exit, and the game asks for confirmation.
            Assert.Equal("Dialog: Exit | Leave this match? The match will be lost. | Yes/No", LastLine);
            // B only closes the dialog; the match stays paused in the stage section.
            Press(Buttons.B);
            Assert.True(stage.IsPaused);
            Assert.IsType<StageSection>(game.CurrentGameSection);

            // The focus is still on Exit. The first A opens the dialog again and the second A
            // answers Yes.
            Press(Buttons.A);
            Press(Buttons.A);
            RunUntil<MainMenuSection>();
            Assert.EndsWith("Screen: MainMenu" + Environment.NewLine + "Focus: Exhibition", output.ToString().TrimEnd());
        }

        [Fact]
        public void TheTrialStopsPlayOnceTheGamesAddUpToFourAndItsDialogBuysOrLeaves()
        {
            Stage stage = ToMatch();
            PlayUntil(() => stage.IsPaused);
            // The trial stops at a game boundary with four games played in total, such as 3-1 or
            // 2-2, so the game scores are back to 0.
            Assert.Equal(4, stage.MatchLogic.GetSetScore(Team.Home) + stage.MatchLogic.GetSetScore(Team.Away));
            Assert.Equal(0, stage.MatchLogic.GetGameScore(Team.Home) + stage.MatchLogic.GetGameScore(Team.Away));
            Assert.Contains("Dialog: Trial over | The trial match is over. Do you want to unlock the full game now? | Yes/No", output.ToString());

            // Yes tries the purchase, which never completes; the dialog comes back.
            Run(0.5f);
            // Yes starts a purchase, which fails here and shows the D'oh dialog. Dismissing it
            // brings back the trial dialog, still paused and still a trial.
            Press(Buttons.A);
            Assert.StartsWith("Dialog: D'oh! | ", LastLine);
            Press(Buttons.A);
            Run(0.6f);
            Assert.StartsWith("Dialog: Trial over", LastLine);
            Assert.True(stage.IsPaused && PlatformInterface.Instance.IsTrial);

            // Right moves to No, which leaves the match for the main menu.
            Press(Buttons.DPadRight);
            Press(Buttons.A);
            RunUntil<MainMenuSection>();
        }

        [Fact]
        public void ABoughtMatchPlayedToItsEndShowsTheResultsAndARematch()
        {
            Stage stage = ToMatch();
            // Buying after the match has started lets it play past the trial's four-game stop.
            Guide.SetBought(true);
            PlayUntil(() => game.CurrentGameSection is MatchResultsSection);
            Team winner = ((TennisGameData)GameManager.CurrentGame).WinnerTeam;
            Assert.Equal(6, stage.MatchLogic.GetSetScore(winner));
            DetailsControl details = ((MatchResultsSection)game.CurrentGameSection).Layout.Controls.OfType<DetailsControl>().Single();
            // The first two detail lines follow the stage's player order, each titled Winner or
            // Loser by its team.
            Assert.Equal(stage.Players.Select(p => p.Selection.Team == winner ? "Winner" : "Loser"), Enumerable.Range(0, 2).Select(details.GetLineTitle));
            Assert.Equal(stage.Players.Select(p => p.Selection.PlayerName), Enumerable.Range(0, 2).Select(details.GetLineValue));
            Assert.Contains("Screen: Match results", output.ToString());

            // X plays the same match again from its loading screen.
            Press(Buttons.X);
            RunUntil<StageSection>();
            Stage rematch = CurrentStage;
            Assert.NotSame(stage, rematch);
            Assert.Equal(0, rematch.MatchLogic.GetSetScore(Team.Home) + rematch.MatchLogic.GetSetScore(Team.Away));
            Assert.Equal(stage.Players.Select(p => p.Selection), rematch.Players.Select(p => p.Selection));

            // A on its results goes back to the main menu, and the round is over.
            PlayUntil(() => game.CurrentGameSection is MatchResultsSection);
            Press(Buttons.A);
            RunUntil<MainMenuSection>();
            // Leaving from the results ends the round, so no current game is left.
            Assert.Null(GameManager.CurrentGame);
        }
    }
}
