/*
 * Runs the Loading game state: a StageLoader control does the loading while a 2D scene shows
 * loading visuals. initScenes starts the loader and builds that scene. When loading finishes, the
 * loaded section becomes the next game section after a delay and the game is started; a load error
 * is passed to BaseGame.ErrorFound. Dispose releases the loaded section if it was never handed
 * over.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;
using Quasar;
using Quasar.Scenes;
using Quasar.Meshes;
using Quasar.Elements;
using Quasar.Meshes.Text;
using Quasar.Language;
using Quasar.GUI;
using Quasar.Global;
using static Quasar.Global.Layout2D;
using Quasar.GameUtils.GUI;
using Quasar.GameUtils.Template;
using Quasar.GameUtils.Template.Controls;
using Quasar.GameUtils.Game;
using Quasar.GameUtils.Sections;
using Quasar.GameUtils.Logic.Mode;


using Quasar.Xml;



using Microsoft.Xna.Framework.Input.Touch;
using Quasar.GameUtils.Audio;
using Quasar.GameUtils.XBLIG.CrossPromotion;
using AvatarTennis.Template;
using AvatarTennis.Logic;
using AvatarTennis.Logic.Definition;
using AvatarTennis.Logic.Stage;


using AvatarTennis.Logic.Mode.Tennis;
using AvatarTennis.Items;
using AvatarTennis.Template.Controls;

namespace AvatarTennis.Sections
{
    class LoadingSection : GUISection
    {
        private AvatarTennis.Template.Controls.StageLoader loader;

        private Scene loadingScene;

        private LoadingItem loadingItem;
        /// <summary>
        /// The layout is built with empty strings and the extended template; the loader's events
        /// are subscribed before it is added, and the "Loading" song list starts as soon as the
        /// section is constructed.
        /// </summary>
        public LoadingSection()
            : base(ExtendedGameState.Loading, new Layout("", "", ExtendedGameTemplate.Template))
        {
            loader = new AvatarTennis.Template.Controls.StageLoader(Layout);
            loader.LoadFinished += OnFinishLoad;
            loader.LoadError += OnLoadError;
            Layout.AddControl(loader);
            XACTJukebox.Instance.StartSonglist("Loading");
        }

        void OnLoadError(Exception ex)
        {
            BaseGame.Instance.ErrorFound(ex);
        }

        void OnFinishLoad()
        {
            // After a delay of 3500, NextGameSection is set to the loaded section before StartGame
            // is called, so the game starts on the section that was just loaded.
            DelayedActionManager.AddAction(3500, () =>
                {
                    BaseGame.Instance.NextGameSection = loader.LoadedSection;
                    GameManager.CurrentGame.StartGame();
                });
        }

        protected override void initScenes()
        {
            base.initScenes();
            // Loading begins only after the base scenes are initialised, and before the loading
            // scene is built and added.
            loader.startLoading();
            loadingItem = new LoadingItem();
            loadingScene = new Scene2D();
            loadingScene.Add(new LoadingAvatarItem());
            loadingScene.Add(loadingItem);
            AddScene(loadingScene, true);
        }


        public override void MainLoop()
        {
            // Presence is set again on every pass of the main loop while this section runs.
            Quasar.GameUtils.Player.Player.SetPresence(GamerPresenceMode.TennisPractice);
            base.MainLoop();
        }

        public override void Dispose()
        {
            // The loaded section is disposed here only once loading has stopped, on success or on
            // error, and only when it is not the section now running (the match handed over). Any
            // failure while disposing it is swallowed so the section's own disposal still runs.
            if ((loader.LoadState == ELoadState.Ready || loader.LoadState == ELoadState.Error)
                && BaseGame.Instance.CurrentGameSection != loader.LoadedSection)
            {
                try
                {
                    if (loader.LoadedSection != null)
                        loader.LoadedSection.Dispose();
                }
                catch (Exception)
                {
                }
            }
            base.Dispose();
        }
    }
}
