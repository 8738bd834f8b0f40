// Stand-in for the Unity engine (UnityEngine): colliders as axis-aligned boxes, Rigidbody, Collision, Physics.Raycast.
using System;

namespace UnityEngine;

public class Collider : Component
{
    public bool isTrigger;
    public Vector3 size = Vector3.one;
    internal virtual Vector3 LocalSize => size;
    public Bounds bounds
    {
        // The box is axis-aligned and centred on the transform, with the object's rotation and any
        // collider centre offset ignored. Unity's bounds enclose the rotated shape.
        get { var s = Vector3.Scale(LocalSize, transform.lossyScale); return new Bounds(transform.TransformPoint(Vector3.zero), new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z))); }
    }
}
public class BoxCollider : Collider { }
public class SphereCollider : Collider
{
    public float radius = 0.5f;
    /// <summary>
    /// A sphere counts as its bounding cube, so a ray through a corner of the cube hits it, where
    /// Unity's SphereCollider would not.
    /// </summary>
    internal override Vector3 LocalSize => Vector3.one * (2 * radius);
}
public class CapsuleCollider : Collider
{
    public float radius = 0.5f;
    public float height = 2;
    internal override Vector3 LocalSize => new Vector3(2 * radius, Math.Max(height, 2 * radius), 2 * radius);
}

public struct Bounds(Vector3 center, Vector3 size)
{
    public Vector3 center = center, size = size;
    public Vector3 extents => size / 2;
    public Vector3 min => center - extents;
    public Vector3 max => center + extents;
}

// No physics engine: the frame loop moves non-kinematic bodies by their velocity.
public class Rigidbody : Component
{
    public Vector3 velocity;
}

public class Collision
{
    internal Collision(GameObject g) { gameObject = g; collider = g.GetComponent<Collider>(); }
    public Collider collider { get; }
    public GameObject gameObject { get; }
}

public struct Ray
{
    public Vector3 origin, direction;
    public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
}

public struct RaycastHit
{
    public Collider collider { get; internal set; }
    public float distance { get; internal set; }
}

public static class Physics
{
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) => Raycast(origin, direction, out hitInfo, Mathf.Infinity);
    // Nearest box in front of the origin (a ray starting inside a box does not hit it, as in Unity).
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
    {
        hitInfo = default;
        var d = direction.normalized;
        if (d == Vector3.zero) return false;
        foreach (var g in EngineHost.All(true))
            foreach (var c in g.components)
            {
                if (!(c is Collider col)) continue;
                var b = col.bounds;
                float t0 = float.NegativeInfinity, t1 = float.PositiveInfinity;
                for (int i = 0; i < 3 && t0 <= t1; i++)
                {
                    float o = A(origin, i), dd = A(d, i), lo = A(b.min, i), hi = A(b.max, i);
                    if (Math.Abs(dd) < 1e-8f) { if (o < lo || o > hi) t0 = float.PositiveInfinity; continue; }
                    float ta = (lo - o) / dd, tb = (hi - o) / dd;
                    t0 = Math.Max(t0, Math.Min(ta, tb));
                    t1 = Math.Min(t1, Math.Max(ta, tb));
                }
                if (t0 <= t1 && t0 >= 0 && t0 <= maxDistance && (hitInfo.collider is null || t0 < hitInfo.distance))
                    hitInfo = new RaycastHit { collider = col, distance = t0 };
            }
        return !(hitInfo.collider is null);
    }
    static float A(Vector3 v, int i) => i == 0 ? v.x : i == 1 ? v.y : v.z;
}
