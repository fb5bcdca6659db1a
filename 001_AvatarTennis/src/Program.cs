using Quasar.Global;
using Quasar;
using Quasar.GameUtils.XBLIG.Game;

namespace AvatarTennis
{
    /// <summary>
    /// The main class.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            // A 1920 by 1080 game; the meaning of the boolean flags is set by SimpleXNAGame.
            XNAGame game = new SimpleXNAGame(1920, 1080, true, true, true, false, false);
            
            // The platform interface is initialised with the game before Run starts the main game.
            XBLIGPlatformInterface.Init(game);
            game.Run(new AvatarTennisGame());
        }
    }
}
