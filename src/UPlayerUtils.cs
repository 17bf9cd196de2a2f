/*
 * Thin static wrappers over Unity PlayerPrefs for int, float and string values, plus a key check.
 * Each getter returns its default when the key is absent.
 */
using UnityEngine;

/// <summary>
/// 玩家存档：直接读写 PlayerPrefs，键名不变
/// </summary>
public static class UPlayerUtils
{
    public static void Save(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public static void Save(string key, float value)
    {
        PlayerPrefs.SetFloat(key, value);
    }

    public static void Save(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }

    public static int GetInt(string key, int defaultValue = 0)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    public static float GetFloat(string key, float defaultValue = 0f)
    {
        return PlayerPrefs.GetFloat(key, defaultValue);
    }

    /// <summary>
    /// The default is the empty string, so an absent key and a stored empty value read the same.
    /// </summary>
    public static string GetString(string key, string defaultValue = "")
    {
        return PlayerPrefs.GetString(key, defaultValue);
    }

    public static bool HasKey(string key)
    {
        return PlayerPrefs.HasKey(key);
    }
}
