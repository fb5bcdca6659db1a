// Stand-in for the engine's trail system: an element whose trails draw nothing, for any name.
using Quasar.Global;

namespace Quasar.Trails
{
    public class PointTrailSystem : Quasar.Element
    {
        public PointTrail CreateTrail(Transform source)
        {
            return new PointTrail();
        }

        public void RemoveTrail(PointTrail trail)
        {
        }

        public static PointTrailSystem Load(string name)
        {
            return new PointTrailSystem();
        }
    }
}
