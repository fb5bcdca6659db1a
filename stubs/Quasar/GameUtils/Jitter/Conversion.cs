// Stand-in for the engine's Jitter helpers: conversions and the stadium collision mesh.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Jitter.Collision;
using Jitter.Collision.Shapes;
using Jitter.LinearMath;

namespace Quasar.GameUtils.Jitter
{
    /// <summary>
    /// The stadium collision mesh's art is missing, so "Walls" is built here as a plain enclosure.
    /// </summary>
    public static class Conversion
    {
        /// <summary>Half sizes of the enclosure (x across the court, z along it) and its height.</summary>
        private const float WallsHalfWidth = 11f;
        private const float WallsHalfLength = 18f;
        private const float WallsHeight = 8f;

        /// <summary>
        /// Four vertical walls standing on the ground around the court (10.97 x 23.78), with room
        /// to run behind the baselines and beside the doubles lines.
        /// </summary>
        public static TriangleMeshShape LoadCollisionMesh(string meshName)
        {
            if (meshName != "Walls")
            {
                throw new ArgumentException("No collision mesh named " + meshName, "meshName");
            }

            List<JVector> positions = new List<JVector>();
            foreach (float y in new float[] { 0f, WallsHeight })
            {
                positions.Add(new JVector(-WallsHalfWidth, y, -WallsHalfLength));
                positions.Add(new JVector(WallsHalfWidth, y, -WallsHalfLength));
                positions.Add(new JVector(WallsHalfWidth, y, WallsHalfLength));
                positions.Add(new JVector(-WallsHalfWidth, y, WallsHalfLength));
            }

            // Corner i at the bottom is i, at the top i + 4; each wall joins corner i to the next.
            List<TriangleVertexIndices> indices = new List<TriangleVertexIndices>();
            for (int i = 0; i < 4; i++)
            {
                int next = (i + 1) % 4;
                indices.Add(new TriangleVertexIndices(i, next, next + 4));
                indices.Add(new TriangleVertexIndices(i, next + 4, i + 4));
            }

            return new TriangleMeshShape(positions, indices);
        }

        /// <summary>The rotation of an orientation matrix (rows = the body's axes, as in XNA).</summary>
        public static Quaternion ToQuaternion(this JMatrix m)
        {
            Matrix rotation = new Matrix(m.M11, m.M12, m.M13, 0f,
                                         m.M21, m.M22, m.M23, 0f,
                                         m.M31, m.M32, m.M33, 0f,
                                         0f, 0f, 0f, 1f);
            return Quaternion.CreateFromRotationMatrix(rotation);
        }

        public static Vector3 ToXNAVector(this JVector v)
        {
            return new Vector3(v.X, v.Y, v.Z);
        }
    }
}
