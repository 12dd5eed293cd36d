using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Times the game's phases: Mark records a moment under a name and a point ("Begin", "End"), and
/// GetTime gives the seconds between two points of a name.
/// </summary>
public static class TimeDebugHelper
{
    private static readonly Dictionary<string, float> marks = new Dictionary<string, float>();

    public static void Mark(string name, string point)
    {
        marks[name + "." + point] = Time.realtimeSinceStartup;
    }

    public static float GetTime(string name, string from, string to)
    {
        float start, end;
        if (!marks.TryGetValue(name + "." + from, out start) || !marks.TryGetValue(name + "." + to, out end))
        {
            return 0f;
        }
        return end - start;
    }
}
