using UnityEngine;

/// <summary>
/// Device keys. The Android back key reaches Unity as KeyCode.Escape.
/// </summary>
public static class IODevice
{
    public static bool ClickReturnButtonDown()
    {
        return Input.GetKeyDown(KeyCode.Escape);
    }
}
