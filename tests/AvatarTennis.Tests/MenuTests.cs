/*
 * Drives the started game through its menus with pad One, or with pad Two in one test, and checks
 * each screen by the last line the game writes to the captured console. Press holds a button for
 * one frame and lets it go for the next, and RunUntil waits for the next section to settle, so
 * each step sees the screen its press led to. The tests cover signing in from another pad, the
 * trial menu's purchase dialogs, How to play and Other games going back, paging the partner games
 * and entering a code, and keeping the match camera in the config. A test that changes global
 * state puts it back in its finally block; the bought flag and the pad source are reset in
 * Dispose.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using AvatarTennis.Items.Game;
using AvatarTennis.Logic.Stage;
using AvatarTennis.Sections;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Quasar.GameUtils.Game;
using Quasar.GameUtils.OtherGames;
using Quasar.GameUtils.Sections;
using Quasar.GameUtils.Storage;
using Quasar.GameUtils.XBLIG.CrossPromotion;
using Quasar.GameUtils.XBLIG.CrossPromotion.Template;
using Quasar.Input;
using Xunit;

namespace AvatarTennis.Tests
{
    /// <summary>The title, the main menu and the extras as a player goes through them.</summary>
    public class MenuTests : GameDriver
    {
        /// <summary>
        /// The dialog line written each time the trial menu tries the purchase; this profile cannot
        /// buy, so both attempts below end on it.
        /// </summary>
        private const string PurchaseError = "Dialog: D'oh! | This profile can't buy content. Sign in with a profile that can make purchases. | OK";

        [Fact]
        public void StartOnAnotherPadSignsItInAndMakesItThePlayer()
        {
            // Pad Two's buttons; startOnTwo replaces the array between ticks and the source reads
            // it through the closure.
            Buttons[] two = new Buttons[0];
            Func<PlayerIndex, GamePadState> padOne = InputManager.StateSource;
            // Pad Two reads the array, every other pad keeps the driver's source, so Press still
            // works for pad One.
            InputManager.StateSource = i => i == PlayerIndex.Two ? new GamePadState(Vector2.Zero, Vector2.Zero, 0f, 0f, two) : padOne(i);
            // Start on pad Two for one frame, then one frame let go, as Press does for pad One.
            Action startOnTwo = () =>
            {
                two = new[] { Buttons.Start };
                game.Tick(Frame);
                two = new Buttons[0];
                game.Tick(Frame);
            };

            try
            {
                RunUntil<LogoSection>();
                Assert.Null(PlatformInterface.Instance.GetGamer(PlayerIndex.Two));

                // Nobody is on pad Two: its first Start signs a profile in there, the next one starts.
                startOnTwo();
                Assert.True(Quasar.GameUtils.Player.Player.IsSignedIn(PlayerIndex.Two));
                Assert.IsType<LogoSection>(game.CurrentGameSection);
                startOnTwo();
                RunUntil<MainMenuSection>();
                // After the start, pad Two is the only player index.
                Assert.Equal(new[] { PlayerIndex.Two }, InputManager.PlayerIndices);

                // The menus now listen to pad Two only.
                Press(Buttons.B);
                // Pad One's B leaves the main menu current.
                Assert.IsType<MainMenuSection>(game.CurrentGameSection);
            }
            finally
            {
                // Restored and signed out so the next test finds pad Two free.
                InputManager.StateSource = padOne;
                SignedInGamer.SignOut(PlayerIndex.Two);
            }
        }

        [Fact]
        public void TheTrialMenuOffersThePurchaseWhichNeverCompletes()
        {
            ToMainMenu();

            // Notify friends (the tertiary button, Y; X, the secondary one, does nothing here): the
            // console's message screen gets the notify text.
            Press(Buttons.Y);
            Press(Buttons.X);
            // X after Y leaves the notify message as the last line, so X wrote nothing.
            Assert.Equal("Message to friends: I'm playing Avatar Tennis. Come and play a match with me!", LastLine);
            Assert.IsType<MainMenuSection>(game.CurrentGameSection);

            // Right, then A, on the trial menu asks for the purchase and gets the error dialog;
            // the next A closes it.
            Press(Buttons.DPadRight);
            Press(Buttons.A);
            Assert.Equal(PurchaseError, LastLine);
            Press(Buttons.A);

            // The greyed Career asks first: No does nothing, Yes tries the purchase.
            Press(Buttons.DPadRight);
            Assert.Equal("Focus: Career", LastLine);
            Press(Buttons.A);
            Assert.Equal("Dialog: Trial mode | Career mode is in the full game only. Do you want to unlock the full game now? | Yes/No", LastLine);
            Press(Buttons.DPadRight);
            Press(Buttons.A);
            // Right put focus on No and A chose it, so nothing was written after the focus line.
            Assert.Equal("Focus: No", LastLine);
            // A reopens the dialog on Career, the next A answers Yes and the purchase fails again.
            Press(Buttons.A);
            Press(Buttons.A);
            Assert.Equal(PurchaseError, LastLine);
            Press(Buttons.A);
            // Both failed purchases leave the game a trial.
            Assert.True(PlatformInterface.Instance.IsTrial);

            // Bought while the menu is open, it is rebuilt in the full game's order.
            Guide.SetBought(true);
            // One frame lets the menu see the bought flag before the next press.
            game.Tick(Frame);
            Press(Buttons.DPadRight);
            // In the full game's order, the same Right lands on Exhibition.
            Assert.Equal("Focus: Exhibition", LastLine);
        }

        [Fact]
        public void HowToPlayAndOtherGamesGoBackWhereTheyCameFrom()
        {
            ToMainMenu();
            Press(Buttons.DPadLeft);
            Press(Buttons.DPadLeft);
            Press(Buttons.A);
            RunUntil<HowToPlaySection>();
            Assert.Equal("Screen: How to play", LastLine);
            Press(Buttons.B);
            RunUntil<MainMenuSection>();

            // One Left and A from the menu the game came back to open Extras.
            Press(Buttons.DPadLeft);
            Press(Buttons.A);
            RunUntil<ExtrasSection>();
            Press(Buttons.DPadLeft);
            Press(Buttons.A);
            RunUntil<OtherGamesSection>();
            Assert.Equal("Screen: Other games", LastLine);
            // A in Other games goes back to Extras, and B there goes back to the main menu.
            Press(Buttons.A);
            RunUntil<ExtrasSection>();
            Press(Buttons.B);
            RunUntil<MainMenuSection>();
        }

        [Fact]
        public void BonusContentPagesThePartnerGamesAndBehindTheTrialRefusesACode()
        {
            // Three more partner games than the data's two: five make two pages of four.
            PlayerCrossPromotion progress = CrossPromotionManager.Instance.GetPlayerProgress(PlayerIndex.One);
            // Three games added to pad One's progress; with the two from the data, five games fill
            // one page of four and a second page of one.
            foreach (string name in new[] { "Third", "Fourth", "Fifth" })
            {
                CrossPromotionGame partner = new CrossPromotionGame();
                partner.FromXml(new XElement("Game", new XAttribute("id", name), new XAttribute("name", name)));
                progress.Games.Add(name, new GameUnlockData(partner));
            }

            // Set before the menus open; Dispose makes the game a trial again.
            Guide.SetBought(true);
            ToMainMenu();
            Press(Buttons.DPadLeft);
            Press(Buttons.A);
            RunUntil<ExtrasSection>();
            Press(Buttons.DPadRight);
            Press(Buttons.A);
            RunUntil<CrossPromotionSection>();
            Assert.Equal("HUD: Ninja Showdown: Locked | Avatar Farm Online: Locked | Third: Locked | Fourth: Locked", LastLine);

            Press(Buttons.DPadRight);
            Assert.Equal("HUD: Fifth: Locked", LastLine);
            // A second Right stays on the last page: there is no third.
            Press(Buttons.DPadRight);
            Assert.Equal("HUD: Fifth: Locked", LastLine);
            Press(Buttons.DPadLeft);
            Assert.StartsWith("HUD: Ninja Showdown: Locked", LastLine);

            // The keyboard stand-in hands back the empty default; the closed code scheme refuses it.
            Press(Buttons.A);
            Assert.Equal("Dialog: Error | That code is not valid. Check it and try again. | OK", LastLine);
            // The refused code unlocks none of the five games.
            Assert.DoesNotContain(progress.Games.Values, g => g.Unlocked);
            Press(Buttons.A);
            Press(Buttons.B);
            RunUntil<ExtrasSection>();
        }

        [Fact]
        public void TheCameraChosenInAMatchIsKeptInTheConfig()
        {
            // Starts from Court so the change made in the match shows.
            AvatarTennisConfig.CameraType = GameCamera.CameraType.Court;
            try
            {
                ToStadiumSelect();
                Press(Buttons.A);
                RunUntil<StageSection>();

                // Back (let go) while a point is played, with one local player, goes to the next camera.
                Stage stage = CurrentStage;
                // Frames until a point is played, failing after 1000.
                for (int i = 0; stage.MatchState != Stage.MatchStates.Playing; i++)
                {
                    Assert.True(i < 1000, "no point started");
                    game.Tick(Frame);
                }

                // One press of Back moves the camera from Court to Mid.
                Press(Buttons.Back);
                Assert.Equal(GameCamera.CameraType.Mid, AvatarTennisConfig.CameraType);

                // Closing the game saves it; the next start reads it back.
                game.Dispose();
                // The file is read from disk after Dispose; LoadConfig must then turn the saved
                // parameter back into Mid after the field is reset to Court.
                XElement camera = XDocument.Load(Path.Combine(StorageManager.Folder, "config.xml")).Root
                    .Elements("Parameter").Single(p => (string)p.Attribute("name") == "Camera");
                Assert.Equal(1, (int)camera.Attribute("value"));
                AvatarTennisConfig.CameraType = GameCamera.CameraType.Court;
                AvatarTennisConfig.LoadConfig();
                Assert.Equal(GameCamera.CameraType.Mid, AvatarTennisConfig.CameraType);
            }
            finally
            {
                // Court is saved again so later starts and tests begin with it.
                AvatarTennisConfig.CameraType = GameCamera.CameraType.Court;
                AvatarTennisConfig.SaveConfig();
            }
        }
    }
}
