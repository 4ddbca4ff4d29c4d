/*
 * Thin static wrappers over PlayerPrefsX string storage. GetString returns the empty string by
 * default when the key is missing.
 */
using UnityEngine;


public static class LocalTools
{
    public static void SetString(string key, string value)
    {
        PlayerPrefsX.SetString(key, value);
    }
    public static string GetString(string key, string defaultValue = "")
    {
        return PlayerPrefsX.GetString(key, defaultValue);
    }
    public static bool HasKey(string key)
    {
        return PlayerPrefsX.hasKey(key);
    }

}
