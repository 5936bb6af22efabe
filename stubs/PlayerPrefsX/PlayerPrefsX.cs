// Replaces PlayerPrefsX (bools and string arrays kept in UnityEngine.PlayerPrefs).
using System.Text.Json;
using UnityEngine;

public static class PlayerPrefsX
{
    public static bool GetBool(string name, bool defaultValue = false)
    {
        return PlayerPrefs.HasKey(name) ? PlayerPrefs.GetInt(name) == 1 : defaultValue;
    }

    public static void SetBool(string name, bool value)
    {
        PlayerPrefs.SetInt(name, value ? 1 : 0);
    }

    // A missing key gives an empty array. The array is stored as a JSON string.
    public static string[] GetStringArray(string key)
    {
        string stored = PlayerPrefs.GetString(key, "");
        return stored.Length == 0 ? new string[0] : JsonSerializer.Deserialize<string[]>(stored);
    }

    public static void SetStringArray(string key, string[] stringArray)
    {
        PlayerPrefs.SetString(key, JsonSerializer.Serialize(stringArray));
    }
}
