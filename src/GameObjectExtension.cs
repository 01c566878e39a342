using UnityEngine;

/// <summary>
/// GameObject helpers.
/// </summary>
public static class GameObjectExtension
{
    /// <summary>
    /// The child (or path below it, as Transform.Find takes) named name, e.g. the "Imagecircle"
    /// image under the keyboard's enter key.
    /// </summary>
    public static GameObject GetChild(this GameObject go, string name)
    {
        return go.transform.Find(name).gameObject;
    }
}
