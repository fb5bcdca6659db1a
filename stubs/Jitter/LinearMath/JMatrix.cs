// Stand-in for the Jitter physics library (written from the game's callers): the 3x3 matrix.
using System;

namespace Jitter.LinearMath
{
    /// <summary>
    /// A 3x3 matrix, laid out like XNA's Matrix: vectors are rows and are multiplied on the left
    /// (v * M). For an orientation the rows are the body's local X, Y and Z axes in world space, so
    /// a local point p is at Position + p * Orientation.
    /// </summary>
    public struct JMatrix
    {
        public float M11, M12, M13;
        public float M21, M22, M23;
        public float M31, M32, M33;

        public static readonly JMatrix Identity = new JMatrix(1, 0, 0, 0, 1, 0, 0, 0, 1);
        public static readonly JMatrix Zero = new JMatrix(0, 0, 0, 0, 0, 0, 0, 0, 0);

        internal JMatrix(float m11, float m12, float m13, float m21, float m22, float m23,
                         float m31, float m32, float m33)
        {
            this.M11 = m11; this.M12 = m12; this.M13 = m13;
            this.M21 = m21; this.M22 = m22; this.M23 = m23;
            this.M31 = m31; this.M32 = m32; this.M33 = m33;
        }

        internal static JMatrix Diagonal(float x, float y, float z)

        {

            return new JMatrix(x, 0, 0, 0, y, 0, 0, 0, z);

        }

        internal JVector Row(int index)
        {
            if (index == 0) return new JVector(this.M11, this.M12, this.M13);
            if (index == 1) return new JVector(this.M21, this.M22, this.M23);
            return new JVector(this.M31, this.M32, this.M33);
        }

        internal static JMatrix FromRows(JVector x, JVector y, JVector z)
        {
            return new JMatrix(x.X, x.Y, x.Z, y.X, y.Y, y.Z, z.X, z.Y, z.Z);
        }

        /// <summary>v * m.</summary>
        internal static JVector Transform(JVector v, JMatrix m)
        {
            return new JVector(v.X * m.M11 + v.Y * m.M21 + v.Z * m.M31,
                               v.X * m.M12 + v.Y * m.M22 + v.Z * m.M32,
                               v.X * m.M13 + v.Y * m.M23 + v.Z * m.M33);
        }

        /// <summary>v * transpose(m): for an orientation, world direction to local.</summary>
        internal static JVector TransposedTransform(JVector v, JMatrix m)
        {
            return new JVector(v.X * m.M11 + v.Y * m.M12 + v.Z * m.M13,
                               v.X * m.M21 + v.Y * m.M22 + v.Z * m.M23,
                               v.X * m.M31 + v.Y * m.M32 + v.Z * m.M33);
        }

        /// <summary>a * b.</summary>
        internal static JMatrix Multiply(JMatrix a, JMatrix b)
        {
            return FromRows(Transform(a.Row(0), b), Transform(a.Row(1), b), Transform(a.Row(2), b));
        }

        internal static JMatrix Transpose(JMatrix m)
        {
            return new JMatrix(m.M11, m.M21, m.M31, m.M12, m.M22, m.M32, m.M13, m.M23, m.M33);
        }

        internal static JMatrix Scale(JMatrix m, float f)

        {

            return FromRows(m.Row(0) * f, m.Row(1) * f, m.Row(2) * f);

        }

        /// <summary>The inverse; a singular matrix gives Zero (no rotation response).</summary>
        internal static JMatrix Inverse(JMatrix m)
        {
            float c11 = m.M22 * m.M33 - m.M23 * m.M32;
            float c12 = m.M23 * m.M31 - m.M21 * m.M33;
            float c13 = m.M21 * m.M32 - m.M22 * m.M31;
            float det = m.M11 * c11 + m.M12 * c12 + m.M13 * c13;
            if (Math.Abs(det) < 1e-12f) return Zero;

            float inv = 1f / det;
            return new JMatrix(
                c11 * inv, (m.M13 * m.M32 - m.M12 * m.M33) * inv, (m.M12 * m.M23 - m.M13 * m.M22) * inv,
                c12 * inv, (m.M11 * m.M33 - m.M13 * m.M31) * inv, (m.M13 * m.M21 - m.M11 * m.M23) * inv,
                c13 * inv, (m.M12 * m.M31 - m.M11 * m.M32) * inv, (m.M11 * m.M22 - m.M12 * m.M21) * inv);
        }
    }
}
