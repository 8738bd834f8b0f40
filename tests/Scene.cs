using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the example host does: empty saved data, the remote settings, the named scene, one frame.
public static class Scene
{
    public static void Open(string name = "Menu")
    {
        EngineHost.Reset();
        Program.RegisterScenes();
        EngineHost.LoadRemoteSettings(Program.RemoteFile());
        SceneManager.LoadScene(name);
        EngineHost.RunFrames(1);
    }

    public static T Get<T>(string path) where T : Component => EngineHost.Find(path).GetComponent<T>();
}
