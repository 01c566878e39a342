using UnityEngine;

namespace RallaLia.VR
{
    /// <summary>
    /// The gaze pointer of the VR SDK. What the gaze hits is the SDK's; the scripts only name the
    /// object that gets the pointer events when the gaze hits nothing else.
    /// </summary>
    public static class GazeInputModule
    {
        public static GameObject defaultTarget;
    }
}
