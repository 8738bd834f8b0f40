// Stand-in for the Unity engine (UnityEngine): PlayerPrefs — a dictionary, saved to EngineHost.PrefsPath on every change.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace UnityEngine;

/// <summary>
/// Unity writes prefs to disk on Save or on quit; this stub writes the whole file on every change.
/// </summary>
public static class PlayerPrefs
{
    internal static readonly Dictionary<string, object> data = new();
    internal static string path;
    static readonly CultureInfo CI = CultureInfo.InvariantCulture;

    public static int GetInt(string key, int defaultValue = 0) => data.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
    public static float GetFloat(string key, float defaultValue = 0f) => data.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
    public static string GetString(string key, string defaultValue = "") => data.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
    public static void SetInt(string key, int value) => Put(key, value);
    public static void SetFloat(string key, float value) => Put(key, value);
    public static void SetString(string key, string value) => Put(key, value);
    public static bool HasKey(string key) => data.ContainsKey(key);
    public static void DeleteKey(string key) { data.Remove(key); Save(); }
    public static void DeleteAll() { data.Clear(); Save(); }
    static void Put(string key, object value) { data[key] = value; Save(); }

    // One key a line: key=i:42, key=f:1.5, key=s:text (\\, \n, \r, \t escaped).
    public static void Save()
    {
        if (path == null) return;
        var dir = Path.GetDirectoryName(Path.GetFullPath(path));
        Directory.CreateDirectory(dir);
        File.WriteAllLines(path, data.Select(kv => kv.Key + "=" + (kv.Value is int i ? "i:" + i.ToString(CI)
            : kv.Value is float f ? "f:" + f.ToString("R", CI)
            : "s:" + ((string)kv.Value).Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\r", "\\r").Replace("\t", "\\t"))));
    }
    internal static void Load(string file)
    {
        path = file;
        data.Clear();
        if (file == null || !File.Exists(file)) return;
        foreach (var line in File.ReadAllLines(file))
        {
            int e = line.IndexOf('=');
            if (e < 0 || line.Length < e + 3) continue;
            string k = line.Substring(0, e), v = line.Substring(e + 3);
            data[k] = line[e + 1] == 'i' ? int.Parse(v, CI) : line[e + 1] == 'f' ? float.Parse(v, CI) : (object)Regex.Unescape(v);
        }
    }
}
