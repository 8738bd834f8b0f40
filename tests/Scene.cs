using System.IO;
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

    // A remote update: the host's settings with these "key=value" lines after them, which win as they are read later.
    public static void UpdateRemote(params string[] settings)
    {
        string file = Path.GetTempFileName();
        File.WriteAllText(file, File.ReadAllText(Program.RemoteFile()) + "\n" + string.Join("\n", settings) + "\n");
        EngineHost.LoadRemoteSettings(file);
        File.Delete(file);
    }

    public static T Get<T>(string path) where T : Component => EngineHost.Find(path).GetComponent<T>();
}
