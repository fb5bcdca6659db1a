// SKELETON (generated from the inventory; to be filled in)
using System;
using Microsoft.Xna.Framework;

namespace Quasar.Elements.Cameras
{
    public class LookAtCamera : Quasar.Elements.Camera
    {
        protected Vector3 target;
        public Vector3 Target { get; set; }
        public void SetViewportSize(float aspectRatio) { throw new NotImplementedException(); }
        public void SetViewportSize(float aspectRatio, float fieldOfView) { throw new NotImplementedException(); }
        public void SetViewportSize(float aspectRatio, float fieldOfView, float nearPlane, float farPlane) { throw new NotImplementedException(); }
    }
}
