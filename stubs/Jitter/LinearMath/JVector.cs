// Stand-in for the Jitter physics library (written from the game's callers): the 3D vector.
using System;

namespace Jitter.LinearMath
{
    /// <summary>
    /// A vector of three floats: positions in metres, velocities in metres per second, forces in
    /// newtons.
    /// </summary>
    public struct JVector
    {
        public float X;
        public float Y;
        public float Z;

        public static readonly JVector Zero = new JVector(0, 0, 0);

        public JVector(float x, float y, float z)
        {
            this.X = x;
            this.Y = y;
            this.Z = z;
        }

        public float Length()

        {

            return (float)Math.Sqrt(this.X * this.X + this.Y * this.Y + this.Z * this.Z);

        }

        public float LengthSquared()

        {

            return this.X * this.X + this.Y * this.Y + this.Z * this.Z;

        }

        public void Negate()
        {
            this.X = -this.X;
            this.Y = -this.Y;
            this.Z = -this.Z;
        }

        /// <summary>
        /// The vector scaled to length 1. The zero vector has no direction and stays zero.
        /// </summary>
        public static JVector Normalize(JVector value)
        {
            float length = value.Length();
            // Jitter's own Normalize divides by the length with no such check, so there a zero
            // vector gives NaN components.
            if (length == 0) return Zero;

            return value * (1f / length);
        }

        public static JVector operator +(JVector a, JVector b)

        {

            return new JVector(a.X + b.X, a.Y + b.Y, a.Z + b.Z);

        }

        public static JVector operator *(JVector v, float f)

        {

            return new JVector(v.X * f, v.Y * f, v.Z * f);

        }

        /// <summary>
        /// Subtract, Dot, Cross, Min and Max are internal in this stub, while Jitter declares them
        /// public.
        /// </summary>
        internal static JVector Subtract(JVector a, JVector b)

        {

            return new JVector(a.X - b.X, a.Y - b.Y, a.Z - b.Z);

        }

        internal static float Dot(JVector a, JVector b)

        {

            return a.X * b.X + a.Y * b.Y + a.Z * b.Z;

        }

        internal static JVector Cross(JVector a, JVector b)
        {
            return new JVector(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
        }

        internal static JVector Min(JVector a, JVector b)
        {
            return new JVector(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Min(a.Z, b.Z));
        }

        internal static JVector Max(JVector a, JVector b)
        {
            return new JVector(Math.Max(a.X, b.X), Math.Max(a.Y, b.Y), Math.Max(a.Z, b.Z));
        }

        internal float this[int index]
        {
            get { return index == 0 ? this.X : (index == 1 ? this.Y : this.Z); }
            set
            {
                if (index == 0) this.X = value;
                else if (index == 1) this.Y = value;
                else this.Z = value;
            }
        }
    }
}
