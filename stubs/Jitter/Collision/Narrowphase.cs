// Stand-in for the Jitter physics library (written from the game's callers): contact geometry.
using System;
using System.Collections.Generic;
using Jitter.Collision.Shapes;
using Jitter.Dynamics;
using Jitter.LinearMath;

namespace Jitter.Collision
{
    /// <summary>One point where two bodies touch. Normal is a unit vector from body 1 to body 2.</summary>
    internal struct ContactPoint
    {
        public JVector Point;
        public JVector Normal;
        public float Penetration;
    }

    /// <summary>
    /// Contacts of overlapping bodies (sphere-box, sphere-mesh, box-box) and the swept test that
    /// moves a sphere up to the time it first touches a box or a mesh triangle.
    /// </summary>
    internal static class Narrowphase
    {
        /// <summary>A swept sphere stops this far (metres) from the surface it reaches.</summary>
        internal const float SweepStop = 2.5e-5f;

        /// <summary>A touching sphere hits only when it closes faster than this (m/s).</summary>
        internal const float TouchSpeed = 1e-3f;

        private const float BoxTolerance = 1e-5f;

        /// <summary>A box (A = half size) or a triangle (A, B, C, face normal N).</summary>
        private struct Prim
        {
            public bool IsBox;
            public JVector A, B, C, N;
        }

        private static JVector ToLocal(JVector point, JVector position, JMatrix orientation)
        {
            return JMatrix.TransposedTransform(JVector.Subtract(point, position), orientation);
        }

        private static JVector ToWorld(JVector local, JVector position, JMatrix orientation)
        {
            return JMatrix.Transform(local, orientation) + position;
        }

        // ---- closest points -------------------------------------------------------------------

        /// <summary>
        /// Signed distance from p to the primitive (negative inside a box), the closest surface
        /// point q and the unit direction n from q towards p.
        /// </summary>
        private static float Distance(ref Prim prim, JVector p, out JVector q, out JVector n)
        {
            JVector h = prim.A;
            q = prim.IsBox
                ? new JVector(Math.Clamp(p.X, -h.X, h.X), Math.Clamp(p.Y, -h.Y, h.Y), Math.Clamp(p.Z, -h.Z, h.Z))
                : ClosestOnTriangle(p, prim.A, prim.B, prim.C);
            JVector diff = JVector.Subtract(p, q);
            float d2 = diff.LengthSquared();
            if (d2 > 1e-14f)
            {
                float d = (float)Math.Sqrt(d2);
                n = diff * (1f / d);
                return d;
            }

            if (!prim.IsBox)
            {
                // On the triangle: the face normal on the side of p.
                n = JVector.Dot(JVector.Subtract(p, prim.A), prim.N) >= 0 ? prim.N : prim.N * -1f;
                return 0;
            }

            // Inside (or on) the box: leave through the nearest face.
            int axis = 0;
            for (int i = 1; i < 3; i++)
            {
                if (h[i] - Math.Abs(p[i]) < h[axis] - Math.Abs(p[axis])) axis = i;
            }

            float sign = p[axis] >= 0 ? 1f : -1f;
            n = JVector.Zero;
            n[axis] = sign;
            q[axis] = sign * h[axis];
            return Math.Abs(p[axis]) - h[axis];
        }

        /// <summary>The point of triangle abc closest to p (by its Voronoi regions).</summary>
        private static JVector ClosestOnTriangle(JVector p, JVector a, JVector b, JVector c)
        {
            JVector ab = JVector.Subtract(b, a), ac = JVector.Subtract(c, a), ap = JVector.Subtract(p, a);
            float d1 = JVector.Dot(ab, ap), d2 = JVector.Dot(ac, ap);
            if (d1 <= 0 && d2 <= 0) return a;

            JVector bp = JVector.Subtract(p, b);
            float d3 = JVector.Dot(ab, bp), d4 = JVector.Dot(ac, bp);
            if (d3 >= 0 && d4 <= d3) return b;

            float vc = d1 * d4 - d3 * d2;
            if (vc <= 0 && d1 >= 0 && d3 <= 0) return a + ab * (d1 / (d1 - d3));

            JVector cp = JVector.Subtract(p, c);
            float d5 = JVector.Dot(ab, cp), d6 = JVector.Dot(ac, cp);
            if (d6 >= 0 && d5 <= d6) return c;

            float vb = d5 * d2 - d1 * d6;
            if (vb <= 0 && d2 >= 0 && d6 <= 0) return a + ac * (d2 / (d2 - d6));

            float va = d3 * d6 - d5 * d4;
            if (va <= 0 && d4 - d3 >= 0 && d5 - d6 >= 0)
            {
                return b + JVector.Subtract(c, b) * ((d4 - d3) / ((d4 - d3) + (d5 - d6)));
            }

            float denom = 1f / (va + vb + vc);
            return a + ab * (vb * denom) + ac * (vc * denom);
        }

        private static Prim Triangle(TriangleMeshShape mesh, int i)
        {
            return new Prim { A = mesh.A[i], B = mesh.B[i], C = mesh.C[i], N = mesh.Normal[i] };
        }

        internal static bool Overlaps(JVector min1, JVector max1, JVector min2, JVector max2)
        {
            return min1.X <= max2.X && min2.X <= max1.X && min1.Y <= max2.Y && min2.Y <= max1.Y
                && min1.Z <= max2.Z && min2.Z <= max1.Z;
        }

        // ---- contacts of overlapping bodies ---------------------------------------------------

        /// <summary>Adds the contacts of two bodies that touch or overlap now.</summary>
        internal static void Collide(RigidBody body1, RigidBody body2, List<ContactPoint> result)
        {
            if (body1.Shape is SphereShape && !(body2.Shape is SphereShape))
            {
                SphereContacts(body1, body2, true, result);
            }
            else if (body2.Shape is SphereShape && !(body1.Shape is SphereShape))
            {
                SphereContacts(body2, body1, false, result);
            }
            else if (body1.Shape is BoxShape && body2.Shape is BoxShape)
            {
                BoxBox(body1, body2, result);
            }
        }

        private static void SphereContacts(RigidBody sphere, RigidBody other, bool sphereFirst,
                                           List<ContactPoint> result)
        {
            float r = ((SphereShape)sphere.Shape).Radius;
            JVector p = ToLocal(sphere.Position, other.Position, other.Orientation);
            int start = result.Count;
            BoxShape box = other.Shape as BoxShape;
            TriangleMeshShape mesh = other.Shape as TriangleMeshShape;
            if (box != null)
            {
                Prim prim = new Prim { IsBox = true, A = box.HalfSize };
                AddSphereContact(ref prim, p, r, sphere, other, sphereFirst, start, result);
            }
            else if (mesh != null)
            {
                JVector ext = new JVector(r, r, r);
                JVector lo = JVector.Subtract(p, ext), hi = p + ext;
                for (int i = 0; i < mesh.Count; i++)
                {
                    if (Overlaps(lo, hi, mesh.Min[i], mesh.Max[i]))
                    {
                        Prim prim = Triangle(mesh, i);
                        AddSphereContact(ref prim, p, r, sphere, other, sphereFirst, start, result);
                    }
                }
            }
        }

        /// <summary>
        /// Adds a contact when the sphere overlaps the primitive. Contacts on a mesh that face the
        /// same way (neighbouring triangles) are merged into the deepest one.
        /// </summary>
        private static void AddSphereContact(ref Prim prim, JVector p, float r, RigidBody sphere, RigidBody other,
                                             bool sphereFirst, int start, List<ContactPoint> result)
        {
            JVector q, n;
            float d = Distance(ref prim, p, out q, out n) - r;
            if (d > 0) return;

            JVector normal = JMatrix.Transform(n, other.Orientation);
            ContactPoint c = new ContactPoint
            {
                Point = ToWorld(q, other.Position, other.Orientation),
                Normal = sphereFirst ? normal * -1f : normal,
                Penetration = -d,
            };
            for (int i = start; i < result.Count; i++)
            {
                if (JVector.Dot(result[i].Normal, c.Normal) > 0.99f)
                {
                    if (c.Penetration > result[i].Penetration) result[i] = c;
                    return;
                }
            }

            result.Add(c);
        }

        /// <summary>
        /// Separating axis test over the 15 axes of two boxes. The contact points are the corners
        /// of each box inside the other (or the middle of the two deepest features when none is).
        /// </summary>
        private static void BoxBox(RigidBody body1, RigidBody body2, List<ContactPoint> result)
        {
            JVector h1 = ((BoxShape)body1.Shape).HalfSize, h2 = ((BoxShape)body2.Shape).HalfSize;
            JMatrix o1 = body1.Orientation, o2 = body2.Orientation;
            JVector d = JVector.Subtract(body2.Position, body1.Position);
            float best = float.MaxValue;
            JVector normal = JVector.Zero;

            bool TestAxis(JVector axis, bool edge)
            {
                float r1 = 0, r2 = 0;
                for (int i = 0; i < 3; i++)
                {
                    r1 += h1[i] * Math.Abs(JVector.Dot(o1.Row(i), axis));
                    r2 += h2[i] * Math.Abs(JVector.Dot(o2.Row(i), axis));
                }

                float dist = JVector.Dot(d, axis);
                float overlap = r1 + r2 - Math.Abs(dist);
                if (overlap < -BoxTolerance) return false;

                // Edge axes win only when clearly shallower, so resting faces keep face normals.
                if (edge ? overlap < best * 0.95f - 1e-4f : overlap < best)
                {
                    best = overlap;
                    normal = dist < 0 ? axis * -1f : axis;
                }

                return true;
            }

            for (int i = 0; i < 3; i++)
            {
                if (!TestAxis(o1.Row(i), false) || !TestAxis(o2.Row(i), false)) return;
            }

            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    JVector axis = JVector.Cross(o1.Row(i), o2.Row(j));
                    float len2 = axis.LengthSquared();
                    if (len2 > 1e-6f && !TestAxis(axis * (1f / (float)Math.Sqrt(len2)), true)) return;
                }
            }

            int start = result.Count;
            AddCornersInside(body2, h2, body1, h1, normal, best, result);
            AddCornersInside(body1, h1, body2, h2, normal, best, result);
            if (result.Count == start)
            {
                JVector s1 = Support(body1, h1, normal), s2 = Support(body2, h2, normal * -1f);
                result.Add(new ContactPoint { Point = (s1 + s2) * 0.5f, Normal = normal, Penetration = best });
            }
        }

        private static void AddCornersInside(RigidBody corners, JVector hc, RigidBody box, JVector hb,
                                             JVector normal, float penetration, List<ContactPoint> result)
        {
            for (int k = 0; k < 8; k++)
            {
                JVector local = new JVector((k & 1) == 0 ? -hc.X : hc.X, (k & 2) == 0 ? -hc.Y : hc.Y,
                                            (k & 4) == 0 ? -hc.Z : hc.Z);
                JVector world = ToWorld(local, corners.Position, corners.Orientation);
                JVector inBox = ToLocal(world, box.Position, box.Orientation);
                if (Math.Abs(inBox.X) <= hb.X + 1e-4f && Math.Abs(inBox.Y) <= hb.Y + 1e-4f
                    && Math.Abs(inBox.Z) <= hb.Z + 1e-4f)
                {
                    result.Add(new ContactPoint { Point = world, Normal = normal, Penetration = penetration });
                }
            }
        }

        private static JVector Support(RigidBody body, JVector h, JVector direction)
        {
            JVector dir = JMatrix.TransposedTransform(direction, body.Orientation);
            JVector local = new JVector(dir.X >= 0 ? h.X : -h.X, dir.Y >= 0 ? h.Y : -h.Y, dir.Z >= 0 ? h.Z : -h.Z);
            return ToWorld(local, body.Position, body.Orientation);
        }

        // ---- swept sphere ---------------------------------------------------------------------

        /// <summary>
        /// The first time in [0, best] at which a sphere of radius r, starting at p and moving at
        /// v, touches the primitive. The distance to a convex set along a straight path is convex
        /// in time, so Newton steps from the start never pass the first touch. Primitives the
        /// sphere already overlaps are left to the overlap contacts.
        /// </summary>
        private static bool SweepPrim(ref Prim prim, JVector p, JVector v, float r, ref float best,
                                      ref JVector hitN, ref JVector hitQ)
        {
            float t = 0;
            for (int i = 0; i < 40; i++)
            {
                JVector q, n;
                float d = Distance(ref prim, p + v * t, out q, out n) - r;
                if (i == 0 && d <= 0) return false;

                float rate = JVector.Dot(v, n);
                if (d <= SweepStop)
                {
                    if (rate >= -TouchSpeed) return false;

                    best = t;
                    hitN = n;
                    hitQ = q;
                    return true;
                }

                if (rate >= 0) return false;

                t += d / -rate;
                if (t > best) return false;
            }

            return false;
        }

        /// <summary>
        /// Sweeps a sphere (radius r, from p, moving at v relative to the other body) against a box
        /// or mesh body standing at otherPosition. On a hit, toi is the time of the touch, normal
        /// points from the other body to the sphere and point is the touched surface point.
        /// </summary>
        internal static bool SweepSphere(float r, JVector p, JVector v, float tMax, RigidBody other,
                                         JVector otherPosition, out float toi, out JVector normal, out JVector point)
        {
            JMatrix o = other.Orientation;
            JVector pl = ToLocal(p, otherPosition, o), vl = JMatrix.TransposedTransform(v, o);
            JVector n = JVector.Zero, q = JVector.Zero;
            bool hit = false;
            toi = tMax;
            BoxShape box = other.Shape as BoxShape;
            TriangleMeshShape mesh = other.Shape as TriangleMeshShape;
            if (box != null)
            {
                Prim prim = new Prim { IsBox = true, A = box.HalfSize };
                hit = SweepPrim(ref prim, pl, vl, r, ref toi, ref n, ref q);
            }
            else if (mesh != null)
            {
                JVector end = pl + vl * tMax, ext = new JVector(r, r, r) + new JVector(SweepStop, SweepStop, SweepStop);
                JVector lo = JVector.Subtract(JVector.Min(pl, end), ext), hi = JVector.Max(pl, end) + ext;
                for (int i = 0; i < mesh.Count; i++)
                {
                    if (Overlaps(lo, hi, mesh.Min[i], mesh.Max[i]))
                    {
                        Prim prim = Triangle(mesh, i);
                        hit |= SweepPrim(ref prim, pl, vl, r, ref toi, ref n, ref q);
                    }
                }
            }

            normal = JMatrix.Transform(n, o);
            point = ToWorld(q, otherPosition, o);
            return hit;
        }
    }
}
