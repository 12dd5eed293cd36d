using UnityEngine;

/// <summary>
/// The game's helper over PlayerPrefs.
/// </summary>
public static class PlayerPrefsX
{
    public static void SetString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }

    public static string GetString(string key, string defaultValue)
    {
        return PlayerPrefs.GetString(key, defaultValue);
    }
}
