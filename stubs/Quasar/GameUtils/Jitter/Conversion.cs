// SKELETON (generated from the inventory; to be filled in)
using System;
using Microsoft.Xna.Framework;
using Jitter.Collision.Shapes;
using Jitter.LinearMath;

namespace Quasar.GameUtils.Jitter
{
    public static class Conversion
    {
        public static TriangleMeshShape LoadCollisionMesh(string meshName) { throw new NotImplementedException(); }
        public static Quaternion ToQuaternion(this JMatrix m) { throw new NotImplementedException(); }
        public static Vector3 ToXNAVector(this JVector v) { throw new NotImplementedException(); }
    }
}
