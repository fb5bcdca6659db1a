using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Xml.Linq;
using AvatarTennis.Logic.Mode.Tennis;
using AvatarTennis.Logic.Stage;
using AvatarTennis.Sections;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Quasar;
using Quasar.Audios;
using Quasar.GameUtils.Game;
using Quasar.GameUtils.Logic.Mode;
using Quasar.GameUtils.Sections;
using Quasar.GameUtils.Storage;
using Quasar.GameUtils.XBLIG.CrossPromotion.Template;
using Quasar.GameUtils.XBLIG.Game;
using Quasar.Input;
using Xunit;

namespace AvatarTennis.Tests
{
    /// <summary>
    /// The game started as Program starts it, its frames run without a window and pad One pressed
    /// through the input stand-in's state source. The game, the pads and the platform are global,
    /// so these tests share the platform tests' collection and never run beside them.
    /// </summary>
    [Collection("Platform")]
    public class StartTests : IDisposable
    {
        private const float Frame = 1f / 60f;

        private readonly HashSet<Buttons> held = new HashSet<Buttons>();
        private readonly StringWriter output = new StringWriter();
        private readonly TextWriter console = Console.Out;
        private readonly Func<PlayerIndex, GamePadState> devices = InputManager.StateSource;
        private readonly AvatarTennisGame game;

        public StartTests()
        {
            if (PlatformInterface.Instance == null)
                XBLIGPlatformInterface.Init(new SimpleXNAGame(1920, 1080, true, true, true, false, false));

            InputManager.StateSource = PadState;
            Console.SetOut(output);
            game = new AvatarTennisGame();
            game.Start();
        }

        public void Dispose()
        {
            Console.SetOut(console);
            InputManager.StateSource = devices;
            game.Dispose();
        }

        [Fact]
        public void TheTitleScreenLeadsToTheMainMenuAndBack()
        {
            RunUntil<LogoSection>();
            Assert.Contains("Screen: Logo", output.ToString());

            Press(Buttons.A);
            RunUntil<MainMenuSection>();
            Assert.Equal(new[] { PlayerIndex.One }, InputManager.PlayerIndices);
            Assert.Contains("Screen: MainMenu" + Environment.NewLine + "Focus: Exhibition", output.ToString());

            Press(Buttons.DPadDown);
            Assert.EndsWith("Focus: Unlock full game" + Environment.NewLine, output.ToString());

            Press(Buttons.B);
            RunUntil<LogoSection>();
        }

        [Fact]
        public void BackOnTheTitleScreenAsksBeforeTheGameEnds()
        {
            RunUntil<LogoSection>();

            Press(Buttons.B);
            Assert.EndsWith("Dialog: Exit | Do you want to quit Avatar Tennis? | OK/Cancel" + Environment.NewLine, output.ToString());
            Press(Buttons.B);
            Assert.False(game.IsFinished);

            // A on the title screen with the dialog open answers it: no game starts.
            Press(Buttons.B);
            Press(Buttons.DPadRight);
            Assert.EndsWith("Focus: Cancel" + Environment.NewLine, output.ToString());
            Press(Buttons.A);
            Assert.False(game.IsFinished);
            Assert.IsType<LogoSection>(game.CurrentGameSection);

            Press(Buttons.B);
            Press(Buttons.A);
            Assert.True(game.IsFinished);
        }

        [Fact]
        public void SettingsAreSavedAndLoadedBack()
        {
            ToMainMenu();
            Press(Buttons.DPadLeft);
            Assert.EndsWith("Focus: Extras" + Environment.NewLine, output.ToString());
            Press(Buttons.A);
            RunUntil<ExtrasSection>();
            Press(Buttons.A);
            RunUntil<SettingsSection>();
            Assert.Contains("Screen: Settings" + Environment.NewLine + "Focus: Sound volume: 80%", output.ToString());

            Press(Buttons.DPadRight);
            Press(Buttons.DPadDown);
            Press(Buttons.DPadLeft);
            Press(Buttons.DPadDown);
            Press(Buttons.DPadRight);
            Assert.EndsWith("Focus: Vibration: Off" + Environment.NewLine, output.ToString());
            Press(Buttons.B);
            RunUntil<ExtrasSection>();

            XElement general = XDocument.Load(Path.Combine(StorageManager.Folder, "config.xml")).Root.Element("General");
            Assert.Equal(0.9f, (float)general.Attribute("soundVolume"), 3);
            Assert.Equal(0.4f, (float)general.Attribute("musicVolume"), 3);
            Assert.Equal("false", (string)general.Attribute("vibration"));

            Audio.SoundVolume = 1f;
            Gamepad.VibrationEnabled = true;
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
            Assert.EndsWith("Screen: Match type" + Environment.NewLine + "Focus: Singles" + Environment.NewLine, output.ToString());
            Press(Buttons.A);
            RunUntil<PlayerSelectSection>();

            // Pad One picks its character, then the computer's; the match starts after a countdown.
            Press(Buttons.A);
            Press(Buttons.A);
            RunUntil<StadiumSelectSection>();
            Assert.EndsWith("Focus: Random" + Environment.NewLine, output.ToString());
            Press(Buttons.A);
            RunUntil<LoadingSection>();
            RunUntil<StageSection>();
            Stage stage = ((TennisGameData)GameManager.CurrentGame).Stage;

            // Start pauses the match: the pause menu shows, and B resumes it.
            Press(Buttons.Start);
            Assert.True(stage.IsPaused);
            Assert.EndsWith("Screen: Pause" + Environment.NewLine + "Focus: Resume" + Environment.NewLine, output.ToString());
            Press(Buttons.B);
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
            Assert.EndsWith("Dialog: Error | Bonus codes can only be entered in the full game. | OK" + Environment.NewLine, output.ToString());
            Press(Buttons.A);
            Assert.Contains("Dialog: D'oh!", output.ToString());
            Press(Buttons.A);
            Press(Buttons.B);
            RunUntil<ExtrasSection>();
            Assert.Equal(ExtendedGameState.Extras, game.CurrentGameSection.Id);
        }

        private GamePadState PadState(PlayerIndex index)
        {
            if (index != PlayerIndex.One)
                return new GamePadState();

            Buttons[] buttons = new Buttons[held.Count];
            held.CopyTo(buttons);
            return new GamePadState(Vector2.Zero, Vector2.Zero, 0f, 0f, buttons);
        }

        private void ToMainMenu()
        {
            RunUntil<LogoSection>();
            Press(Buttons.A);
            RunUntil<MainMenuSection>();
        }

        /// <summary>One frame with the button held, one with it let go.</summary>
        private void Press(Buttons button)
        {
            held.Add(button);
            game.Tick(Frame);
            held.Remove(button);
            game.Tick(Frame);
        }

        /// <summary>
        /// Runs frames until a section of that type is current and no longer fading: at least 10 s
        /// of game time, and up to 20 s of real time for work on other threads (loading a match).
        /// </summary>
        private T RunUntil<T>() where T : GameSection
        {
            Stopwatch clock = Stopwatch.StartNew();
            for (int i = 0; i < 600 || clock.Elapsed.TotalSeconds < 20; i++)
            {
                T section = game.CurrentGameSection as T;
                GUIFadeSection fading = section as GUIFadeSection;
                if (section != null && (fading == null || !fading.IsFading))
                    return section;

                game.Tick(Frame);
                if (i >= 600)
                    Thread.Sleep(10);
            }

            throw new Xunit.Sdk.XunitException("No " + typeof(T).Name + "; the section is " + game.CurrentGameSection);
        }
    }
}
