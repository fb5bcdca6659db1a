// SKELETON (generated from the inventory; to be filled in)
using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.Xna.Framework;

namespace Quasar.Global
{
    public static class GameMath
    {
        public static Random Random { get; }
        public static GameMath.Direction AngleTo4Direction(float angle) { throw new NotImplementedException(); }
        public static bool Between(int min, int max, int value) { throw new NotImplementedException(); }
        public static float Clamp(float min, float max, float value) { throw new NotImplementedException(); }
        public static int Clamp(int min, int max, int value) { throw new NotImplementedException(); }
        public static Vector2 ClosestPointOnLine(Vector2 point, Vector2 lineStart, Vector2 lineEnd) { throw new NotImplementedException(); }
        public static float Damping(float current, float target, float factor) { throw new NotImplementedException(); }
        public static int GetCFHashCode(string s) { throw new NotImplementedException(); }
        public static string IntToString(int value) { throw new NotImplementedException(); }
        public static float Interpolate(float from, float to, float amount) { throw new NotImplementedException(); }
        public static float InterpolateClamp(float from, float to, float amount) { throw new NotImplementedException(); }
        public static string OrdinalFor(int value) { throw new NotImplementedException(); }
        public static long ParseLong(string s) { throw new NotImplementedException(); }
        public static void Pick<T>(List<T> list, int count) { throw new NotImplementedException(); }
        public static void Pick<T>(List<T> source, int count, List<T> destination) { throw new NotImplementedException(); }
        public static T PickOne<T>(IList<T> list) { throw new NotImplementedException(); }
        public static Vector3 QuaternionToYawPitchRoll(Quaternion q) { throw new NotImplementedException(); }
        public static Vector3 RGBToVector(int r, int g, int b) { throw new NotImplementedException(); }
        public static Vector2 RandomPointInCircle() { throw new NotImplementedException(); }
        public static void Shuffle<T>(IList<T> list) { throw new NotImplementedException(); }
        public static bool SolveQuadratic(float a, float b, float c, out float x1, out float x2) { throw new NotImplementedException(); }
        public static float VectorAngle(Vector2 v) { throw new NotImplementedException(); }
        public static void AppendNumber(this StringBuilder sb, long number) { throw new NotImplementedException(); }
        public static void AppendNumber(this StringBuilder sb, long number, AppendNumberOptions options) { throw new NotImplementedException(); }
        public static float Hermite(this float t) { throw new NotImplementedException(); }
        public static float Hermite(this float from, float to, float amount) { throw new NotImplementedException(); }
        public static bool NextBool(this Random r) { throw new NotImplementedException(); }
        public static float NextFloat(this Random r) { throw new NotImplementedException(); }
        public static float NextFloat(this Random r, float max) { throw new NotImplementedException(); }
        public static float NextFloat(this Random r, float min, float max) { throw new NotImplementedException(); }
        public static int NextSign(this Random r) { throw new NotImplementedException(); }
        public static T PickOne<T>(this Random random, IList<T> list) { throw new NotImplementedException(); }
        public static bool RollDice(this Random r, float probability) { throw new NotImplementedException(); }
        public static float Saturate(this float value) { throw new NotImplementedException(); }
        public static Vector3 ToVector3(this Vector2 v) { throw new NotImplementedException(); }
        public static Vector2 VectorAbs(this Vector2 v) { throw new NotImplementedException(); }
        public static Vector2 VectorSetLength(this Vector2 v, float length) { throw new NotImplementedException(); }
        public static bool ZeroLength(this Vector2 v) { throw new NotImplementedException(); }
        public static Vector2 _XZ(this Vector3 v) { throw new NotImplementedException(); }

        public enum Direction
        {
            Front,
            Left,
            Right,
        }
    }
}
