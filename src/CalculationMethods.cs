using UnityEngine;

/// <summary>
/// 常用计算方法
/// </summary>
public static class CalculationMethods
{
    /// <summary>
    /// Drops the fraction, e.g. 12.8 gives 12.
    /// </summary>
    public static int ToInt(float f)
    {
        return (int)f;
    }

    /// <summary>
    /// The same vector with its y set to y (not offset by it).
    /// </summary>
    public static Vector3 ModifyY(Vector3 v, float y)
    {
        return new Vector3(v.x, y, v.z);
    }
}
