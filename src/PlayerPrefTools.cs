using UnityEngine;

/// <summary>
/// PlayerPrefs values kept per group: the key in PlayerPrefs is "group_key".
/// </summary>
public static class PlayerPrefTools
{
    /// <summary>
    /// PlayerPrefs has no bool, so true is stored as 1 and false as 0.
    /// </summary>
    public static void SetBool(string group, string key, bool value)
    {
        PlayerPrefs.SetInt(group + "_" + key, value ? 1 : 0);
    }
}
