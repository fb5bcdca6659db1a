// Stand-in for the engine's orbit camera: a perspective camera that looks at the point it orbits,
// from a few units in front of it.
using Microsoft.Xna.Framework;
using Quasar.Global;

namespace Quasar.Elements.Cameras
{
    public class BasicOrbitCamera : Quasar.Elements.Camera
    {
        private const float Distance = 3f;

        private readonly Transform center;

        public BasicOrbitCamera(Transform transform)
        {
            center = transform;
        }

        internal override Matrix View
        {
            get { return Matrix.CreateLookAt(center.Translation + Vector3.Backward * Distance, center.Translation, Vector3.Up); }
        }
    }
}
