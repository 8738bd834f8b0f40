// Stand-in for the Unity engine (UnityEngine): Vector2/3, Quaternion, Mathf, Color, Random.
using System;
using System.Globalization;
using System.Linq;
#pragma warning disable CS0660, CS0661

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public Vector3(float x, float y) : this(x, y, 0) { }

    public static Vector3 zero => new(0, 0, 0);
    public static Vector3 one => new(1, 1, 1);
    public static Vector3 up => new(0, 1, 0);
    public static Vector3 forward => new(0, 0, 1);
    public static Vector3 right => new(1, 0, 0);

    public float sqrMagnitude => x * x + y * y + z * z;
    public float magnitude => MathF.Sqrt(sqrMagnitude);
    public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }

    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    public static Vector3 operator *(float d, Vector3 a) => a * d;
    public static Vector3 operator /(Vector3 a, float d) => new(a.x / d, a.y / d, a.z / d);
    public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 9.99999944E-11f;
    public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
    public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
    public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);

    public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);
    public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDelta)
    {
        var d = target - current; float m = d.magnitude;
        return m <= maxDelta || m == 0 ? target : current + d / m * maxDelta;
    }
    public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
    public static Vector3 Cross(Vector3 a, Vector3 b) => new(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    public static Vector3 Scale(Vector3 a, Vector3 b) => new(a.x * b.x, a.y * b.y, a.z * b.z);
    public static float Angle(Vector3 a, Vector3 b)
    {
        double d = Math.Sqrt((double)a.sqrMagnitude * b.sqrMagnitude);
        return d < 1e-15 ? 0 : (float)(Math.Acos(Math.Clamp(Dot(a, b) / d, -1, 1)) * Mathf.Rad2Deg);
    }
    public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
}

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public static Vector2 zero => new(0, 0);
    public float magnitude => MathF.Sqrt(x * x + y * y);
    public static Vector2 operator -(Vector2 a, Vector2 b) => new(a.x - b.x, a.y - b.y);
    public static bool operator ==(Vector2 a, Vector2 b) => (a - b).magnitude < 1e-5f;
    public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
}

public struct Quaternion
{
    public float x, y, z, w;
    public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
    public static Quaternion identity => new(0, 0, 0, 1);

    public static Quaternion operator *(Quaternion a, Quaternion b) => new(
        a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
        a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
        a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
        a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        var u = new Vector3(q.x, q.y, q.z);
        var t = 2 * Vector3.Cross(u, v);
        return v + q.w * t + Vector3.Cross(u, t);
    }

    public static Quaternion AngleAxis(float angle, Vector3 axis)
    {
        var a = axis.normalized; float h = angle * Mathf.Deg2Rad / 2, s = MathF.Sin(h);
        return new Quaternion(a.x * s, a.y * s, a.z * s, MathF.Cos(h));
    }
    // Unity order: Z, then X, then Y.
    public static Quaternion Euler(float x, float y, float z) =>
        AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
    public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);

    public Vector3 eulerAngles
    {
        get
        {
            var q = Norm();
            float sx = Math.Clamp(2 * (q.w * q.x - q.y * q.z), -1, 1);
            bool lock90 = Math.Abs(sx) > 0.9999f;
            return new(Deg(MathF.Asin(sx)),
                Deg(lock90 ? MathF.Atan2(2 * (q.w * q.y - q.x * q.z), 1 - 2 * (q.y * q.y + q.z * q.z)) : MathF.Atan2(2 * (q.x * q.z + q.w * q.y), 1 - 2 * (q.x * q.x + q.y * q.y))),
                lock90 ? 0 : Deg(MathF.Atan2(2 * (q.x * q.y + q.w * q.z), 1 - 2 * (q.x * q.x + q.z * q.z))));
        }
    }
    static float Deg(float r) { float d = Mathf.Repeat(r * Mathf.Rad2Deg, 360); return d >= 359.9999f ? 0 : d; }

    // Up stays world up: yaw, then pitch, no roll.
    public static Quaternion LookRotation(Vector3 forward)
    {
        var f = forward.normalized;
        return f == Vector3.zero ? identity : Euler(-MathF.Asin(f.y) * Mathf.Rad2Deg, MathF.Atan2(f.x, f.z) * Mathf.Rad2Deg, 0);
    }

    public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
    {
        t = Mathf.Clamp01(t);
        if (Dot(a, b) < 0) b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
        return new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t).Norm();
    }

    static float Dot(Quaternion a, Quaternion b) => a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
    internal static Quaternion Inverse(Quaternion q)
    {
        float n = Dot(q, q);
        return n == 0 ? q : new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
    }
    // A zero quaternion (e.g. new Quaternion(0,0,0,0) passed to Instantiate) becomes identity, as Unity does.
    internal Quaternion Norm()
    {
        float n = MathF.Sqrt(Dot(this, this));
        return n < 1e-6f ? identity : new Quaternion(x / n, y / n, z / n, w / n);
    }
}

public static class Mathf
{
    public const float PI = (float)Math.PI, Deg2Rad = PI / 180f, Rad2Deg = 180f / PI;
    public const float Infinity = float.PositiveInfinity;
    public static float Abs(float f) => Math.Abs(f);
    /// <summary>
    /// Called with no values, Min and Max throw InvalidOperationException here, while Unity's
    /// Mathf.Min and Mathf.Max return 0 for an empty array.
    /// </summary>
    public static float Min(params float[] v) => v.Min();
    public static int Max(params int[] v) => v.Max();
    public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
    public static int Clamp(int v, int min, int max) => v < min ? min : v > max ? max : v;
    public static float Clamp01(float v) => Clamp(v, 0, 1);
    public static int RoundToInt(float f) => (int)MathF.Round(f);
    public static int FloorToInt(float f) => (int)MathF.Floor(f);
    public static int CeilToInt(float f) => (int)MathF.Ceiling(f);
    public static float Floor(float f) => MathF.Floor(f);
    public static float Pow(float f, float p) => MathF.Pow(f, p);
    public static float Sin(float f) => MathF.Sin(f);
    public static float Cos(float f) => MathF.Cos(f);
    public static float Atan2(float y, float x) => MathF.Atan2(y, x);
    public static float Repeat(float t, float length) => Clamp(t - MathF.Floor(t / length) * length, 0, length);
}

public struct Color
{
    public float r, g, b, a;
    public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    public Color(float r, float g, float b) : this(r, g, b, 1) { }
    public static Color white => new(1, 1, 1);
}

public static class Random
{
    static System.Random rng = new System.Random();
    /// <summary>
    /// This reseeds a System.Random, so a seed repeats this stub's own sequence but gives other
    /// numbers than Unity's generator does for the same seed.
    /// </summary>
    public static void InitState(int seed) => rng = new System.Random(seed);
    public static int Range(int min, int max) => min < max ? rng.Next(min, max) : min;
    public static float Range(float min, float max) => min + (max - min) * value;
    public static float value => (float)(rng.Next() / (double)(int.MaxValue - 1));
}
