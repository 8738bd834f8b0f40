// Stand-in for the Unity engine (UnityEngine): GameObject — components, tags, activation, lookups.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public sealed class GameObject : Object
{
    internal List<Component> components = new();
    internal Transform tr;
    internal bool active = true, dontDestroy;

    public GameObject(string name)
    {
        this.name = name;
        tr = new Transform { go = this };
        components.Add(tr);
        EngineHost.roots.Add(tr);
    }

    public Transform transform => tr;
    public GameObject gameObject => this;
    /// <summary>
    /// This stub accepts any string as a tag, while Unity throws when the tag is not defined in the
    /// project.
    /// </summary>
    public string tag { get; set; } = "Untagged";
    public bool activeSelf => active;
    public bool activeInHierarchy => active && (tr.parentT is null || tr.parentT.go.activeInHierarchy);

    public void SetActive(bool value)
    {
        if (value == active) return;
        bool was = activeInHierarchy;
        active = value;
        EngineHost.ActiveChanged(this, was);
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
    public Component AddComponent(Type type)
    {
        foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
            if (GetComponent(r.m_Type0) is null) AddComponent(r.m_Type0);
        if (type == typeof(RectTransform)) return Transform.MakeRect(this);
        var c = (Component)Activator.CreateInstance(type, true);
        c.go = this;
        components.Add(c);
        EngineHost.Arrive(c);
        return c;
    }

    public T GetComponent<T>() { foreach (var c in components) if (c is T t) return t; return default; }
    public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
    public T[] GetComponents<T>() => components.OfType<T>().ToArray();
    public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
    public T[] GetComponentsInChildren<T>(bool includeInactive = false)
    {
        var l = new List<T>();
        if (includeInactive || activeInHierarchy) Collect(tr, includeInactive, l);
        return l.ToArray();
    }
    static void Collect<T>(Transform t, bool inactive, List<T> l)
    {
        l.AddRange(t.go.components.OfType<T>());
        foreach (var ch in t.children) if (inactive || ch.go.active) Collect(ch, inactive, l);
    }
    public T GetComponentInParent<T>()
    {
        for (var t = tr; !(t is null); t = t.parentT)
            if (t.go.activeInHierarchy && t.go.GetComponent<T>() is T c) return c;
        return default;
    }

    public void SendMessage(string methodName, object value = null) => EngineHost.SendMessage(this, methodName, value);

    public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
    public static GameObject FindGameObjectWithTag(string tag) => EngineHost.All(true).FirstOrDefault(g => g.tag == tag);
    public static GameObject[] FindGameObjectsWithTag(string tag) => EngineHost.All(true).Where(g => g.tag == tag).ToArray();
}
