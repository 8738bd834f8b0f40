// Stand-in for the Unity engine (UnityEngine): Transform hierarchy, RectTransform, RectTransformUtility.
using System.Collections.Generic;

namespace UnityEngine;

public class Transform : Component
{
    internal Transform parentT;
    internal List<Transform> children = new();
    Quaternion lr = Quaternion.identity;

    public Vector3 localPosition { get; set; }
    public Vector3 localScale { get; set; } = Vector3.one;
    public Vector3 position
    {
        get => parentT is null ? localPosition : parentT.TransformPoint(localPosition);
        set => localPosition = parentT is null ? value : parentT.InverseTransformPoint(value);
    }
    public Quaternion rotation
    {
        get => parentT is null ? lr : parentT.rotation * lr;
        set => lr = (parentT is null ? value : Quaternion.Inverse(parentT.rotation) * value.Norm()).Norm();
    }
    public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
    public Vector3 localEulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value); }
    public Vector3 lossyScale => parentT is null ? localScale : Vector3.Scale(parentT.lossyScale, localScale);
    public Vector3 forward => rotation * Vector3.forward;

    public Transform parent { get => parentT; set => SetParent(value); }
    public void SetParent(Transform p) => SetParent(p, true);
    public void SetParent(Transform p, bool worldPositionStays)
    {
        if (ReferenceEquals(p, parentT)) return;
        Vector3 wp = position, ws = lossyScale;
        Quaternion wr = rotation;
        bool was = go.activeInHierarchy;
        Siblings.Remove(this);
        parentT = p;
        Siblings.Add(this);
        if (worldPositionStays)
        {
            position = wp; rotation = wr;
            localScale = p is null ? ws : Div(ws, p.lossyScale);
        }
        EngineHost.ActiveChanged(go, was);
    }

    internal List<Transform> Siblings => parentT is null ? EngineHost.roots : parentT.children;
    internal Transform Root => parentT is null ? this : parentT.Root;
    public int childCount => children.Count;
    public Transform GetChild(int index) => children[index];
    public Transform Find(string n)
    {
        Transform t = this;
        foreach (var part in n.Split('/'))
        {
            t = t.children.Find(c => c.go.name == part);
            if (t is null) return null;
        }
        return t;
    }
    public int GetSiblingIndex() => Siblings.IndexOf(this);
    public void SetSiblingIndex(int index)
    {
        var s = Siblings;
        s.Remove(this);
        s.Insert(Mathf.Clamp(index, 0, s.Count), this);
    }
    public void SetAsFirstSibling() => SetSiblingIndex(0);
    public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

    public void Rotate(Vector3 eulers) => lr = (lr * Quaternion.Euler(eulers)).Norm();

    internal Vector3 TransformPoint(Vector3 p)
    {
        var w = localPosition + lr * Vector3.Scale(localScale, p);
        return parentT is null ? w : parentT.TransformPoint(w);
    }
    internal Vector3 InverseTransformPoint(Vector3 w)
    {
        var p = parentT is null ? w : parentT.InverseTransformPoint(w);
        return Div(Quaternion.Inverse(lr) * (p - localPosition), localScale);
    }
    static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);

    // AddComponent<RectTransform>() replaces the object's Transform, as in Unity.
    internal static RectTransform MakeRect(GameObject g)
    {
        Transform old = g.tr;
        if (old is RectTransform r) return r;
        Transform rt = r = new RectTransform { go = g, parentT = old.parentT, children = old.children, awoken = old.awoken,
            localPosition = old.localPosition, lr = old.lr.Norm(), localScale = old.localScale };
        foreach (var ch in rt.children) ch.parentT = rt;
        var s = old.Siblings;
        s[s.IndexOf(old)] = rt;
        g.components[g.components.IndexOf(old)] = rt;
        g.tr = rt;
        return r;
    }
}

/// <summary>
/// RectTransform adds nothing to Transform here, with no anchors, pivot, sizeDelta or rect as
/// Unity's has, so it places and converts points exactly as a plain Transform does.
/// </summary>
public class RectTransform : Transform { }

public static class RectTransformUtility
{
    public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
    {
        localPoint = Vector2.zero;
        Vector3 world = new Vector3(screenPoint.x, screenPoint.y, rect.position.z);
        if (cam)
        {
            var ray = cam.ScreenPointToRay(screenPoint);
            var n = rect.forward;
            float den = Vector3.Dot(n, ray.direction);
            if (Mathf.Abs(den) < 1e-6f) return false;
            float t = Vector3.Dot(rect.position - ray.origin, n) / den;
            if (t < 0) return false;
            world = ray.origin + ray.direction * t;
        }
        localPoint = rect.InverseTransformPoint(world);
        return true;
    }
}
