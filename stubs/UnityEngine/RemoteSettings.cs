// Stand-in for the Unity engine (UnityEngine): legacy RemoteSettings, fed from a key=value file the host names.
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine;

public static class RemoteSettings
{
    public delegate void UpdatedEventHandler();
    public static event UpdatedEventHandler Updated;
    static readonly Dictionary<string, string> values = new();
    static readonly CultureInfo CI = CultureInfo.InvariantCulture;

    public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) ? v : defaultValue;
    public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && int.TryParse(v, NumberStyles.Integer, CI, out var r) ? r : defaultValue;
    public static float GetFloat(string key, float defaultValue = 0f) => values.TryGetValue(key, out var v) && float.TryParse(v, NumberStyles.Float, CI, out var r) ? r : defaultValue;
    /// <summary>
    /// Raises Updated at once from the values already loaded. Unity's ForceUpdate downloads fresh
    /// settings from the server first.
    /// </summary>
    public static void ForceUpdate() => Updated?.Invoke();

    internal static void Load(string path)
    {
        values.Clear();
        foreach (var line in File.ReadAllLines(path))
        {
            int e = line.IndexOf('=');
            if (e > 0 && !line.TrimStart().StartsWith("#")) values[line.Substring(0, e).Trim()] = line.Substring(e + 1).Trim();
        }
        ForceUpdate();
    }
    internal static void Clear() { values.Clear(); Updated = null; }
}
