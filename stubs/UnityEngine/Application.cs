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
    public static float deltaTime = 0.02f, fixedDeltaTime = 0.02f, time, timeScale = 1;
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
    public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
    public static void LogError(object message) => Console.WriteLine("Error: " + message);
    public static void Break() { }
}

// Set by the host: mousePosition, and SetMouseButton for presses (Down/Up last one frame).
public static class Input
{
    public static Vector3 mousePosition;
    public static int touchCount;
    static readonly bool[] held = new bool[3], down = new bool[3], up = new bool[3];
    public static void SetMouseButton(int button, bool pressed)
    {
        if (held[button] == pressed) return;
        held[button] = pressed;
        (pressed ? down : up)[button] = true;
    }
    public static bool GetMouseButton(int button) => held[button];
    public static bool GetMouseButtonDown(int button) => down[button];
    public static bool GetMouseButtonUp(int button) => up[button];
    internal static void EndFrame() { Array.Clear(down); Array.Clear(up); }
    internal static void Clear() { EndFrame(); Array.Clear(held); mousePosition = Vector3.zero; touchCount = 0; }
}
