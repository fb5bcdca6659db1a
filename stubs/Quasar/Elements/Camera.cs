// SKELETON (generated from the inventory; to be filled in)
using System;
using Microsoft.Xna.Framework;

namespace Quasar.Elements
{
    public class Camera : Quasar.Element
    {
        public static void TransformProjections(Camera from, Camera to, Vector3 position, out Vector3 result) { throw new NotImplementedException(); }
    }
}
