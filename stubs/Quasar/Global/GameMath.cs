// Stand-in for the engine's math helpers: interpolation, clamping, random draws, vectors, number text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Microsoft.Xna.Framework;

namespace Quasar.Global
{
    public static class GameMath
    {
        /// <summary>One shared generator; it may be used from the loader threads too.</summary>
        public static Random Random
        {
            get { return Random.Shared; }
        }

        /// <summary>Snaps a yaw (radians) to a facing: a quarter turn left or right, else front.</summary>
        public static GameMath.Direction AngleTo4Direction(float angle)
        {
            float a = MathHelper.WrapAngle(angle);
            if (a >= MathHelper.PiOver4 && a < 3 * MathHelper.PiOver4)
            {
                return Direction.Left;
            }

            if (a <= -MathHelper.PiOver4 && a > -3 * MathHelper.PiOver4)
            {
                return Direction.Right;
            }

            return Direction.Front;
        }

        public static bool Between(int min, int max, int value)
        {
            return value >= min && value <= max;
        }

        public static float Clamp(float min, float max, float value)
        {
            return value < min ? min : (value > max ? max : value);
        }

        public static int Clamp(int min, int max, int value)
        {
            return value < min ? min : (value > max ? max : value);
        }

        /// <summary>The point of the segment from lineStart to lineEnd that lies closest to point.</summary>
        public static Vector2 ClosestPointOnLine(Vector2 lineStart, Vector2 lineEnd, Vector2 point)
        {
            Vector2 line = lineEnd - lineStart;
            float lengthSquared = line.LengthSquared();
            if (lengthSquared == 0f)
            {
                return lineStart;
            }

            float t = Saturate(Vector2.Dot(point - lineStart, line) / lengthSquared);
            return lineStart + line * t;
        }

        /// <summary>Moves current toward target, keeping factor of the remaining gap.</summary>
        public static float Damping(float current, float target, float factor)
        {
            return target + (current - target) * factor;
        }

        /// <summary>
        /// The same value on every run and machine (a polynomial over the chars), unlike
        /// string.GetHashCode; saved checksums rest on it.
        /// </summary>
        public static int GetCFHashCode(string s)
        {
            int hash = 0;
            if (s != null)
            {
                unchecked
                {
                    foreach (char c in s)
                    {
                        hash = hash * 31 + c;
                    }
                }
            }

            return hash;
        }

        public static string IntToString(int value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        public static float Interpolate(float from, float to, float amount)
        {
            return from + (to - from) * amount;
        }

        public static float InterpolateClamp(float from, float to, float amount)
        {
            return Interpolate(from, to, Saturate(amount));
        }

        /// <summary>English ordinal suffix: st, nd, rd or th.</summary>
        public static string OrdinalFor(int value)
        {
            int lastTwo = Math.Abs(value) % 100;
            if (lastTwo >= 11 && lastTwo <= 13)
            {
                return "th";
            }

            switch (lastTwo % 10)
            {
                case 1: return "st";
                case 2: return "nd";
                case 3: return "rd";
                default: return "th";
            }
        }

        public static long ParseLong(string s)
        {
            return long.Parse(s, CultureInfo.InvariantCulture);
        }

        /// <summary>A new list of count items drawn at random from list (all of them if fewer).</summary>
        public static List<T> Pick<T>(List<T> list, int count)
        {
            List<T> result = new List<T>(count);
            Pick(list, count, result);
            return result;
        }

        /// <summary>Adds count different items of source, drawn at random, to destination.</summary>
        public static void Pick<T>(List<T> source, int count, List<T> destination)
        {
            List<T> pool = new List<T>(source);
            for (int i = 0; i < count && pool.Count > 0; i++)
            {
                int index = Random.Next(pool.Count);
                destination.Add(pool[index]);
                pool.RemoveAt(index);
            }
        }

        public static T PickOne<T>(IList<T> list)
        {
            return Random.PickOne(list);
        }

        /// <summary>The inverse of Quaternion.CreateFromYawPitchRoll, as (yaw, pitch, roll) in radians.</summary>
        public static Vector3 QuaternionToYawPitchRoll(Quaternion q)
        {
            float yaw = (float)Math.Atan2(2 * (q.W * q.Y + q.X * q.Z), 1 - 2 * (q.X * q.X + q.Y * q.Y));
            float pitch = (float)Math.Asin(Clamp(-1f, 1f, 2 * (q.W * q.X - q.Y * q.Z)));
            float roll = (float)Math.Atan2(2 * (q.W * q.Z + q.X * q.Y), 1 - 2 * (q.X * q.X + q.Z * q.Z));
            return new Vector3(yaw, pitch, roll);
        }

        public static Vector3 RGBToVector(int r, int g, int b)
        {
            return new Vector3(r, g, b) / 255f;
        }

        /// <summary>A point spread evenly over the unit disc.</summary>
        public static Vector2 RandomPointInCircle()
        {
            double radius = Math.Sqrt(Random.NextDouble());
            double angle = Random.NextDouble() * MathHelper.TwoPi;
            return new Vector2((float)(radius * Math.Cos(angle)), (float)(radius * Math.Sin(angle)));
        }

        public static void Shuffle<T>(IList<T> list)
        {
            for (int i = list.Count - 1; i > 0; i--)
            {
                int j = Random.Next(i + 1);
                T swap = list[i];
                list[i] = list[j];
                list[j] = swap;
            }
        }

        /// <summary>Real roots of a*x^2 + b*x + c = 0; false when there are none.</summary>
        public static bool SolveQuadratic(float a, float b, float c, out float x1, out float x2)
        {
            if (a == 0f)
            {
                x1 = x2 = b == 0f ? 0f : -c / b;
                return b != 0f;
            }

            float discriminant = b * b - 4 * a * c;
            if (discriminant < 0f)
            {
                x1 = x2 = 0f;
                return false;
            }

            float root = (float)Math.Sqrt(discriminant);
            x1 = (-b + root) / (2 * a);
            x2 = (-b - root) / (2 * a);
            return true;
        }

        /// <summary>Angle of v from the +X axis, in radians.</summary>
        public static float VectorAngle(Vector2 v)
        {
            return (float)Math.Atan2(v.Y, v.X);
        }

        public static void AppendNumber(this StringBuilder sb, long number)
        {
            sb.Append(number.ToString(CultureInfo.InvariantCulture));
        }

        public static void AppendNumber(this StringBuilder sb, long number, AppendNumberOptions options)
        {
            sb.Append(number.ToString("#,0", CultureInfo.InvariantCulture));
        }

        /// <summary>Smooth step of t over 0..1.</summary>
        public static float Hermite(this float t)
        {
            t = Saturate(t);
            return t * t * (3 - 2 * t);
        }

        public static float Hermite(this float from, float to, float amount)
        {
            return Interpolate(from, to, amount.Hermite());
        }

        public static bool NextBool(this Random r)
        {
            return r.Next(2) == 0;
        }

        public static float NextFloat(this Random r)
        {
            return (float)r.NextDouble();
        }

        public static float NextFloat(this Random r, float max)
        {
            return (float)r.NextDouble() * max;
        }

        /// <summary>Between min and max; min may be the larger one.</summary>
        public static float NextFloat(this Random r, float min, float max)
        {
            return min + (max - min) * (float)r.NextDouble();
        }

        public static int NextSign(this Random r)
        {
            return r.NextBool() ? 1 : -1;
        }

        public static T PickOne<T>(this Random random, IList<T> list)
        {
            return list[random.Next(list.Count)];
        }

        /// <summary>True with the given probability (0..1).</summary>
        public static bool RollDice(this Random r, float probability)
        {
            return r.NextDouble() < probability;
        }

        public static float Saturate(this float value)
        {
            return Clamp(0f, 1f, value);
        }

        public static Vector3 ToVector3(this Vector2 v)
        {
            return new Vector3(v.X, v.Y, 0f);
        }

        public static Vector2 VectorAbs(this Vector2 v)
        {
            return new Vector2(Math.Abs(v.X), Math.Abs(v.Y));
        }

        public static Vector2 VectorSetLength(this Vector2 v, float length)
        {
            if (v.ZeroLength())
            {
                return Vector2.Zero;
            }

            return Vector2.Normalize(v) * length;
        }

        public static bool ZeroLength(this Vector2 v)
        {
            return v.X == 0f && v.Y == 0f;
        }

        /// <summary>The ground-plane part of a point: (X, Z).</summary>
        public static Vector2 _XZ(this Vector3 v)
        {
            return new Vector2(v.X, v.Z);
        }

        public enum Direction
        {
            Front,
            Left,
            Right,
        }
    }
}
