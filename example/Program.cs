// The host: does Unity's part. Registers the two scenes, opens the menu, then reads commands from
// standard input, one a line, and prints what each did.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;
using CnControls;

public static class Program
{
    /// <summary>
    /// Printed once at start and again by the default case, so any unknown command or wrong word
    /// count shows it, because each case's when guard then fails.
    /// </summary>
    const string Usage = "commands: call <path> <Component> <Method> [args] | frames <n> [seconds] | touch <path> <path> | axis <name> <value> | pointer <x> <y> | show <path> | prefs | quit";
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    /// <summary>
    /// Virtual axes made by the axis command, keyed by name, so each name is registered with
    /// CnInputManager once and later commands only change its value.
    /// </summary>
    static readonly Dictionary<string, VirtualAxis> Axes = new Dictionary<string, VirtualAxis>();

    // The scenes as the game names them; index = build order.
    public static void RegisterScenes()
    {
        EngineHost.RegisterScene("Menu", MenuScene.Build);
        EngineHost.RegisterScene("Game", GameScene.Build);
    }

    // example/remote.txt: found from the working folder up, else beside this source file.
    public static string RemoteFile()
    {
        for (var d = new DirectoryInfo(Directory.GetCurrentDirectory()); d != null; d = d.Parent)
            if (File.Exists(Path.Combine(d.FullName, "example", "remote.txt"))) return Path.Combine(d.FullName, "example", "remote.txt");
        return Path.Combine(Path.GetDirectoryName(Here()), "remote.txt");
    }
    /// <summary>
    /// CallerFilePath fills source at compile time with this file's path, so the fallback does not
    /// depend on the working folder.
    /// </summary>
    static string Here([CallerFilePath] string source = "") => source;

    /// <summary>
    /// Order matters: prefs path and scenes are set before remote settings load and before the menu
    /// scene is loaded by name.
    /// </summary>
    public static void Main()
    {
        EngineHost.PrefsPath = "game.prefs";
        RegisterScenes();
        EngineHost.LoadRemoteSettings(RemoteFile());
        // Taken before the menu loads, so Notable prints every panel and sound the menu brings.
        var before = Snapshot();
        SceneManager.LoadScene("Menu");
        EngineHost.RunFrames(1);
        Console.WriteLine("scene Menu opened");
        Notable(before);
        Console.WriteLine(Usage);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Words split on spaces with empty entries dropped, so blank lines are skipped and no
            // argument can contain a space.
            var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) continue;
            if (w[0] == "quit") break;
            before = Snapshot();
            // A failing command is printed and the loop goes on; Notable and the save still run
            // after it.
            try { Run(w); }
            catch (Exception e) { Error(e); }
            Notable(before);
            PlayerPrefs.Save();
        }
        PlayerPrefs.Save();
    }

    static void Run(string[] w)
    {
        switch (w[0])
        {
            // Words after the method name become its arguments.
            case "call" when w.Length >= 4: Call(Find(w[1]), w[2], w[3], w.Skip(4).ToArray()); break;
            case "frames" when w.Length >= 2:
                int n = int.Parse(w[1]);
                // Step defaults to 0.02 s; the invariant culture makes "0.5" parse with a dot
                // everywhere.
                float dt = w.Length > 2 ? float.Parse(w[2], Inv) : 0.02f;
                EngineHost.RunFrames(n, dt);
                Console.WriteLine($"ran {n} frames of {dt.ToString(Inv)} s");
                break;
            case "touch" when w.Length == 3:
                // One frame runs whether or not the touch was delivered.
                if (EngineHost.Touch(Find(w[1]), Find(w[2]))) Console.WriteLine($"touch {w[1]} -> {w[2]}");
                else Console.WriteLine($"touch {w[1]} -> {w[2]}: not delivered, a hidden object has no contacts");
                EngineHost.RunFrames(1);
                break;
            case "axis" when w.Length == 3:
                if (!Axes.TryGetValue(w[1], out var axis))
                    CnInputManager.RegisterVirtualAxis(Axes[w[1]] = axis = new VirtualAxis(w[1]));
                axis.Value = float.Parse(w[2], Inv);
                Console.WriteLine($"axis {w[1]} = {axis.Value.ToString(Inv)}");
                break;
            case "pointer" when w.Length == 3:
                Input.mousePosition = new Vector3(float.Parse(w[1], Inv), float.Parse(w[2], Inv), 0);
                Console.WriteLine($"pointer at {w[1]} {w[2]}");
                break;
            case "show" when w.Length == 2: Show(Find(w[1]), w[1]); break;
            case "prefs": Prefs(); break;
            default: Console.WriteLine(Usage); break;
        }
    }

    static GameObject Find(string path)
    {
        var go = EngineHost.Find(path);
        // An ArgumentException, so Error prints just its message without a stack line.
        if (go == null) throw new ArgumentException("no object " + path);
        return go;
    }

    // A button or event trigger: the named component's method, arguments converted to its parameters.
    // A click takes a frame, so one frame runs after it.
    static void Call(GameObject go, string comp, string method, string[] args)
    {
        // The first component whose short or full type name matches is used.
        var c = go.GetComponents<Component>().FirstOrDefault(x => x.GetType().Name == comp || x.GetType().FullName == comp)
            ?? throw new ArgumentException($"no {comp} on {go.name}");
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        // Picks the first method, public or not, whose parameter count fits: at least its required
        // parameters and at most all of them. M(int a, int b = 0) accepts one or two arguments.
        var m = c.GetType().GetMethods(All)
            .FirstOrDefault(x => x.Name == method && args.Length <= x.GetParameters().Length && args.Length >= x.GetParameters().Count(p => !p.IsOptional));
        // Only with no fitting method and exactly one argument does the name fall back to a field;
        // no frame runs after a field is set.
        if (m == null && args.Length == 1 && c.GetType().GetField(method, All) is FieldInfo f)
        {
            // a field the user fills in, e.g. typing into an InputField
            f.SetValue(c, Convert(args[0], f.FieldType));
            Console.WriteLine($"{comp}.{method} = {args[0]}");
            return;
        }
        if (m == null) throw new ArgumentException($"no {comp}.{method} taking {args.Length} argument(s)");
        var ps = m.GetParameters();
        // Parameters without an argument take their declared default value.
        var values = ps.Select((p, i) => i < args.Length ? Convert(args[i], p.ParameterType) : p.DefaultValue).ToArray();
        Console.WriteLine($"{comp}.{method}({string.Join(", ", args)})");
        object result;
        try { result = m.Invoke(c, values); }
        catch (TargetInvocationException e) { Error(e.InnerException); return; }
        if (m.ReturnType != typeof(void)) Console.WriteLine("  returned " + (result ?? "null"));
        EngineHost.RunFrames(1);
    }

    static object Convert(string s, Type t)
    {
        // An enum accepts its number or its member name: "1" gives the member with value 1.
        if (t.IsEnum) return int.TryParse(s, out int i) ? Enum.ToObject(t, i) : Enum.Parse(t, s);
        if (t == typeof(string)) return s;
        return System.Convert.ChangeType(s, t, Inv);
    }

    static void Error(Exception e)
    {
        if (e is ArgumentException) { Console.WriteLine("  error: " + e.Message); return; }
        // Only the first stack trace line is kept, to point at where it was thrown.
        var at = e.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
        Console.WriteLine($"  error: {e.GetType().Name}: {e.Message} {at}");
    }

    // What a person would see: active objects' texts, sprites and meshes, indented by depth.
    static void Show(GameObject go, string path)
    {
        // activeSelf true with activeInHierarchy false means an ancestor is off.
        Console.WriteLine($"{path}: {(go.activeInHierarchy ? "shown" : go.activeSelf ? "active, under a hidden parent" : "hidden")}");
        if (go.activeInHierarchy) ShowTree(go.transform, 1);
    }

    /// <summary>
    /// Children are gathered before the object itself, so an object is listed only when it or a
    /// descendant shows something; the starting object's own name is never printed, only its
    /// descendants, indented two spaces per level below it.
    /// </summary>
    static bool ShowTree(Transform t, int depth, List<string> outLines = null)
    {
        var lines = new List<string>();
        var seen = Seen(t.gameObject);
        for (int i = 0; i < t.childCount; i++)
            if (t.GetChild(i).gameObject.activeSelf) ShowTree(t.GetChild(i), depth + 1, lines);
        if (seen.Length == 0 && lines.Count == 0) return false;
        var own = new string(' ', (depth - 1) * 2) + t.name + (seen.Length > 0 ? ": " + seen : "");
        if (outLines == null) { if (depth > 1) Console.WriteLine(own); lines.ForEach(Console.WriteLine); }
        else { outLines.Add(own); outLines.AddRange(lines); }
        return true;
    }

    static string Seen(GameObject go)
    {
        var parts = new List<string>();
        foreach (var c in go.GetComponents<Component>())
        {
            // Disabled behaviours are skipped; SpriteRenderer is a Renderer, not a Behaviour, so
            // its enabled flag is checked in its own case.
            if (c is Behaviour b && !b.enabled) continue;
            string s = c switch
            {
                UnityEngine.UI.Text x => Quote(x.text),
                UnityEngine.UI.InputField x => Quote(x.text),
                TMPro.TextMeshProUGUI x => Quote(x.text),
                TMPro.TextMeshPro x => Quote(x.text),
                TextMesh x => Quote(x.text),
                UnityEngine.UI.Image x => x.sprite ? "[" + x.sprite.name + "]" : null,
                SpriteRenderer x => x.enabled && x.sprite ? "[" + x.sprite.name + "]" : null,
                SkinnedMeshRenderer x => x.sharedMesh ? "{" + x.sharedMesh.name + "}" : null,
                MeshFilter x => x.sharedMesh ? "{" + x.sharedMesh.name + "}" : null,
                _ => null
            };
            // Empty texts, quoted as "", are dropped.
            if (s != null && s != "\"\"") parts.Add(s);
        }
        return string.Join(" ", parts);
    }

    /// <summary>
    /// Null prints as empty and newlines are escaped, so each text stays on one output line.
    /// </summary>
    static string Quote(string s) => "\"" + (s ?? "").Replace("\n", "\\n") + "\"";

    static void Prefs()
    {
        // Saving first makes the file hold current values; lines are then sorted ordinally.
        PlayerPrefs.Save();
        // Each line keeps its text up to and including the first '=' and skips the two characters
        // after it.
        foreach (var l in File.Exists(EngineHost.PrefsPath) ? File.ReadAllLines(EngineHost.PrefsPath).OrderBy(x => x, StringComparer.Ordinal) : Enumerable.Empty<string>())
            Console.WriteLine("  " + l.Substring(0, l.IndexOf('=') + 1) + l.Substring(l.IndexOf('=') + 3));  // drop the type tag
    }

    // Scene, music and screens, to print what changed after a command.
    static Dictionary<string, string> Snapshot()
    {
        // Keys are scene, music, sound and one "shows <path>" per shown panel.
        var s = new Dictionary<string, string> { ["scene"] = SceneManager.GetActiveScene().name };
        var a = AudioManager.Link;
        // Music is recorded even when stopped or muted, marked so; sound only while playing.
        if (a && a.sourceBackground && a.sourceBackground.clip)
            s["music"] = a.sourceBackground.clip.name + (a.sourceBackground.isPlaying ? "" : " (stopped)") + (a.sourceBackground.mute ? " (muted)" : "");
        if (a && a.sourceSound && a.sourceSound.clip && a.sourceSound.isPlaying) s["sound"] = a.sourceSound.clip.name;
        // Only active root objects named Canvas are searched.
        foreach (var root in EngineHost.Roots.Where(r => r.name == "Canvas" && r.activeSelf)) Panels(root.transform, "Canvas", 1, s);
        return s;
    }

    // Shown panels: active objects without a picture or text of their own, three levels down.
    static void Panels(Transform t, string path, int depth, Dictionary<string, string> s)
    {
        for (int i = 0; i < t.childCount; i++)
        {
            var c = t.GetChild(i);
            // Objects with an Image or Text are neither recorded nor descended into.
            if (!c.gameObject.activeSelf || c.GetComponent<UnityEngine.UI.Image>() || c.GetComponent<UnityEngine.UI.Text>()) continue;
            // The empty value means only the key's presence is compared.
            s["shows " + path + "/" + c.name] = "";
            // Depth runs from 1 to 3, so paths reach at most Canvas/a/b/c.
            if (depth < 3) Panels(c, path + "/" + c.name, depth + 1, s);
        }
    }

    static void Notable(Dictionary<string, string> before)
    {
        var now = Snapshot();
        // Changed means a new key or a different value.
        var changed = now.Where(kv => !before.TryGetValue(kv.Key, out var v) || v != kv.Value).Select(kv => kv.Key).ToList();
        var gone = before.Keys.Where(k => k.StartsWith("shows ") && !now.ContainsKey(k)).ToList();
        // A key is left out when its parent path also changed: new "shows Canvas/Shop" and "shows
        // Canvas/Shop/List" print only the first.
        foreach (var k in changed.Where(k => !changed.Any(p => k.StartsWith(p + "/"))))
            Console.WriteLine("  " + k + (now[k] == "" ? "" : ": " + now[k]));
        // Only "shows" keys are reported as gone; Substring(6) removes "shows " so the line reads
        // "hides Canvas/...".
        foreach (var k in gone.Where(k => !gone.Any(p => k.StartsWith(p + "/"))))
            Console.WriteLine("  hides " + k.Substring(6));
    }
}
