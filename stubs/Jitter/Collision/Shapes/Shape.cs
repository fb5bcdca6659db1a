// Stand-in for the Jitter physics library (written from the game's callers): collision shapes.
using System;
using System.Collections.Generic;
using Jitter.LinearMath;

namespace Jitter.Collision.Shapes
{
    /// <summary>
    /// The form of a body, in the body's own space (centred on the body's position).
    /// </summary>
    public abstract class Shape
    {
        /// <summary>Local bounding box, as centre and half extents.</summary>
        internal JVector BoundsCenter;
        internal JVector BoundsHalf;

        /// <summary>Inertia tensor of the shape for a mass of 1.</summary>
        internal abstract JMatrix UnitInertia { get; }

        /// <summary>World bounding box for the given pose.</summary>
        internal void GetWorldBounds(JVector position, JMatrix orientation, out JVector min, out JVector max)
        {
            JVector center = JMatrix.Transform(this.BoundsCenter, orientation) + position;
            JVector half = JVector.Zero;
            for (int j = 0; j < 3; j++)
            {
                half[j] = Math.Abs(orientation.Row(0)[j]) * this.BoundsHalf.X
                        + Math.Abs(orientation.Row(1)[j]) * this.BoundsHalf.Y
                        + Math.Abs(orientation.Row(2)[j]) * this.BoundsHalf.Z;
            }

            min = JVector.Subtract(center, half);
            max = center + half;
        }
    }

    public class SphereShape : Shape
    {
        internal readonly float Radius;

        public SphereShape(float radius)
        {
            this.Radius = radius;
            this.BoundsHalf = new JVector(radius, radius, radius);
        }

        internal override JMatrix UnitInertia
        {
            get
            {
                float i = 0.4f * this.Radius * this.Radius;
                return JMatrix.Diagonal(i, i, i);
            }
        }
    }

    /// <summary>
    /// A box centred on the body: length along X, height along Y, width along Z (full sizes).
    /// </summary>
    public class BoxShape : Shape
    {
        internal readonly JVector HalfSize;

        public BoxShape(float length, float height, float width)
            : this(new JVector(length, height, width))
        {
        }

        public BoxShape(JVector size)
        {
            this.HalfSize = size * 0.5f;
            this.BoundsHalf = this.HalfSize;
        }

        internal override JMatrix UnitInertia
        {
            get
            {
                JVector s = this.HalfSize * 2f;
                return JMatrix.Diagonal((s.Y * s.Y + s.Z * s.Z) / 12f,
                                        (s.X * s.X + s.Z * s.Z) / 12f,
                                        (s.X * s.X + s.Y * s.Y) / 12f);
            }
        }
    }

    /// <summary>
    /// A fixed set of triangles in the body's space (walls and the like). Triangles collide on both
    /// faces. Only spheres collide with it.
    /// </summary>
    public class TriangleMeshShape : Shape
    {
        internal readonly JVector[] A, B, C, Normal, Min, Max;
        internal readonly int Count;

        /// <summary>
        /// Builds the mesh from vertex positions and triangles given as three indices into them.
        /// Triangles with no area are dropped.
        /// </summary>
        public TriangleMeshShape(List<JVector> positions, List<TriangleVertexIndices> indices)
        {
            int n = indices.Count;
            this.A = new JVector[n]; this.B = new JVector[n]; this.C = new JVector[n];
            this.Normal = new JVector[n]; this.Min = new JVector[n]; this.Max = new JVector[n];
            JVector lo = new JVector(float.MaxValue, float.MaxValue, float.MaxValue);
            JVector hi = new JVector(float.MinValue, float.MinValue, float.MinValue);
            foreach (TriangleVertexIndices t in indices)
            {
                JVector a = positions[t.I0], b = positions[t.I1], c = positions[t.I2];
                JVector normal = JVector.Cross(JVector.Subtract(b, a), JVector.Subtract(c, a));
                if (normal.LengthSquared() < 1e-16f) continue;

                int i = this.Count++;
                this.A[i] = a; this.B[i] = b; this.C[i] = c;
                this.Normal[i] = JVector.Normalize(normal);
                this.Min[i] = JVector.Min(a, JVector.Min(b, c));
                this.Max[i] = JVector.Max(a, JVector.Max(b, c));
                lo = JVector.Min(lo, this.Min[i]);
                hi = JVector.Max(hi, this.Max[i]);
            }

            if (this.Count == 0) lo = hi = JVector.Zero;

            this.BoundsCenter = (lo + hi) * 0.5f;
            this.BoundsHalf = JVector.Subtract(hi, lo) * 0.5f;
        }

        internal override JMatrix UnitInertia
        {
            get { return JMatrix.Identity; }
        }
    }
}
