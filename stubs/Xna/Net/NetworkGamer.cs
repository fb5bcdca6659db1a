// Stand-in for XNA's network gamer: a gamer of a session as one side of it sees them. Each side has its
// own gamer objects; the same gamer has the same id on every side.
using Microsoft.Xna.Framework.GamerServices;

namespace Microsoft.Xna.Framework.Net
{
    public class NetworkGamer : Gamer
    {
        internal NetworkGamer(byte id, string gamertag, bool isLocal)
        {
            Id = id;
            Gamertag = gamertag;
            IsLocal = isLocal;
        }

        internal byte Id { get; }

        public bool IsLocal { get; }
    }
}
