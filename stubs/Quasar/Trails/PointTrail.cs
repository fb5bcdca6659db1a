// Stand-in for the engine's trail behind a moving point (drawn by its trail system; nothing is).
namespace Quasar.Trails
{
    public class PointTrail
    {
    }
}
