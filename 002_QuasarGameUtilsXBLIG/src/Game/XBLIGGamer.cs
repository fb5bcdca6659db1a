using Microsoft.Xna.Framework.GamerServices;
using Quasar.GameUtils.Game;

namespace Quasar.GameUtils.XBLIG.Game
{
    /// <summary>
    /// Encapsulates an XNA gamer as a platform gamer.
    /// </summary>
    public class XBLIGGamer : IGamer
    {
        Gamer gamer;

        public XBLIGGamer(Gamer gamer)
        {
            this.gamer = gamer;
        }

        public Gamer Gamer
        {
            get { return gamer; }
        }
    }
}
