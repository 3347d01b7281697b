// Stand-in for the Unity engine, not the engine: the math types the scripts use, with real arithmetic.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public float magnitude => MathF.Sqrt(x * x + y * y);

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static Vector2 operator *(float d, Vector2 a) => a * d;
        public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);

        // degrees turning from `from` to `to`, positive counterclockwise
        public static float SignedAngle(Vector2 from, Vector2 to)
        {
            return MathF.Atan2(from.x * to.y - from.y * to.x, from.x * to.x + from.y * to.y) * 180 / MathF.PI;
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 down => new Vector3(0, -1, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);

        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

        public static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 toTarget = target - current;
            float distance = toTarget.magnitude;
            if (distance <= maxDistanceDelta || distance == 0)
            {
                return target;
            }
            return current + toTarget / distance * maxDistanceDelta;
        }

        // a critically damped spring toward target, reaching it in about smoothTime
        public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime)
        {
            // Unity's SmoothDamp also takes maxSpeed and deltaTime arguments, clamps smoothTime to
            // a small minimum, and returns target with a matching velocity when a step would carry
            // past it. This stub always uses Time.deltaTime and does none of that, so it can
            // overshoot.
            float omega = 2 / smoothTime;
            float step = omega * Time.deltaTime;
            float decay = 1 / (1 + step + 0.48f * step * step + 0.235f * step * step * step);
            Vector3 change = current - target;
            Vector3 temp = (currentVelocity + omega * change) * Time.deltaTime;
            currentVelocity = (currentVelocity - omega * temp) * decay;
            return target + (change + temp) * decay;
        }

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        // degrees about z, then x, then y
        public static Quaternion Euler(Vector3 euler)
        {
            return AngleAxis(euler.y, Vector3.up) * AngleAxis(euler.x, Vector3.right) * AngleAxis(euler.z, Vector3.forward);
        }

        private static Quaternion AngleAxis(float degrees, Vector3 axis)
        {
            float half = degrees * MathF.PI / 360;
            return new Quaternion(axis.x * MathF.Sin(half), axis.y * MathF.Sin(half), axis.z * MathF.Sin(half), MathF.Cos(half));
        }

        // turns forward to face the direction, keeping up toward Vector3.up
        public static Quaternion LookRotation(Vector3 forward)
        {
            Vector3 f = forward.normalized;
            return Euler(new Vector3(-MathF.Asin(f.y), MathF.Atan2(f.x, f.z), 0) * (180 / MathF.PI));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 axis = new Vector3(q.x, q.y, q.z);
            Vector3 t = 2 * Vector3.Cross(axis, v);
            return v + q.w * t + Vector3.Cross(axis, t);
        }
    }

    public static class Mathf
    {
        public const float Deg2Rad = MathF.PI / 180;
        public const float Rad2Deg = 180 / MathF.PI;
        public const float Infinity = float.PositiveInfinity;

        public static float Sin(float f) => MathF.Sin(f);
        public static float Cos(float f) => MathF.Cos(f);
        public static float Atan2(float y, float x) => MathF.Atan2(y, x);
        public static float Sqrt(float f) => MathF.Sqrt(f);
        public static float Pow(float f, float p) => MathF.Pow(f, p);
        public static float Abs(float f) => MathF.Abs(f);
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
        public static float Clamp01(float value) => Clamp(value, 0, 1);

        public static float InverseLerp(float a, float b, float value)
        {
            return a == b ? 0 : Clamp01((value - a) / (b - a));
        }

        // gradient noise: a random unit gradient at each whole point, blended smoothly between them
        private static readonly int[] permutation = MakePermutation();

        private static int[] MakePermutation()
        {
            System.Random random = new System.Random(0);
            int[] table = new int[512];
            for (int i = 0; i < 256; i++)
            {
                table[i] = i;
            }
            for (int i = 255; i > 0; i--)
            {
                int j = random.Next(i + 1);
                (table[i], table[j]) = (table[j], table[i]);
            }
            Array.Copy(table, 0, table, 256, 256);
            return table;
        }

        private static float Gradient(int x, int y, float dx, float dy)
        {
            float angle = permutation[permutation[x & 255] + (y & 255)] * 2 * MathF.PI / 256;
            return MathF.Cos(angle) * dx + MathF.Sin(angle) * dy;
        }

        /// <summary>
        /// Unity's PerlinNoise can return values slightly below 0 or above 1. This stub clamps to
        /// 0..1 and takes its gradients from a table shuffled with a fixed seed, so its values need
        /// not match Unity's.
        /// </summary>
        public static float PerlinNoise(float x, float y)
        {
            int x0 = (int)MathF.Floor(x);
            int y0 = (int)MathF.Floor(y);
            float dx = x - x0;
            float dy = y - y0;
            float u = dx * dx * dx * (dx * (dx * 6 - 15) + 10);
            float v = dy * dy * dy * (dy * (dy * 6 - 15) + 10);
            float bottom = Gradient(x0, y0, dx, dy) + u * (Gradient(x0 + 1, y0, dx - 1, dy) - Gradient(x0, y0, dx, dy));
            float top = Gradient(x0, y0 + 1, dx, dy - 1) + u * (Gradient(x0 + 1, y0 + 1, dx - 1, dy - 1) - Gradient(x0, y0 + 1, dx, dy - 1));
            // unit gradients keep the blend within +-sqrt(2)/2
            return Clamp01(0.5f + (bottom + v * (top - bottom)) / MathF.Sqrt(2));
        }
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        public static float Range(float minInclusive, float maxInclusive)
        {
            // Unity's float Range can return maxInclusive. NextDouble is always below 1, so this
            // stub never does unless both bounds are equal.
            return minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
        }

        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);

        public static Vector2 insideUnitCircle
        {
            get
            {
                Vector2 point;
                do
                {
                    point = new Vector2(Range(-1f, 1f), Range(-1f, 1f));
                }
                while (point.magnitude > 1);
                return point;
            }
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color operator +(Color x, Color y) => new Color(x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a);
        public static Color operator -(Color x, Color y) => new Color(x.r - y.r, x.g - y.g, x.b - y.b, x.a - y.a);
        public static Color operator *(Color x, float d) => new Color(x.r * d, x.g * d, x.b * d, x.a * d);
    }

    public struct Color32
    {
        public byte r;
        public byte g;
        public byte b;
        public byte a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }
}
