// Stand-in for the Unity engine's maths types, with only the members that src/, the example and the tests call.
using System;

namespace UnityEngine
{
    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 up => new Vector3(0, 1, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(float d, Vector3 a) => new Vector3(d * a.x, d * a.y, d * a.z);

        internal static Vector3 cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        internal static Vector3 normalize(Vector3 a) => (1.0f / MathF.Sqrt(a.x * a.x + a.y * a.y + a.z * a.z)) * a;
    }

    public record struct Quaternion(float x, float y, float z, float w)
    {
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            // v + 2w(u x v) + 2u x (u x v), where u is the vector part.
            var u = new Vector3(q.x, q.y, q.z);
            Vector3 t = 2.0f * Vector3.cross(u, v);
            return v + q.w * t + Vector3.cross(u, t);
        }

        /// <summary>
        /// The fraction t is clamped to 0..1.
        /// </summary>
        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            t = Mathf.Clamp01(t);
            float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
            if (dot < 0.0f)
            {
                b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
                dot = -dot;
            }
            float wa = 1.0f - t, wb = t;
            if (dot < 0.9999f)
            {
                float angle = MathF.Acos(dot);
                wa = MathF.Sin(wa * angle) / MathF.Sin(angle);
                wb = MathF.Sin(t * angle) / MathF.Sin(angle);
            }
            return new Quaternion(wa * a.x + wb * b.x, wa * a.y + wb * b.y, wa * a.z + wb * b.z, wa * a.w + wb * b.w);
        }

        /// <summary>
        /// The rotation that turns forward (z) to the given forward, and up (y) as near as it can to upwards.
        /// </summary>
        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
        {
            // The rotation matrix's columns r, u and f, turned into a quaternion.
            Vector3 f = Vector3.normalize(forward);
            Vector3 r = Vector3.normalize(Vector3.cross(upwards, f));
            Vector3 u = Vector3.cross(f, r);
            float trace = r.x + u.y + f.z;
            if (trace > 0.0f)
            {
                float s = 2.0f * MathF.Sqrt(trace + 1.0f);
                return new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, 0.25f * s);
            }
            if (r.x > u.y && r.x > f.z)
            {
                float s = 2.0f * MathF.Sqrt(1.0f + r.x - u.y - f.z);
                return new Quaternion(0.25f * s, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
            }
            if (u.y > f.z)
            {
                float s = 2.0f * MathF.Sqrt(1.0f + u.y - r.x - f.z);
                return new Quaternion((u.x + r.y) / s, 0.25f * s, (f.y + u.z) / s, (f.x - r.z) / s);
            }
            float sz = 2.0f * MathF.Sqrt(1.0f + f.z - r.x - u.y);
            return new Quaternion((f.x + r.z) / sz, (f.y + u.z) / sz, 0.25f * sz, (r.y - u.x) / sz);
        }
    }

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color white => new Color(1, 1, 1, 1);
    }

    public record struct Rect(float x, float y, float width, float height);

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
        public static int Clamp(int value, int min, int max) => Math.Clamp(value, min, max);
        public static float Clamp01(float value) => Math.Clamp(value, 0.0f, 1.0f);
    }

    public static class Random
    {
        static System.Random m_random = new System.Random();

        public static float Range(float min, float max) => min + (float)m_random.NextDouble() * (max - min);
    }

    public record struct Keyframe(float time, float value);

    /// <summary>
    /// Straight between its keys, held at the ends.
    /// </summary>
    public class AnimationCurve
    {
        Keyframe[] m_keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            m_keys = keys;
        }

        public float Evaluate(float time)
        {
            if (time <= m_keys[0].time) return m_keys[0].value;
            for (int i = 1; i < m_keys.Length; i++)
            {
                Keyframe a = m_keys[i - 1], b = m_keys[i];
                if (time < b.time) return a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
            }
            return m_keys[m_keys.Length - 1].value;
        }
    }
}
