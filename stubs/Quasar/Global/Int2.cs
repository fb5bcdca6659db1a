// SKELETON (generated from the inventory; to be filled in)
using System;

namespace Quasar.Global
{
    public struct Int2
    {
        public Int2(int xy) { throw new NotImplementedException(); }
        public Int2(int x, int y) { throw new NotImplementedException(); }
        public int X;
        public int Y;
    }
}
