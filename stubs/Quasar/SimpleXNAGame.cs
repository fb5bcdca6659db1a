// SKELETON (generated from the inventory; to be filled in)
using System;

namespace Quasar
{
    public class SimpleXNAGame : Quasar.XNAGame
    {
        public SimpleXNAGame(int width, int height, bool b1, bool b2, bool b3, bool b4, bool b5) { throw new NotImplementedException(); }
    }
}
