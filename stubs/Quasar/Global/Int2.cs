// Stand-in for the engine's pair of ints.
namespace Quasar.Global
{
    public struct Int2
    {
        public int X;
        public int Y;

        public Int2(int xy)
        {
            X = Y = xy;
        }

        public Int2(int x, int y)
        {
            X = x;
            Y = y;
        }
    }
}
