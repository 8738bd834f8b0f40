// Stand-in for the Unity engine (UnityEngine): Object — identity, null semantics, Instantiate (deep clone), DestroyImmediate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine;

public class Object
{
    string _name = "";
    internal bool destroyed;

    public virtual string name { get => _name; set => _name = value; }

    public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
    public static bool operator ==(Object a, Object b)
    {
        bool an = !a, bn = !b;
        return an || bn ? an && bn : ReferenceEquals(a, b);
    }
    public static bool operator !=(Object a, Object b) => !(a == b);
    public override bool Equals(object o) => o is Object x ? this == x : o is null && destroyed;
    public override int GetHashCode() => base.GetHashCode();
    public override string ToString() => name + " (" + GetType().FullName + ")";
    internal Object CloneRaw() => (Object)MemberwiseClone();

    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Cloner.Clone(original, null, position, rotation);
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Cloner.Clone(original, parent, position, rotation);

    public static void DestroyImmediate(Object o) => EngineHost.Kill(o);
    public static void DontDestroyOnLoad(Object o)
    {
        var g = o as GameObject ?? (o as Component)?.go;
        if (g) g.tr.Root.go.dontDestroy = true;
    }
    public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
    public static T[] FindObjectsOfType<T>() where T : Object => EngineHost.All(true).SelectMany(g => g.components).OfType<T>().ToArray();
}

// Instantiate: copies a hierarchy as Unity's serializer does. Game scripts keep only their serialized fields
// (public or [SerializeField]); engine types copy all fields. References into the copy are remapped.
static class Cloner
{
    static readonly Assembly Stubs = typeof(Object).Assembly;
    static readonly Dictionary<Type, FieldInfo[]> fields = new();
    const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    internal static Object Clone(Object orig, Transform parent, Vector3 pos, Quaternion rot)
    {
        var src = orig as GameObject ?? (orig as Component)?.go;
        // Objects that are neither a GameObject nor a Component get a shallow memberwise copy that
        // shares every reference field and ignores position and rotation. Unity copies such
        // objects through their serialized data.
        if (src is null) { var o = orig.CloneRaw(); o.name = orig.name + "(Clone)"; return o; }
        var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
        var order = new List<object>();
        Plan(src.tr, map, order);
        foreach (var s in order) Copy(s, map[s], map);
        var root = (GameObject)map[src];
        root.dontDestroy = false;
        root.name = src.name + "(Clone)";
        root.tr.parentT = parent;
        (parent is null ? EngineHost.roots : parent.children).Add(root.tr);
        root.tr.position = pos; root.tr.rotation = rot;
        var made = order.OfType<Component>().Select(c => (Component)map[c]).ToList();
        foreach (var c in made) c.awoken = c.started = c.queued = false;
        foreach (var c in made) EngineHost.Arrive(c);
        return (Object)map[orig];
    }

    static void Plan(Transform t, Dictionary<object, object> map, List<object> order)
    {
        map[t.go] = RuntimeHelpers.GetUninitializedObject(typeof(GameObject));
        order.Add(t.go);
        foreach (var c in t.go.components) { map[c] = Activator.CreateInstance(c.GetType(), true); order.Add(c); }
        foreach (var ch in t.children) Plan(ch, map, order);
    }

    static void Copy(object s, object d, Dictionary<object, object> map)
    {
        foreach (var f in Fields(s.GetType())) f.SetValue(d, Remap(f.GetValue(s), map));
    }

    static FieldInfo[] Fields(Type t)
    {
        if (fields.TryGetValue(t, out var r)) return r;
        var l = new List<FieldInfo>();
        for (var x = t; x != null && x != typeof(object); x = x.BaseType)
            foreach (var f in x.GetFields(All | BindingFlags.DeclaredOnly))
                if (!f.IsDefined(typeof(NonSerializedAttribute)) && (x.Assembly == Stubs
                    || !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && Ser(f.FieldType)))
                    l.Add(f);
        return fields[t] = l.ToArray();
    }

    static bool Ser(Type t) =>
        t.IsArray ? Ser(t.GetElementType())
        : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? Ser(t.GetGenericArguments()[0])
        : t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
          || (t.Assembly == Stubs ? t.IsValueType : UserSerializable(t));

    static bool UserSerializable(Type t) => t.Assembly != typeof(object).Assembly && t.IsDefined(typeof(SerializableAttribute), false);

    static object Remap(object v, Dictionary<object, object> map)
    {
        // A null field stays null in the copy. Unity's serializer turns a null field of a
        // [Serializable] class type into a new instance.
        if (v is null) return null;
        if (map.TryGetValue(v, out var m)) return m;
        var t = v.GetType();
        if (v is Object || v is string || t.IsPrimitive || t.IsEnum) return v;
        if (v is Delegate d)
            return Delegate.Combine(d.GetInvocationList().Select(x => x.Target != null && map.TryGetValue(x.Target, out var nt)
                ? Delegate.CreateDelegate(x.GetType(), nt, x.Method) : x).ToArray());
        if (v is Array a && a.Rank == 1)
        {
            var n = (Array)a.Clone(); map[v] = n;
            for (int i = 0; i < a.Length; i++) n.SetValue(Remap(a.GetValue(i), map), i);
            return n;
        }
        if (v is IList l && t.IsGenericType)
        {
            var n = (IList)Activator.CreateInstance(t); map[v] = n;
            foreach (var x in l) n.Add(Remap(x, map));
            return n;
        }
        if (v is IDictionary dd)
        {
            var n = (IDictionary)Activator.CreateInstance(t); map[v] = n;
            foreach (DictionaryEntry e in dd) n[Remap(e.Key, map)] = Remap(e.Value, map);
            return n;
        }
        if (t.Assembly == Stubs ? t.IsValueType : !UserSerializable(t)) return v;
        var c = t.IsValueType || t.GetConstructor(All, null, Type.EmptyTypes, null) != null
            ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
        // Mapping the original to its copy keeps shared references shared and cycles intact.
        // Unity's default serialization gives each field its own inline copy of a plain
        // serializable object.
        if (!t.IsValueType) map[v] = c;
        Copy(v, c, map);
        return c;
    }
}
