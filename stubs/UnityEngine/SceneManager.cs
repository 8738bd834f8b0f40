// Stand-in for the Unity engine (UnityEngine.SceneManagement): scenes built by builders the host registers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement;

public struct Scene
{
    internal Scene(string name, int index) { this.name = name; buildIndex = index; }
    public string name { get; }
    internal int buildIndex;
}

public static class SceneManager
{
    internal static readonly Dictionary<string, Action> builders = new();
    internal static Scene active;

    public static Scene GetActiveScene() => active;

    // Destroys the scene's objects but DontDestroyOnLoad ones, builds the new scene, then OnLevelWasLoaded.
    public static void LoadScene(string sceneName)
    {
        if (!builders.TryGetValue(sceneName, out var build)) { Debug.LogError("Scene '" + sceneName + "' couldn't be loaded"); return; }
        foreach (var r in EngineHost.roots.ToArray()) if (!r.go.dontDestroy) EngineHost.Kill(r.go);
        active = new Scene(sceneName, builders.Keys.ToList().IndexOf(sceneName));
        EngineHost.Build(build);
        foreach (var c in EngineHost.All(true).SelectMany(g => g.components).ToList())
            if (c.awoken && !c.destroyed && c.go.activeInHierarchy) EngineHost.Send(c, "OnLevelWasLoaded", active.buildIndex);
    }
}
