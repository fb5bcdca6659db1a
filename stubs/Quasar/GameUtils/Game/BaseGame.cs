// Stand-in for the engine's game: the section ids, switching sections, the extra sections that run
// beside the current one, the preload thread and one frame of the game (XNAGame runs it).
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using Microsoft.Xna.Framework;
using Quasar.GameUtils.Logic.Mode;
using Quasar.GameUtils.Sections;
using Quasar.Global;
using Quasar.Input;

namespace Quasar.GameUtils.Game
{
    public abstract class BaseGame : System.IDisposable
    {
        public const int MainMenuSectionId = 0;
        public const int LogoSectionId = 3;
        public const int StageSetupSectionId = 12;
        public const int LoadingStageSectionId = 13;
        public const int SettingsSectionId = 14;
        public const int ExtrasSectionId = 15;
        public const int CareerSectionId = 24;

        private static BaseGame instance;

        private readonly List<GameSection> extraSections = new List<GameSection>();
        private GameSection currentSection;
        private GameSection nextSection;
        private int nextSectionId;
        private bool hasNextSectionId;
        private System.Threading.Thread preloadThread;
        private ExceptionDispatchInfo preloadError;
        private bool finished;

        protected BaseGame(string containerName, bool b)
        {
            instance = this;
        }

        public static BaseGame Instance
        {
            get { return instance; }
        }

        public GameSection CurrentGameSection
        {
            get { return currentSection; }
        }

        /// <summary>The section to run from the next frame on (the last of this and NextGameSectionId wins).</summary>
        public GameSection NextGameSection
        {
            get { return nextSection; }
            set
            {
                nextSection = value;
                hasNextSectionId = false;
            }
        }

        /// <summary>The section to run from the next frame on, by id (GetSection makes it).</summary>
        public int NextGameSectionId
        {
            get { return nextSectionId; }
            set
            {
                nextSectionId = value;
                hasNextSectionId = true;
                nextSection = null;
            }
        }

        /// <summary>Frames run so far; the GUI tells a layout shown anew from one shown last frame.</summary>
        internal static long FrameCount { get; private set; }

        /// <summary>Set by FinishGame: the loop ends.</summary>
        internal bool IsFinished
        {
            get { return finished; }
        }

        /// <summary>Config, game, templates, the preload thread, then the title screen.</summary>
        internal void Start()
        {
            LoadConfig();
            InitGame();
            LoadTemplate();

            preloadThread = new System.Threading.Thread(Preload);
            preloadThread.IsBackground = true;
            preloadThread.Start();

            PlatformInterface.Instance.SignedOut += OnSignedOut;

            GoToMainScreen();
        }

        /// <summary>
        /// One frame: the clock, the platform, the pads, the delayed actions, a pending section
        /// switch, the sections' main loops and then their scenes.
        /// </summary>
        internal void Tick(float seconds)
        {
            if (preloadError != null)
            {
                ExceptionDispatchInfo error = preloadError;
                preloadError = null;
                error.Throw();
            }

            FrameCount++;
            Timer.DefaultTimer.Clock(seconds);

            PlatformInterface.Instance.Update();

            InputManager.Update(seconds);
            DelayedActionManager.Update();

            SwitchSection();
            MainLoop();
            GameManager.Update(seconds);

            foreach (GameSection section in extraSections.ToArray())
                section.UpdateScenes();
            if (currentSection != null)
                currentSection.UpdateScenes();
        }

        /// <summary>Renders the extra sections, then the current one.</summary>
        internal void Draw()
        {
            foreach (GameSection section in extraSections.ToArray())
                section.Render();
            if (currentSection != null)
                currentSection.Render();
        }

        protected void AddExtraSection(GameSection section)
        {
            if (extraSections.Contains(section))
                return;

            if (!section.IsInitialized)
                section.InitSection();
            extraSections.Add(section);
        }

        protected void RemoveExtraSection(GameSection section)
        {
            extraSections.Remove(section);
        }

        /// <summary>Storage is a folder per player here: there is no chosen device to forget.</summary>
        public void ClearStorageDevices()
        {
        }

        /// <summary>Disposes the current section; the extra sections belong to the game that added them.</summary>
        public virtual void Dispose()
        {
            if (currentSection != null)
            {
                currentSection.Dispose();
                currentSection = null;
            }

            extraSections.Clear();
        }

        /// <summary>A failure the game cannot go on from: it is reported and the game goes back to the title.</summary>
        public void ErrorFound(Exception ex)
        {
            Console.Error.WriteLine(ex);
            GoToMainScreen();
        }

        public void FinishGame()
        {
            finished = true;
        }

        /// <summary>A game makes the sections of its ids itself (its screens are built directly).</summary>
        public virtual GameSection GetSection(int sectionId)
        {
            throw new ArgumentOutOfRangeException("sectionId", sectionId, "No section has this id.");
        }

        public virtual void GoToMainScreen()
        {
            NextGameSectionId = LogoSectionId;
        }

        public virtual void InitGame()
        {
        }

        /// <summary>Whether a state is a menu, where a player leaving sends the game back to the title.</summary>
        protected virtual bool IsMenuState(int state)
        {
            return true;
        }

        /// <summary>Whether a player may sign in or out in a state without the game going back to the title.</summary>
        protected virtual bool IsSignInSafe(PlayerIndex playerIndex, int state)
        {
            return true;
        }

        public virtual void LoadConfig()
        {
        }

        /// <summary>Makes the section the current one; the one before is disposed.</summary>
        protected virtual void LoadSection(GameSection section, bool initSection)
        {
            GameSection previous = currentSection;
            currentSection = section;
            if (previous != null && previous != section)
                previous.Dispose();

            if (initSection && !section.IsInitialized)
                section.InitSection();
        }

        protected virtual void LoadTemplate()
        {
        }

        public virtual void MainLoop()
        {
            foreach (GameSection section in extraSections.ToArray())
                section.MainLoop();
            if (currentSection != null)
                currentSection.MainLoop();
        }

        /// <summary>Runs on the preload thread while the title screen shows.</summary>
        protected virtual void PreloadThings()
        {
        }

        /// <summary>Waits until the preload thread is done.</summary>
        public void WaitForPreloadFinish(bool b)
        {
            if (preloadThread != null)
                preloadThread.Join();
        }

        /// <summary>The art is blank placeholders that need no file: there is nothing to load ahead.</summary>
        protected void preloadAssetDir(string directory, bool b1, bool b2)
        {
        }

        private void Preload()
        {
            try
            {
                PreloadThings();
            }
            catch (Exception ex)
            {
                // Thrown again on the game loop's thread by the next frame.
                preloadError = ExceptionDispatchInfo.Capture(ex);
            }
        }

        private void SwitchSection()
        {
            if (hasNextSectionId)
            {
                hasNextSectionId = false;
                nextSection = GetSection(nextSectionId);
            }

            if (nextSection != null)
            {
                GameSection section = nextSection;
                nextSection = null;
                LoadSection(section, true);
            }
        }

        private void OnSignedOut(PlayerIndex playerIndex, ISignedInGamer gamer)
        {
            int state = currentSection != null ? currentSection.Id : LogoSectionId;
            bool menuOwner = InputManager.PlayerIndices.Contains(playerIndex);
            if (!IsSignInSafe(playerIndex, state) || (IsMenuState(state) && menuOwner))
                GoToMainScreen();
        }
    }
}
