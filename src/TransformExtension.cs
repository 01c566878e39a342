using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Transform helpers, also reachable from any component.
/// </summary>
public static class TransformExtension
{
    /// <summary>
    /// Transform.FindChild on the component's own transform.
    /// </summary>
    public static Transform FindChild(this Component component, string name)
    {
        return component.transform.Find(name);
    }

    /// <summary>
    /// The direct children in sibling order.
    /// </summary>
    public static IEnumerable<Transform> GetChildren(this Transform transform)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            yield return transform.GetChild(i);
        }
    }

    /// <summary>
    /// Sets only the x of localScale; -1 mirrors the object horizontally.
    /// </summary>
    public static void SetScaleX(this Transform transform, float x)
    {
        Vector3 scale = transform.localScale;
        scale.x = x;
        transform.localScale = scale;
    }
}
