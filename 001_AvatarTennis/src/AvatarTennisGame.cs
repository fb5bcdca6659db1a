/*
 * Sets up the tennis game on top of BaseGame: it loads and saves the config, registers the
 * extended template, maps section ids to section objects and preloads assets. Each section load
 * first detaches the shared background section and lets the base class load the new one. It then
 * reattaches the background unless the new section id is one of the excluded ones. Persistent data
 * is updated once per frame ahead of the base loop, and the config is saved in Dispose before the
 * base class is torn down.
 */
using System;
using AvatarTennis.Logic;
using AvatarTennis.Sections;
using Microsoft.Xna.Framework;
using Quasar.GameUtils.Game;
using Quasar.GameUtils.Logic.Mode;
using Quasar.GameUtils.Sections;
using Quasar.GUI;
using Quasar.Language;
using Quasar.Meshes.Text;
using Quasar.GameUtils.XBLIG.Avatar;
using Microsoft.Xna.Framework.GamerServices;
using Quasar.Input;
using AvatarTennis.Scenes;
using Microsoft.Xna.Framework.Graphics;
using System.Threading;
using Quasar.Global;
using AvatarFarmOnline.Sections;
using Quasar.Render.Passes;
using AvatarTennis.Template;
using Quasar.Render;
using Quasar.GameUtils.XBLIG.CrossPromotion;

namespace AvatarTennis
{
    class AvatarTennisGame : BaseGame
    {
        public const string ContainerName = "AvatarTennisSave";

        public AvatarTennisGame()
            : base(ContainerName, true)
        {
           
        }

        public override void LoadConfig()
        {
            AvatarTennisConfig.LoadConfig();
        }

        public override void InitGame()
        {
            base.InitGame();

            CrossPromotionManager.Init();
        }

        public override void MainLoop()
        {
            // PersistentData can be null, in which case the update is skipped; when it is present
            // it runs before the base loop for that frame.
            if (GameManager.PersistentData != null)
                GameManager.PersistentData.Update();
            
            base.MainLoop();
        }

        protected override void LoadTemplate()
        {
            TemplateManager.Templates.AddTemplate(ExtendedGameTemplate.Template, new ExtendedGameTemplate());
        }

        protected override void LoadSection(GameSection section, bool initSection)
        {
            // Removing the background before the base load means every load starts without it, and
            // the switch below decides whether it is added back.
            if (BGSection.HasInstance)
                RemoveExtraSection(BGSection.Instance);

            base.LoadSection(section, initSection);

            switch (section.Id)
            {
                    // Ids 2 and 6, stage setup and the avatar debug state load with no background;
                    // every other id gets it.
                    case 2:
                    case 6:
                    case BaseGame.StageSetupSectionId:
                    case ExtendedGameState.DebugAvatar:
                    break;
                default:
                    AddExtraSection(BGSection.Instance);
                    break;
            }
        }

        protected override bool IsSignInSafe(Microsoft.Xna.Framework.PlayerIndex playerIndex, int state)
        {
            // Sign-in is only restricted during stage setup and stage loading; any other state
            // returns true.
            if (state != StageSetupSectionId && state != LoadingStageSectionId)
                return true;

            // During those two states the result is true only if a setup exists and doesn't
            // include this player. For example, a player outside a two-player setup gets true,
            // while a player inside it, or any player when there is no setup, gets false.
            IGameSetup setup = GameManager.CurrentSetup;
            if (setup != null && !setup.PlayerIndices.Contains(playerIndex))
                return true;

            return false;

        }

        protected override bool IsMenuState(int state)
        {
            // The listed states, including id 2, return false; every state not listed, unknown ids
            // included, counts as a menu state.
            switch (state)
            {
                case 2:
                case BaseGame.StageSetupSectionId:
                case LoadingStageSectionId:
                case ExtendedGameState.StadiumSelect:
                case ExtendedGameState.PlayerSelect:
                case ExtendedGameState.MatchResults:
                case ExtendedGameState.CareerTournamentResults:
                case ExtendedGameState.CareerTrainingMatchResults:
                    return false;

            }

            return true;
        }
        
        public override void GoToMainScreen()
        {
            // Going to the main screen restarts from the logo section rather than the main menu
            // id.
            NextGameSectionId = LogoSectionId;
        }
        
        public override GameSection GetSection(int sectionId)
        {
            // Each call builds a new section instance; ids not listed here are resolved by the
            // base class.
            switch (sectionId)
            {
                case LogoSectionId:
                    return new LogoSection();
                case MainMenuSectionId:
                    return new MainMenuSection();
                case LoadingStageSectionId:
                    return new LoadingSection();
                case SettingsSectionId:
                    return new SettingsSection();
                case CareerSectionId:
                    return new CareerSection();
                case ExtrasSectionId:
                    return new ExtrasSection();
                default:
                    return base.GetSection(sectionId);
            }
        }

        protected override void PreloadThings()
        {
            // The background scene is loaded and friend avatar descriptions are fetched while
            // BGScene.LockObject is held, so other code locking the same object waits until both
            // are done.
            lock (BGScene.LockObject)
            {
                Thread.Sleep(1000);
                AvatarDescriptionManager.GrabFriendDescriptions(8, 16);
                BGScene.LoadInstance();
            }

            // Asset folders are preloaded after the lock is released and before the base class
            // preload runs.
            preloadAssetDir("Shaders/", false, true);
            preloadAssetDir("Textures/GUI/", true, true);
            preloadAssetDir("Fonts/", false, true);
            preloadAssetDir("Textures/", false, true);
            preloadAssetDir("Textures/HUD/", true, true);
            preloadAssetDir("Textures/Particles/", false, true);
            preloadAssetDir("Textures/HowToPlay/", false, true);
            preloadAssetDir("Animations/", true, true);

            base.PreloadThings();
        }


        /// <summary>
        /// Shared through AntialiasPass. It is created on first access using the back buffer size
        /// at that moment, and the same instance is returned afterwards.
        /// </summary>
        static RenderPass2D aaPass;
        public static RenderPass2D AntialiasPass
        {
            get
            {
                if (aaPass == null)
                {
                    aaPass = new AntialiasRenderPass(Engine.BackBufferSize, 4);
                }
                return aaPass;
            }
        }
        public override void Dispose()
        {
            AvatarTennisConfig.SaveConfig();
            base.Dispose();
        }
    }
}
