// SKELETON (generated from the inventory; to be filled in)
using System;
using Quasar.Global;

namespace Quasar.Elements.Cameras
{
    public class BasicOrbitCamera : Quasar.Elements.Camera
    {
        public BasicOrbitCamera(Transform transform) { throw new NotImplementedException(); }
    }
}
