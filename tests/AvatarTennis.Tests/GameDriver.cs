using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using AvatarTennis.Logic.Mode.Tennis;
using AvatarTennis.Logic.Stage;
using AvatarTennis.Sections;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Quasar;
using Quasar.GameUtils.Game;
using Quasar.GameUtils.Logic.Mode;
using Quasar.GameUtils.Sections;
using Quasar.GameUtils.XBLIG.Game;
using Quasar.Input;
using Xunit;

// The game's state is global (game manager, stage loader, signed-in gamers, the bought flag, saving,
// the default timer and the in-process sessions), so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AvatarTennis.Tests
{
    /// <summary>
    /// The game started as Program starts it, its frames run without a window and pad One pressed
    /// through the input stand-in's state source. The tests that derive from it drive the
    /// sections as a player would.
    /// </summary>
    public abstract class GameDriver : IDisposable
    {
        /// <summary>A frame of the game's loop: one stage step.</summary>
        protected const float Frame = GameManager.StageStep;

        protected readonly HashSet<Buttons> held = new HashSet<Buttons>();
        protected readonly StringWriter output = new StringWriter();
        private readonly TextWriter console = Console.Out;
        private readonly Func<PlayerIndex, GamePadState> devices = InputManager.StateSource;
        private protected readonly AvatarTennisGame game;

        protected GameDriver()
        {
            if (PlatformInterface.Instance == null)
                XBLIGPlatformInterface.Init(new SimpleXNAGame(1920, 1080, true, true, true, false, false));

            InputManager.StateSource = PadState;
            Console.SetOut(output);
            game = new AvatarTennisGame();
            game.Start();
        }

        /// <summary>Closes the game; a test that set the game as bought leaves it a trial again.</summary>
        public void Dispose()
        {
            Console.SetOut(console);
            InputManager.StateSource = devices;
            game.Dispose();
            Guide.SetBought(false);
        }

        private GamePadState PadState(PlayerIndex index)
        {
            if (index != PlayerIndex.One)
                return new GamePadState();

            Buttons[] buttons = new Buttons[held.Count];
            held.CopyTo(buttons);
            return new GamePadState(Vector2.Zero, Vector2.Zero, held.Contains(Buttons.LeftTrigger) ? 1f : 0f,
                held.Contains(Buttons.RightTrigger) ? 1f : 0f, buttons);
        }

        private protected static TennisPersistentGameData Data
        {
            get { return (TennisPersistentGameData)GameManager.PersistentData; }
        }

        private protected static Stage CurrentStage
        {
            get { return ((TennisGameData)GameManager.CurrentGame).Stage; }
        }

        protected string LastLine
        {
            get { return output.ToString().TrimEnd().Split(Environment.NewLine).Last(); }
        }

        protected void ToMainMenu()
        {
            RunUntil<LogoSection>();
            Press(Buttons.A);
            RunUntil<MainMenuSection>();
        }

        private protected void ToPlayerSelect(bool doubles)
        {
            ToMainMenu();
            Press(Buttons.A);
            RunUntil<MatchTypeSelectSection>();
            if (doubles)
                Press(Buttons.DPadDown);
            Press(Buttons.A);
            RunUntil<PlayerSelectSection>();
        }

        /// <summary>Pad One and the computer pick the first characters.</summary>
        private protected StadiumSelectSection ToStadiumSelect()
        {
            ToPlayerSelect(false);
            Press(Buttons.A);
            Press(Buttons.A);
            return RunUntil<StadiumSelectSection>();
        }

        /// <summary>Each button in turn: one frame held, one let go.</summary>
        protected void Press(params Buttons[] buttons)
        {
            foreach (Buttons button in buttons)
            {
                held.Add(button);
                game.Tick(Frame);
                held.Remove(button);
                game.Tick(Frame);
            }
        }

        /// <summary>
        /// Runs frames until a section of that type is current and no longer fading: at least 10 s
        /// of game time, and up to 20 s of real time for work on other threads (loading a match).
        /// </summary>
        private protected T RunUntil<T>() where T : GameSection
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
