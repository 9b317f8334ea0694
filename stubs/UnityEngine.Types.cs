// Stand-in for the value types of the Unity engine (UnityEngine): vectors, quaternions, colours,
// Mathf, Random, Gradient, AnimationCurve and Texture2D, with the members the scripts use.
using System;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Hand-written mirrors of a few Unity 2D/3D mesh settings this game needs.
    /// </summary>
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public override string ToString() => $"({x:F2}, {y:F2})";
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

        /// <summary>Approximate, as Unity's: within 1e-5.</summary>
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        /// <summary>
        /// Equals goes through the approximate ==, unlike Unity, whose Equals compares the
        /// components exactly, so Assert.Equal on two vectors passes here when they lie within 1e-5
        /// of each other.
        /// </summary>
        public override bool Equals(object o) => o is Vector3 v && this == v;
        /// <summary>
        /// Every vector hashes to 0, unlike Unity, which hashes the components; a fixed hash lets
        /// vectors that are equal only within tolerance still hash alike.
        /// </summary>
        public override int GetHashCode() => 0;

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);

        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            var gap = target - current;
            float distance = gap.magnitude;
            return distance <= maxDistanceDelta || distance == 0 ? target : current + gap / distance * maxDistanceDelta;
        }

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
            a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
            return new Vector3(r.x, r.y, r.z);
        }

        public static Quaternion Inverse(Quaternion q)
        {
            float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
            return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
        }

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            float half = angle * Mathf.Deg2Rad / 2, s = (float)Math.Sin(half) / axis.magnitude;
            return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
        }

        /// <summary>Z first, then X, then Y, as Unity turns.</summary>
        public static Quaternion Euler(float x, float y, float z) =>
            AngleAxis(y, new Vector3(0, 1, 0)) * AngleAxis(x, new Vector3(1, 0, 0)) * AngleAxis(z, Vector3.forward);

        /// <summary>Interpolates component-wise with t clamped to 0..1, then normalises.</summary>
        public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
        {
            t = Mathf.Clamp01(t);
            var q = new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t);
            float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
        }

        public override string ToString() => $"({x:F3}, {y:F3}, {z:F3}, {w:F3})";
    }

    public static class Mathf
    {
        public const float Deg2Rad = (float)(Math.PI / 180);

        public static float Sin(float f) => (float)Math.Sin(f);
        public static int Max(int a, int b) => Math.Max(a, b);
        public static float Clamp01(float value) => value < 0 ? 0 : value > 1 ? 1 : value;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>max is excluded; an empty range gives min.</summary>
        public static int Range(int min, int max) => max > min ? random.Next(min, max) : min;
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color yellow => new Color(1, 0.92f, 0.016f);
        public static Color white => new Color(1, 1, 1);

        /// <summary>
        /// t is not clamped here, so values outside 0..1 run past either colour, unlike Unity's
        /// Color.Lerp, which clamps t to 0..1.
        /// </summary>
        public static Color Lerp(Color x, Color y, float t) =>
            new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);

        public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
    }

    public struct GradientColorKey
    {
        public Color color;
        public float time;

        public GradientColorKey(Color color, float time) { this.color = color; this.time = time; }
    }

    public struct GradientAlphaKey
    {
        public float alpha, time;

        public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; }
    }

    /// <summary>Blends linearly between its keys, holding the end keys outside them.</summary>
    public class Gradient
    {
        GradientColorKey[] colorKeys = { new GradientColorKey(Color.white, 0), new GradientColorKey(Color.white, 1) };
        GradientAlphaKey[] alphaKeys = { new GradientAlphaKey(1, 0), new GradientAlphaKey(1, 1) };

        public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys)
        {
            this.colorKeys = colorKeys.OrderBy(k => k.time).ToArray();
            this.alphaKeys = alphaKeys.OrderBy(k => k.time).ToArray();
        }

        public Color Evaluate(float time)
        {
            var c = Blend(colorKeys.Select(k => k.time).ToArray(), colorKeys.Select(k => k.color).ToArray(), time, Color.Lerp);
            c.a = Blend(alphaKeys.Select(k => k.time).ToArray(), alphaKeys.Select(k => k.alpha).ToArray(), time, (x, y, t) => x + (y - x) * t);
            return c;
        }

        static T Blend<T>(float[] times, T[] values, float time, Func<T, T, float, T> lerp)
        {
            if (time <= times[0]) return values[0];
            for (int i = 1; i < times.Length; i++)
                if (time <= times[i]) return lerp(values[i - 1], values[i], (time - times[i - 1]) / (times[i] - times[i - 1]));
            return values[values.Length - 1];
        }
    }

    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;

        public Keyframe(float time, float value, float inTangent = 0, float outTangent = 0)
        {
            this.time = time;
            this.value = value;
            this.inTangent = inTangent;
            this.outTangent = outTangent;
        }
    }

    /// <summary>A Hermite spline through its keys, holding the end values outside them.</summary>
    public class AnimationCurve
    {
        readonly Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys) { this.keys = keys.OrderBy(k => k.time).ToArray(); }

        public float Evaluate(float time)
        {
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
            {
                Keyframe k0 = keys[i - 1], k1 = keys[i];
                if (time > k1.time) continue;
                float span = k1.time - k0.time, s = (time - k0.time) / span, s2 = s * s, s3 = s2 * s;
                return (2 * s3 - 3 * s2 + 1) * k0.value + (s3 - 2 * s2 + s) * span * k0.outTangent
                    + (-2 * s3 + 3 * s2) * k1.value + (s3 - s2) * span * k1.inTangent;
            }
            return keys[keys.Length - 1].value;
        }
    }

    /// <summary>Keeps its pixels as RGBA32 does: each channel clamped to 0..1 in 8 bits.</summary>
    public class Texture2D : Object
    {
        readonly Color[] pixels;
        public int width { get; }
        public int height { get; }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public void SetPixel(int x, int y, Color color) =>
            pixels[y * width + x] = new Color(Channel(color.r), Channel(color.g), Channel(color.b), Channel(color.a));

        /// <summary>
        /// Coordinates are not checked: an x past the width lands on the next row and anything
        /// outside the array throws, unlike Unity, which clamps or repeats them by the wrap mode.
        /// </summary>
        public Color GetPixel(int x, int y) => pixels[y * width + x];
        /// <summary>
        /// Does nothing here, while Unity uploads the changed pixels to the GPU; GetPixel reads the
        /// stored array, so it sees SetPixel at once either way.
        /// </summary>
        public void Apply() { }

        static float Channel(float value) => (float)Math.Round(Mathf.Clamp01(value) * 255) / 255;
    }
}
