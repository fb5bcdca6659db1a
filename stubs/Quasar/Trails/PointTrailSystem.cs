// SKELETON (generated from the inventory; to be filled in)
using System;
using Quasar.Global;

namespace Quasar.Trails
{
    public class PointTrailSystem : Quasar.Element
    {
        public PointTrail CreateTrail(Transform source) { throw new NotImplementedException(); }
        public static PointTrailSystem Load(string name) { throw new NotImplementedException(); }
        public void RemoveTrail(PointTrail trail) { throw new NotImplementedException(); }
    }
}
