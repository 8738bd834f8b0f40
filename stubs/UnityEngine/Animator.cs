// Stand-in for the Unity engine (UnityEngine): Animator driven by a plain controller (trigger → state, state → events + next state).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Animator : Behaviour
{
    RuntimeAnimatorController ctl;
    readonly Dictionary<string, object> prm = new();
    readonly Dictionary<int, string> cur = new();
    readonly Dictionary<int, int> due = new();  // layer → frame its state was entered, events not yet sent
    [NonSerialized] List<StateMachineBehaviour> smbs;

    public RuntimeAnimatorController runtimeAnimatorController { get => ctl; set { ctl = value; smbs = null; } }
    public float speed = 1;

    public void Play(string stateName) => Play(stateName, 0);
    public void Play(string stateName, int layer) => Enter(Math.Max(layer, 0), stateName);
    public void Play(string stateName, int layer, float normalizedTime) => Play(stateName, layer);

    public void SetTrigger(string name)
    {
        prm[name] = true;
        if (ctl != null && ctl.triggers.TryGetValue(name, out var to)) { prm[name] = false; Enter(to.layer, to.state); }
    }
    public void ResetTrigger(string name) => prm[name] = false;
    public void SetBool(string name, bool value) => prm[name] = value;
    public bool GetBool(string name) => Get<bool>(name);
    public void SetFloat(string name, float value) => prm[name] = value;
    public float GetFloat(string name) => Get<float>(name);
    public void SetInteger(string name, int value) => prm[name] = value;
    T Get<T>(string name) => prm.TryGetValue(name, out var v) && v is T t ? t : default;

    public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(cur.TryGetValue(layerIndex, out var s) ? s : "");

    // Unity starts an enabled animator in its controller's default state: here the first one given.
    void OnEnable() { if (ctl?.first != null) Enter(0, ctl.first); }

    void Enter(int layer, string state)
    {
        cur[layer] = state;
        due[layer] = EngineHost.frame;
        if (ctl == null) return;
        smbs ??= ctl.behaviours.Select(b => (StateMachineBehaviour)b.CloneRaw()).ToList();
        foreach (var b in smbs) b.OnStateEnter(this, new AnimatorStateInfo(state), layer);
    }

    // Once a frame: a state entered in an earlier frame sends its events, then the next state is entered.
    internal void Step()
    {
        if (ctl == null || speed <= 0) return;
        foreach (var layer in due.Keys.ToArray())
        {
            if (!due.TryGetValue(layer, out var f) || f >= EngineHost.frame) continue;
            due.Remove(layer);
            // The host's clips are those of the base layer; other layers only hold their state.
            if (layer != 0 || !ctl.states.TryGetValue(cur[layer], out var st)) continue;
            var entered = cur[layer];
            foreach (var e in st.events) if (gameObject.activeInHierarchy) SendMessage(e);
            // An event that started another state wins over the clip's follow-up.
            if (st.next != null && cur[layer] == entered && !due.ContainsKey(layer)) Enter(layer, st.next);
        }
        if (smbs != null)
            foreach (var kv in cur.ToArray()) foreach (var b in smbs) b.OnStateMove(this, new AnimatorStateInfo(kv.Value), kv.Key);
    }
}

public class RuntimeAnimatorController : Object
{
    internal readonly Dictionary<string, (string state, int layer)> triggers = new();
    internal readonly Dictionary<string, (string next, string[] events)> states = new();
    internal readonly List<StateMachineBehaviour> behaviours = new();

    public RuntimeAnimatorController Trigger(string trigger, string state, int layer = 0) { triggers[trigger] = (state, layer); return this; }
    internal string first;
    public RuntimeAnimatorController State(string state, string next, params string[] events) { first ??= state; states[state] = (next, events); return this; }
    public RuntimeAnimatorController Behaviour(StateMachineBehaviour behaviour) { behaviours.Add(behaviour); return this; }
}

// Each Animator gets its own copy of the controller's behaviours, as Unity instantiates them per animator.
public class StateMachineBehaviour : Object
{
    public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    public virtual void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
}

public struct AnimatorStateInfo
{
    readonly string state;
    internal AnimatorStateInfo(string state) { this.state = state; }
    public bool IsName(string name) => state.Length > 0 && (name == state || name.EndsWith("." + state));
}
