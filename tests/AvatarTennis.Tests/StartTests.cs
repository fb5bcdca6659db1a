/*
 * Drives the real menus through GameDriver's helpers: RunUntil advances until a given section is
 * current, Press feeds one pad button, and the asserts read the captured "Screen:", "Focus:" and
 * "Dialog:" lines. The tests go from the title screen to the main menu and back, answer the exit
 * dialog, change settings and check both config.xml in StorageManager.Folder and the reloaded
 * values, choose an exhibition and pause its match, and move through the extras screens.
 */
using System;
using System.IO;
using System.Xml.Linq;
using AvatarTennis.Logic.Stage;
using AvatarTennis.Sections;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Quasar.Audios;
using Quasar.GameUtils.Sections;
using Quasar.GameUtils.Storage;
using Quasar.GameUtils.XBLIG.CrossPromotion.Template;
using Quasar.Input;
using Xunit;

namespace AvatarTennis.Tests
{
    public class StartTests : GameDriver
    {
        [Fact]
        public void TheTitleScreenLeadsToTheMainMenuAndBack()
        {
            RunUntil<LogoSection>();
            Assert.Contains("Screen: Logo", output.ToString());

            Press(Buttons.A);
            RunUntil<MainMenuSection>();
            // Pressing A on pad One makes it the only registered player.
            Assert.Equal(new[] { PlayerIndex.One }, InputManager.PlayerIndices);
            Assert.Contains("Screen: MainMenu" + Environment.NewLine + "Focus: Exhibition", output.ToString());

            Press(Buttons.DPadDown);
            // In the trial the item below Exhibition is the purchase entry.
            Assert.EndsWith("Focus: Unlock full game" + Environment.NewLine, output.ToString());

            Press(Buttons.B);
            RunUntil<LogoSection>();
        }

        [Fact]
        public void BackOnTheTitleScreenAsksBeforeTheGameEnds()
        {
            RunUntil<LogoSection>();

            // B on the title screen opens the exit dialog, and a second B cancels it.
            Press(Buttons.B);
            Assert.EndsWith("Dialog: Exit | Do you want to quit Avatar Tennis? | OK/Cancel" + Environment.NewLine, output.ToString());
            Press(Buttons.B);
            Assert.False(game.IsFinished);

            // A on the title screen with the dialog open answers it: no game starts.
            Press(Buttons.B);
            Press(Buttons.DPadRight);
            // Right moves the dialog's focus from OK to Cancel.
            Assert.EndsWith("Focus: Cancel" + Environment.NewLine, output.ToString());
            Press(Buttons.A);
            Assert.False(game.IsFinished);
            // Choosing Cancel closes the dialog and leaves the title screen current, so the A
            // press did not start a game.
            Assert.IsType<LogoSection>(game.CurrentGameSection);

            Press(Buttons.B);
            // With focus back on OK, A confirms, and the game finishes.
            Press(Buttons.A);
            Assert.True(game.IsFinished);
        }

        [Fact]
        public void SettingsAreSavedAndLoadedBack()
        {
            ToMainMenu();
            // Left from Exhibition moves the focus to Extras.
            Press(Buttons.DPadLeft);
            Assert.EndsWith("Focus: Extras" + Environment.NewLine, output.ToString());
            Press(Buttons.A);
            RunUntil<ExtrasSection>();
            Press(Buttons.A);
            RunUntil<SettingsSection>();
            // The first Extras entry opens Settings, where sound volume starts at 80%.
            Assert.Contains("Screen: Settings" + Environment.NewLine + "Focus: Sound volume: 80%", output.ToString());

            // Right raises sound to 90%, Down moves to music, Left lowers music to the 40% checked
            // below, then Down and Right turn vibration off.
            Press(Buttons.DPadRight);
            Press(Buttons.DPadDown);
            Press(Buttons.DPadLeft);
            Press(Buttons.DPadDown);
            Press(Buttons.DPadRight);
            Assert.EndsWith("Focus: Vibration: Off" + Environment.NewLine, output.ToString());
            // Leaving Settings with B writes config.xml, which is read back below.
            Press(Buttons.B);
            RunUntil<ExtrasSection>();

            XElement general = XDocument.Load(Path.Combine(StorageManager.Folder, "config.xml")).Root.Element("General");
            // The volumes are compared to 3 decimal places.
            Assert.Equal(0.9f, (float)general.Attribute("soundVolume"), 3);
            Assert.Equal(0.4f, (float)general.Attribute("musicVolume"), 3);
            Assert.Equal("false", (string)general.Attribute("vibration"));

            Audio.SoundVolume = 1f;
            Gamepad.VibrationEnabled = true;
            // The values in memory are overwritten first, so the asserts prove that they came back
            // from the file.
            AvatarTennisConfig.LoadConfig();
            Assert.Equal(0.9f, Audio.SoundVolume, 3);
            Assert.False(Gamepad.VibrationEnabled);
        }

        [Fact]
        public void AnExhibitionIsChosenInTheMenusAndItsMatchStarts()
        {
            ToMainMenu();
            Press(Buttons.A);
            RunUntil<MatchTypeSelectSection>();
            // Match type opens with Singles focused.
            Assert.EndsWith("Screen: Match type" + Environment.NewLine + "Focus: Singles" + Environment.NewLine, output.ToString());
            Press(Buttons.A);
            RunUntil<PlayerSelectSection>();

            // Pad One picks its character, then the computer's; the match starts after a countdown.
            Press(Buttons.A);
            Press(Buttons.A);
            RunUntil<StadiumSelectSection>();
            Assert.EndsWith("Focus: Random" + Environment.NewLine, output.ToString());
            // Random is the default stadium choice.
            Press(Buttons.A);
            RunUntil<LoadingSection>();
            // The loading screen must appear before the stage section.
            RunUntil<StageSection>();
            Stage stage = CurrentStage;

            // Start pauses the match: the pause menu shows, and B resumes it.
            Press(Buttons.Start);
            Assert.True(stage.IsPaused);
            Assert.EndsWith("Screen: Pause" + Environment.NewLine + "Focus: Resume" + Environment.NewLine, output.ToString());
            Press(Buttons.B);
            // B on the pause menu resumes play.
            Assert.False(stage.IsPaused);
        }

        [Fact]
        public void TheExtrasScreensGoBackToTheExtras()
        {
            ToMainMenu();
            Press(Buttons.DPadLeft);
            Press(Buttons.A);
            RunUntil<ExtrasSection>();

            Press(Buttons.DPadRight);
            // Two Right presses from the first Extras entry reach Credits.
            Press(Buttons.DPadRight);
            Press(Buttons.A);
            RunUntil<CreditsSection>();
            Assert.EndsWith("Screen: Credits" + Environment.NewLine, output.ToString());
            Press(Buttons.B);
            RunUntil<ExtrasSection>();

            // The bonus content refuses codes in the trial and offers the purchase, which fails.
            Press(Buttons.DPadRight);
            Press(Buttons.A);
            RunUntil<CrossPromotionSection>();
            Press(Buttons.A);
            // Entering a code in the trial shows only an error.
            Assert.EndsWith("Dialog: Error | Bonus codes can only be entered in the full game. | OK" + Environment.NewLine, output.ToString());
            Press(Buttons.A);
            // Dismissing the error offers the purchase, which fails with the D'oh! dialog.
            Assert.Contains("Dialog: D'oh!", output.ToString());
            Press(Buttons.A);
            Press(Buttons.B);
            RunUntil<ExtrasSection>();
            // The section id confirms that Extras is current, not just its screen output.
            Assert.Equal(ExtendedGameState.Extras, game.CurrentGameSection.Id);
        }
    }
}
