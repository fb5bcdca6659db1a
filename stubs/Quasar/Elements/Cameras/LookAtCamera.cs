// Stand-in for the engine's look-at camera: a perspective camera at its element's position that
// looks at a target point.
using Microsoft.Xna.Framework;

namespace Quasar.Elements.Cameras
{
    public class LookAtCamera : Quasar.Elements.Camera
    {
        protected Vector3 target;

        public Vector3 Target
        {
            get { return target; }
            set { target = value; }
        }

        internal override Matrix View
        {
            get { return Matrix.CreateLookAt(Transform.WorldTranslation, target, Vector3.Up); }
        }

        public void SetViewportSize(float aspectRatio)
        {
            AspectRatio = aspectRatio;
        }

        public void SetViewportSize(float aspectRatio, float fieldOfView)
        {
            AspectRatio = aspectRatio;
            FieldOfView = fieldOfView;
        }

        public void SetViewportSize(float aspectRatio, float fieldOfView, float nearPlane, float farPlane)
        {
            AspectRatio = aspectRatio;
            FieldOfView = fieldOfView;
            NearPlane = nearPlane;
            FarPlane = farPlane;
        }
    }
}
