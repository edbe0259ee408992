// Stand-in for the Unity engine: vectors, colours and the math the game calls.
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public float magnitude { get { return MathF.Sqrt(x * x + y * y + z * z); } }
        /// <summary>
        /// A zero vector gives NaN components here. Unity's normalized returns the zero vector when
        /// the magnitude is too small.
        /// </summary>
        public Vector3 normalized { get { return this / magnitude; } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
        //-------------------------------------------------------
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a) * Math.Clamp(t, 0f, 1f);
        }
        //-------------------------------------------------------
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 way = target - current;
            return way.magnitude <= maxDistanceDelta ? target : current + way / way.magnitude * maxDistanceDelta;
        }
        //-------------------------------------------------------
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
        }
    }

    public struct LayerMask { }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }
        public static float Sqrt(float f) { return MathF.Sqrt(f); }
        public static float Round(float f) { return MathF.Round(f); }
        public static float Exp(float power) { return MathF.Exp(power); }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        //-------------------------------------------------------
        // The maximum is excluded.
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
        //-------------------------------------------------------
        public static float Range(float min, float max)
        {
            // Here the maximum is never returned, since NextSingle stays below 1. Unity's float
            // Random.Range can return its maximum.
            return min + random.NextSingle() * (max - min);
        }
        //-------------------------------------------------------
        public static Vector3 insideUnitSphere
        {
            get
            {
                Vector3 p;
                do p = new Vector3(random.NextSingle() * 2 - 1, random.NextSingle() * 2 - 1, random.NextSingle() * 2 - 1);
                while (p.magnitude > 1);
                return p;
            }
        }
    }
}
