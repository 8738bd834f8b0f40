// Stand-in for the Unity engine (UnityEngine): Application, Time, Debug (to standard output) and host-set Input.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public static class Application
{
    public static bool isEditor;
    public static string identifier = "com.example.game";
    public static readonly List<string> OpenedURLs = new();
    public static void OpenURL(string url) { OpenedURLs.Add(url); Console.WriteLine("OpenURL " + url); }
}

public static class Time
{
    public static float deltaTime = 0.02f;
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
    public static void LogError(object message) => Console.WriteLine("Error: " + message);
    public static void Break() { }
}

// Set by the host: mousePosition.
public static class Input
{
    public static Vector3 mousePosition;
    internal static void Clear() { mousePosition = Vector3.zero; }
}
