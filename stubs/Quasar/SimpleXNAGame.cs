// Stand-in for the engine's ready-made game window: a back buffer of the game's size (scaled down
// to fit a smaller display) and the loop's settings.
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Quasar.Global;

namespace Quasar
{
    public class SimpleXNAGame : Quasar.XNAGame
    {
        private readonly GraphicsDeviceManager graphics;
        private readonly int width;
        private readonly int height;

        /// <summary>
        /// fixedStep: fixed time step; verticalSync: wait for the display's refresh; resizable:
        /// the player may resize the window; fullScreen; mouseVisible.
        /// </summary>
        public SimpleXNAGame(int width, int height, bool fixedStep, bool verticalSync, bool resizable, bool fullScreen, bool mouseVisible)
        {
            this.width = width;
            this.height = height;

            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = width;
            graphics.PreferredBackBufferHeight = height;
            graphics.SynchronizeWithVerticalRetrace = verticalSync;
            graphics.IsFullScreen = fullScreen;

            IsFixedTimeStep = fixedStep;
            // A fixed frame is one stage step long, so the match sees every press of a frame.
            TargetElapsedTime = TimeSpan.FromSeconds(Quasar.GameUtils.Logic.Mode.GameManager.StageStep);
            IsMouseVisible = mouseVisible;
            Window.AllowUserResizing = resizable;
        }

        protected override void Initialize()
        {
            DisplayMode display = GraphicsAdapter.DefaultAdapter.CurrentDisplayMode;
            float scale = Math.Min(1f, Math.Min((float)display.Width / width, (float)display.Height / height));
            graphics.PreferredBackBufferWidth = (int)(width * scale);
            graphics.PreferredBackBufferHeight = (int)(height * scale);
            graphics.ApplyChanges();

            Engine.BackBufferSize = new Int2(graphics.PreferredBackBufferWidth, graphics.PreferredBackBufferHeight);

            base.Initialize();
        }
    }
}
