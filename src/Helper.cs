/*
 * Stateless helpers used across the game. The tag search and the dash-separated string readers are
 * the ones with rules: child search skips the parent and returns the first tagged match, and the
 * readers silently drop parts that don't parse.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

// Общие утилиты: перечисления, списки, поиск дочерних объектов по тегу, разбор удалённых строк.
public static class Helper
{
    public static class EnumUtil
    {
        public static int GetCountEnumElements<T>()
        {
            // Counts declared values, so an alias such as GameMode's Normal = Single adds one to
            // the count.
            return Enum.GetValues(typeof(T)).Length;
        }
    }

    public static class ListHelp
    {
        public static bool IsHasElementInList<T>(List<T> list, T element)
        {
            return list.Contains(element);
        }
    }

    public static class Validation
    {
        // Out-of-range index is brought back into [0, length-1].
        public static int ValidateValue(int value, int length)
        {
            // Example: length 3 turns 5 into 2 and -1 into 0; with length 0 the first step gives
            // -1, and the second step turns it into 0.
            if (value >= length) value = length - 1;
            if (value < 0) value = 0;
            return value;
        }
    }

    // Component T on the first child (any depth, inactive too) tagged with tag; null when none.
    public static T FindComponentInChildWithTag<T>(this Transform parent, string tag) where T : Component
    {
        // The list includes parent itself and inactive children, in hierarchy order, so the first
        // tagged child holding T wins.
        foreach (Transform child in parent.GetComponentsInChildren<Transform>(true))
        {
            // Skipping parent keeps a tagged parent from matching itself.
            if (child == parent || child.tag != tag) continue;
            T component = child.GetComponent<T>();
            if (component != null) return component;
        }
        return null;
    }

    public static GameObject GetChildObjectWithTag(Transform parent, string tag)
    {
        // Every object has a Transform, so this returns the first tagged descendant or null.
        Transform child = FindComponentInChildWithTag<Transform>(parent, tag);
        return child != null ? child.gameObject : null;
    }

    // "1000-2000" -> {1000, 2000}; null or empty -> empty array.
    public static int[] ReadDataFromStringToInt(string data)
    {
        List<int> result = new List<int>();
        // Parts are read with the invariant culture, so "1.5" parses the same on any device
        // locale.
        foreach (string part in SplitData(data))
        {
            int value;
            // A part that isn't an integer is dropped, so "10-x-30" gives {10, 30}.
            if (int.TryParse(part, NumberStyles.Integer, CultureInfo.InvariantCulture, out value)) result.Add(value);
        }
        return result.ToArray();
    }

    public static float[] ReadDataFromStringToFloat(string data)
    {
        List<float> result = new List<float>();
        foreach (string part in SplitData(data))
        {
            float value;
            if (float.TryParse(part, NumberStyles.Float, CultureInfo.InvariantCulture, out value)) result.Add(value);
        }
        return result.ToArray();
    }

    static string[] SplitData(string data)
    {
        if (string.IsNullOrEmpty(data)) return new string[0];
        // Empty entries are removed, so "10--20" still gives two parts.
        return data.Split(new[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
    }

    public static Vector3 GenerateDirectionFromPosition(Vector3 from, Vector3 to)
    {
        return (to - from).normalized;
    }

    // Random heading in the XZ plane.
    public static Vector3 GetRandomDirection(Transform transform)
    {
        float angle = UnityEngine.Random.Range(0f, 360f) * Mathf.Deg2Rad;
        // Example: angle 0 gives (1, 0, 0) and 90 degrees gives about (0, 0, 1); the result always
        // has length 1.
        return new Vector3(Mathf.Cos(angle), 0, Mathf.Sin(angle));
    }

    // Wraps an angle into [0, 360).
    public static float NormalizeAngle(float angle)
    {
        // C# remainder keeps the sign, so -30 stays -30 here and the next line makes it 330.
        angle %= 360f;
        if (angle < 0) angle += 360f;
        return angle;
    }
}
