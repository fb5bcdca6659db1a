// Stand-in for the engine's game loop on MonoGame's Game: each update runs one frame of the game
// (BaseGame) with the frame's length; each draw clears the window and renders the sections, which
// draw nothing.
using Microsoft.Xna.Framework;
using Quasar.GameUtils.Game;

namespace Quasar
{
    public class XNAGame : Microsoft.Xna.Framework.Game
    {
        private BaseGame baseGame;

        /// <summary>Opens the window and runs the game until it finishes or the window is closed.</summary>
        public void Run(BaseGame game)
        {
            baseGame = game;
            Run();
            game.Dispose();
        }

        protected override void Initialize()
        {
            base.Initialize();
            baseGame.Start();
        }

        protected override void Update(GameTime gameTime)
        {
            baseGame.Tick((float)gameTime.ElapsedGameTime.TotalSeconds);
            if (baseGame.IsFinished)
                Exit();

            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);
            baseGame.Draw();
            base.Draw(gameTime);
        }
    }
}
