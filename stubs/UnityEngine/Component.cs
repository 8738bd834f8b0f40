// Stand-in for the Unity engine (UnityEngine): Component, Behaviour and MonoBehaviour.

namespace UnityEngine;

public class Component : Object
{
    internal GameObject go;
    internal bool awoken, started, queued;

    public GameObject gameObject => go;
    public Transform transform => go.tr;
    public string tag { get => go.tag; set => go.tag = value; }
    public override string name { get => go is null ? base.name : go.name; set => go.name = value; }

    public T GetComponent<T>() => go.GetComponent<T>();
    public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
    public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
    public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
    public void SendMessage(string methodName, object value = null) => go.SendMessage(methodName, value);
}

public class Behaviour : Component
{
    bool on = true;
    public bool enabled
    {
        get => on;
        set
        {
            if (on == value) return;
            on = value;
            if (awoken && !destroyed && go.activeInHierarchy) EngineHost.Send(this, value ? "OnEnable" : "OnDisable");
        }
    }
}

public class MonoBehaviour : Behaviour { }
