/*
 * Runs a match and its pause menu. The constructor turns saving off, builds the pause layout with
 * Resume and Exit, and subscribes to stage-finished and point-start events; Dispose turns saving
 * back on and frees the scenes. InitScenes must be called before InitRenderProcesses, because the
 * render chain uses the stage, HUD and layout scenes: the stage scene goes through the antialias
 * pass into a final scene, which is drawn with the HUD and pause layout in a 2D pass. MainLoop
 * fades the music, pauses on Start, a disconnected pad or the system guide, and resumes by itself
 * when the guide closes. Trial copies are paused once enough games are played.
 */
using System;

using Quasar.GameUtils.Sections;
using Quasar.GUI;
using Quasar.Input;
using Microsoft.Xna.Framework;
using AvatarTennis.Scenes;
using AvatarTennis.Logic.Stage;
using Quasar.Render;
using AvatarTennis.Logic;
using Quasar.GUI.Controls;
using AvatarTennis.Template;
using Quasar.Scenes;
using Quasar.Global;
using Quasar.GameUtils.Game;
using Quasar.Language;
using static AvatarTennis.Logic.Enums;
using Quasar.GameUtils.Storage;
using AvatarTennis.Template.Controls;
using Quasar.GameUtils.Audio;
using Quasar.GameUtils.Logic.Mode;
using AvatarTennis.Logic.Mode.Tennis;
using AvatarTennis.Logic.Mode;
using Quasar.Render.Sorters;

namespace AvatarTennis.Sections
{
    class StageSection : GameSection
    {
        StageScene stageScene;
        HUDScene HUDScene;
        Scene layoutScene;

        Stage stage;

        Layout pauseLayout;
        FinalScene finalPP;

        Group pauseGroup;
        /// <summary>
        /// Volume that MainLoop eases the jukebox toward on each frame.
        /// </summary>
        float musicTargetVolume = 1.0f;

        /// <summary>
        /// Remembers why the stage was paused: a trial pause keeps asking until the player buys or
        /// exits, and a guide pause resumes by itself once the guide closes.
        /// </summary>
        bool trialCausedPause = false;
        bool guideCausedPause = false;

        /// <summary>
        /// Previous frame's playable state, so the songlist starts only on the frame play begins.
        /// </summary>
        bool wasInPlayableState = false;

        public StageSection(Stage stage)
            : base(ExtendedGameState.Playing)
        {
            StorageManager.Instance.SaveEnabled = false;

            GameManager.CurrentGame.OnStageFinished += new Action<IGameData>(OnStageFinished);

            this.stage = stage;

            pauseLayout = new Layout("Pause", "PAUSE_TITLE".Translate(), ExtendedGameTemplate.Template);

            pauseGroup = new Group(pauseLayout);
            pauseGroup.SetId("CommonGroup");
            pauseGroup.OnCancel += delegate(Group g, Microsoft.Xna.Framework.PlayerIndex p)
            {
                Resume();
                return true;
            };
            Quasar.GUI.Controls.GroupControls.Button resumeButton = pauseLayout.AddButton(pauseGroup, "Resume", "RESUME_GAME".Translate(), delegate(Quasar.GUI.Controls.GroupControls.Button b, Microsoft.Xna.Framework.PlayerIndex p) { Resume(); });
            pauseLayout.AddButton(pauseGroup, "Exit", "EXIT".Translate(), OnExit);
            pauseLayout.AddControl(pauseGroup);
            pauseGroup.ActiveControl = resumeButton;

            ButtonInstructions instructions = new ButtonInstructions(pauseLayout);
            instructions.AddInstructions(InputManager.MenuInputCodes.Accept, "OK".Translate());
            instructions.AddInstructions(InputManager.MenuInputCodes.Cancel, "BACK".Translate());
            pauseLayout.AddControl(instructions);
            pauseLayout.OnCancel += new System.Func<Layout, PlayerIndex, bool>(OnResume);

            stage.PointLogic.OnPointStart += new Action(PointLogic_OnPointStart);
        }

        void PointLogic_OnPointStart()
        {
            if (Quasar.GameUtils.Game.PlatformInterface.Instance.IsTrial)
            {
                // In a trial the sum of both teams' GetSetScore values is checked at the start of
                // each point; at 4 or more (for example 3 and 1) the stage pauses and the trial
                // prompt is shown.
                int points = stage.MatchLogic.GetSetScore(Team.Home) + stage.MatchLogic.GetSetScore(Team.Away);

                if (points >= 4)
                {
                    trialCausedPause = true;
                    // If the guide or another dialog is showing now, MainLoop shows the prompt
                    // later, while trialCausedPause is still set.
                    if (!Quasar.GameUtils.Game.PlatformInterface.Instance.IsGuideVisible && !pauseLayout.IsDialogShown) ShowTrialDialog();
                    
                    stage.Pause();
                }
            }
        }

        void ShowTrialDialog()
        {
            pauseLayout.ShowDialog(LanguageManager.Texts["TRIAL_ENDED_TITLE"], LanguageManager.Texts["TRIAL_ENDED"], DialogOptions.YesNo, 500, OnTrialModeDialog);
        }

        void OnTrialModeDialog(DialogResult result, PlayerIndex whoPressed)
        {
            // Selection1 is the Yes option: try to buy; any other answer ends the match.
            if (result == DialogResult.Selection1) Quasar.GameUtils.Game.PlatformInterface.Instance.TryBuy(whoPressed, pauseLayout);
            else ForceExit();
        }

        void Resume()
        {
            // While the trial pause holds and the guide is open, resume is refused; otherwise the
            // Start player's forced menu input is cleared before play goes on.
            if (trialCausedPause && Quasar.GameUtils.Game.PlatformInterface.Instance.IsGuideVisible) return;
            trialCausedPause = false;

            InputManager.ClearForcedPlayerIndex();
            stage.Resume();
        }

        void Retry()
        {
            Quasar.GameUtils.Game.BaseGame.Instance.NextGameSectionId = ExtendedGameState.Loading;
        }

        bool OnResume(Layout layout, PlayerIndex whoPressed)
        {
            Resume();
            return true;
        }

        public override void InitSection()
        {
            base.InitSection();
        }

        public void InitScenes()
        {
            stageScene = new StageScene(stage);
            // The stage scene's camera is passed to the HUD, so both draw from the same view.
            AddScene(stageScene, true);

            HUDScene = new HUDScene(stage, stageScene.Camera);
            AddScene(HUDScene);

            layoutScene = new LayoutScene(pauseLayout);
            AddScene(layoutScene);
        }

        public void InitRenderProcesses()
        {
            initRenderProcesses();
        }

        protected override void initScenes()
        {
        }

        protected override void initRenderProcesses()
        {
            // The shared antialias pass is cleared before the stage scene is added, and cleared
            // again in Dispose.
            AvatarTennisGame.AntialiasPass.Clear();
            AvatarTennisGame.AntialiasPass.addSource(stageScene);
            AddExtraRenderProcess(new RenderProcess(AvatarTennisGame.AntialiasPass));

            finalPP = new FinalScene(stageScene.Camera, AvatarTennisGame.AntialiasPass.RenderTarget, stage);
            AddScene(finalPP);

            // Assigned through the field; the lines below reach the same pass through the
            // MainRenderPass property.
            mainRenderPass = new RenderPass2D();

            MainRenderPass.addSource(finalPP, SimpleSorter.Instance);
            MainRenderPass.addSource(HUDScene, SimpleSorter.Instance);
            MainRenderPass.addSource(layoutScene, SimpleSorter.Instance);
        }

        private void OnExit(Quasar.GUI.Controls.GroupControls.Button buttonPressed, PlayerIndex whoPressed)
        {
            // Exit asks for confirmation; only a Yes ends the match.
            pauseLayout.ShowDialog("EXIT".Translate(), "EXIT_STAGE_PROMPT".Translate(), DialogOptions.YesNo, OnExitConfirm);
        }

        void OnExitConfirm(DialogResult result, PlayerIndex whoPressed)
        {
            if (result == DialogResult.Selection1)
            {
                ForceExit();
            }
        }

        void ForceExit()
        {
            InputManager.ClearForcedPlayerIndex();

            GameManager.CurrentGame.FinishStage();
            // Exhibition games return to the main menu and every other mode returns to the career
            // screen. Persistent data must be tennis data, otherwise the cast gives null and this
            // throws.
            switch ((GameManager.PersistentData as TennisPersistentGameData).GameMode)
            {
                case GameMode.Exhibition:
                    BaseGame.Instance.NextGameSection = new MainMenuSection();
                    break;
                default:
                    BaseGame.Instance.NextGameSection = new CareerSection();
                    break;
            }
        }

        void OnStageFinished(IGameData data)
        {
            // Music stops only when game data is passed, but the results section follows in every
            // case.
            if (data != null) XACTJukebox.Instance.Stop();

            BaseGame.Instance.NextGameSection = new MatchResultsSection();
        }

        public override void MainLoop()
        {
            // Starts the game songlist only on the frame the stage turns playable.
            if (stage.IsInPlayableState && !wasInPlayableState)
            {
                XACTJukebox.Instance.StartSonglist("Game");
            }
            wasInPlayableState = stage.IsInPlayableState;

            // Moves the volume 2.5% of the remaining gap toward the target each frame, so pausing
            // fades the music instead of cutting it.
            XACTJukebox.Instance.Volume = GameMath.Interpolate(XACTJukebox.Instance.Volume, musicTargetVolume, 0.025f);

            HUDScene.Enabled = !stage.IsPaused;

            switch (stage.StageState)
            {
                case StageState.Paused:
                    musicTargetVolume = 0;
                    // Once the guide that caused the pause has closed, play resumes without input;
                    // otherwise the pause menu takes input.
                    if (guideCausedPause && !Quasar.GameUtils.Game.PlatformInterface.Instance.IsGuideVisible)
                    {
                        guideCausedPause = false;
                        Resume();
                    }
                    else pauseLayout.Update();

                    if (trialCausedPause && Quasar.GameUtils.Game.PlatformInterface.Instance.IsTrial && !pauseLayout.IsDialogShown)
                    {
                        ShowTrialDialog();
                    }

                    break;
                default:
                    if (stage.MatchState == Stage.MatchStates.Playing || stage.MatchState == Stage.MatchStates.Intro)
                    {
                        // Full volume during play and the intro, lower volume during point-end and
                        // other states.
                        musicTargetVolume = 1;
                    }
                    else
                    {
                        musicTargetVolume = 0.54f;
                    }

                    foreach (Player p in stage.Players)
                    {
                        // Only local players are checked; each one's own pad decides.
                        if (!(p is LocalPlayer)) continue;
                        LocalPlayer local = p as LocalPlayer;

                        if (!Gamepad.Instance(local.Owner).Connected)
                        {
                            guideCausedPause = false;
                            stage.Pause();
                        }

                        if (InputManager.MenuStart(local.Owner))
                        {
                            guideCausedPause = false;
                            // The pause menu then answers only to the player who pressed Start,
                            // until Resume clears it.
                            InputManager.SetForcedPlayerIndex(local.Owner);
                            stage.Pause();
                        }
                    }

                    // Runs after the player checks, so an open guide marks the pause as
                    // guide-caused even if a player also paused this frame.
                    if (Quasar.GameUtils.Game.PlatformInterface.Instance.IsGuideVisible)
                    {
                        guideCausedPause = true;
                        stage.Pause();
                    }
                    break;
            }

            // The pause layout is drawn only while the stage is paused.
            layoutScene.Enabled = stage.IsPaused;
        }

        public override void Dispose()
        {
            StorageManager.Instance.SaveEnabled = true;
            XACTJukebox.Instance.Volume = 1;

            if (GameManager.CurrentGame != null)
            {
                // Removing a new delegate to the same method and target unsubscribes the handler
                // added in the constructor.
                GameManager.CurrentGame.OnStageFinished -= new Action<IGameData>(OnStageFinished);
            }

            if (stageScene != null) stageScene.Dispose();
            stageScene = null;

            if (HUDScene != null) HUDScene.Dispose();
            AvatarTennisGame.AntialiasPass.Clear();
            HUDScene = null;

            stage = null;

            base.Dispose();

            // Runs a full collection, waits for finalizers, then collects again so objects freed
            // by those finalizers are reclaimed before the next section.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }
    }
}
