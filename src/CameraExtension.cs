using UnityEngine;

/// <summary>
/// Camera helpers.
/// </summary>
public static class CameraExtension
{
    /// <summary>
    /// Stops the camera rendering the named layer by clearing its bit in cullingMask.
    /// </summary>
    public static void LayerCullingHide(this Camera camera, string layer)
    {
        camera.cullingMask &= ~(1 << LayerMask.NameToLayer(layer));
    }
}
