// Stand-in for the Unity engine (UnityEngine): the host side — messages by name, frames, scene building, destruction.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public static class EngineHost
{
    internal static readonly List<Transform> roots = new();
    internal static int building, frame;
    static List<Component> pending = new();
    static readonly Dictionary<(Type, string), MethodInfo> methods = new();

    public static IEnumerable<GameObject> Roots => roots.Select(t => t.go).ToArray();
    public static void RegisterScene(string name, Action build) => SceneManager.builders[name] = build;
    public static string PrefsPath { get => PlayerPrefs.path; set => PlayerPrefs.Load(value); }
    public static void LoadRemoteSettings(string path) => RemoteSettings.Load(path);

    public static GameObject Find(string path)
    {
        var parts = path.Split(new[] { '/' }, 2);
        foreach (var r in roots)
            if (r.go.name == parts[0] && (parts.Length == 1 ? r : r.Find(parts[1])) is Transform t) return t.go;
        return null;
    }

    // A physics contact: b's collider and a Collision of b go to a's scripts; none (false) when either is hidden.
    public static bool Touch(GameObject a, GameObject b)
    {
        if (!a.activeInHierarchy || !b.activeInHierarchy) return false;   // the engine has no contacts with hidden objects
        var col = b.GetComponent<Collider>();
        var hit = new Collision(b);
        // Every script on a gets both OnTriggerEnter and OnCollisionEnter, whatever isTrigger is
        // and whether a Rigidbody exists, and b's scripts get nothing. Unity sends only one of the
        // two, picked by the trigger flags, and sends it to both objects.
        foreach (var c in a.components.ToArray()) { Send(c, "OnTriggerEnter", col); Send(c, "OnCollisionEnter", hit); }
        return true;
    }

    public static void RunFrames(int n, float dt = 0.02f)
    {
        for (int i = 0; i < n; i++)
        {
            frame++;
            Time.deltaTime = dt;
            var all = All(true).SelectMany(g => g.components).ToList();
            foreach (var c in all)
                if (c is MonoBehaviour && !c.started && Live(c)) { c.started = true; Send(c, "Start"); }
            // Each frame runs exactly one FixedUpdate pass, with Time.deltaTime at dt. Unity runs
            // FixedUpdate at its own fixed timestep, zero or more times a frame, and
            // Time.deltaTime there reads as the fixed step.
            Pass(all, "FixedUpdate");
            // Bodies move by velocity alone, with no gravity, drag or collision response, unlike
            // Unity's Rigidbody.
            foreach (var c in all) if (c is Rigidbody rb && Live(c)) c.transform.position += rb.velocity * Time.deltaTime;
            Pass(all, "Update");
            Pass(all, "LateUpdate");
            foreach (var c in all) if (c is NavMeshAgent a && Live(c)) a.Step(Time.deltaTime);
            foreach (var c in all) if (c is Animator a && Live(c)) a.Step();
        }
    }

    // The exceptions that game scripts threw in engine messages, as printed.
    public static readonly List<string> Errors = new List<string>();

    public static void Reset()
    {
        PlayerPrefs.path = null;
        foreach (var r in roots.ToArray()) Kill(r.go);
        roots.Clear(); pending.Clear();
        building = frame = 0;
        PlayerPrefs.data.Clear();
        RemoteSettings.Clear();
        Time.deltaTime = 0.02f;
        Application.OpenedURLs.Clear();
        Errors.Clear();
        Application.isEditor = false;
        Input.Clear();
        SceneManager.active = default;
        Firebase.Analytics.FirebaseAnalytics.Reset();
        AdNetwork.Ads.Reset();
        Billing.Store.Reset();
    }

    static bool Live(Component c) => c.awoken && !c.destroyed && c.go.activeInHierarchy && (!(c is Behaviour b) || b.enabled);
    static void Pass(List<Component> all, string msg) { foreach (var c in all) if (c.started && Live(c)) Send(c, msg); }

    internal static List<GameObject> All(bool activeOnly)
    {
        var l = new List<GameObject>();
        foreach (var r in roots) Walk(r, activeOnly, l);
        return l;
    }
    static void Walk(Transform t, bool activeOnly, List<GameObject> l)
    {
        if (activeOnly && !t.go.active) return;
        l.Add(t.go);
        foreach (var c in t.children) Walk(c, activeOnly, l);
    }

    // Messages by name, private and inherited private ones too; the most derived declaration wins.
    static MethodInfo Method(Type t, string name)
    {
        if (methods.TryGetValue((t, name), out var m)) return m;
        for (var x = t; m is null && x != null && x != typeof(MonoBehaviour); x = x.BaseType)
            m = x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                .FirstOrDefault(i => i.Name == name && i.GetParameters().Length <= 1);
        return methods[(t, name)] = m;
    }
    internal static bool Send(Component c, string msg, object arg = null)
    {
        if (!(c is MonoBehaviour || c is Animator)) return false;
        var m = Method(c.GetType(), msg);
        if (m is null) return false;
        try { m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg }); }
        catch (Exception e) { Errors.Add("Exception in " + c.GetType().Name + "." + msg + ": " + (e is TargetInvocationException t ? t.InnerException : e)); Console.WriteLine(Errors[^1]); }
        return true;
    }
    internal static void SendMessage(GameObject g, string msg, object arg)
    {
        bool got = false;
        foreach (var c in g.components.ToArray()) got |= Send(c, msg, arg);
        if (!got) Debug.LogError("SendMessage " + msg + " has no receiver!");
    }

    // Awake + OnEnable; inside a scene builder they wait until the builder returns.
    internal static void Arrive(Component c) { if (building > 0 || c.go.activeInHierarchy) Wake(c); }
    internal static void Wake(Component c)
    {
        if (building > 0) { if (!c.queued) { c.queued = true; pending.Add(c); } return; }
        c.awoken = true;
        Send(c, "Awake");
        if (c is Behaviour b && b.enabled && !c.destroyed && c.go.activeInHierarchy) Send(c, "OnEnable");
    }
    internal static void Build(Action build)
    {
        building++;
        try { build(); } finally { building--; }
        if (building > 0) return;
        var l = pending;
        pending = new List<Component>();
        foreach (var c in l) { c.queued = false; if (!c.destroyed && !c.awoken && c.go.activeInHierarchy) Wake(c); }
    }

    internal static void ActiveChanged(GameObject g, bool was)
    {
        if (was && !g.activeInHierarchy) Disable(g);
        else if (!was && g.activeInHierarchy) Enable(g);
    }
    // g has just become active in the hierarchy.
    internal static void Enable(GameObject g)
    {
        foreach (var c in g.components.ToArray())
        {
            if (c.destroyed || !g.activeInHierarchy) return;
            if (!c.awoken) Wake(c);
            else if (c is Behaviour b && b.enabled) Send(c, "OnEnable");
        }
        foreach (var ch in g.tr.children.ToArray()) if (ch.go.active && !ch.go.destroyed && g.activeInHierarchy) Enable(ch.go);
    }
    // g was active in the hierarchy and is no more.
    internal static void Disable(GameObject g)
    {
        foreach (var c in g.components.ToArray()) if (c.awoken && !c.destroyed && c is Behaviour b && b.enabled) Send(c, "OnDisable");
        foreach (var ch in g.tr.children.ToArray()) if (ch.go.active) Disable(ch.go);
    }

    internal static void Kill(Object o)
    {
        if (o is null || o.destroyed) return;
        if (o is GameObject g)
        {
            if (g.activeInHierarchy) Disable(g);
            Dying(g);
            g.tr.Siblings.Remove(g.tr);
        }
        else if (o is Transform) Debug.LogError("Destroying the transform component is not permitted.");
        else if (o is Component c)
        {
            if (c.awoken && c is Behaviour b && b.enabled && c.go.activeInHierarchy) Send(c, "OnDisable");
            if (c.awoken) Send(c, "OnDestroy");
            c.destroyed = true;
            c.go.components.Remove(c);
        }
        else o.destroyed = true;
    }
    static void Dying(GameObject g)
    {
        g.destroyed = true;
        foreach (var c in g.components.ToArray()) { if (c.awoken) Send(c, "OnDestroy"); c.destroyed = true; }
        foreach (var ch in g.tr.children.ToArray()) Dying(ch.go);
    }
}
