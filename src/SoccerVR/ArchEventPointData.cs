/*
 * Holds one timeline icon's resting arc position, an added offset, and the zoom factor used by the
 * hover logic.
 */
using UnityEngine;

namespace SoccerVR
{
public class ArchEventPointData : MonoBehaviour
{
    public Vector3 ArchPosition;
    public Vector3 OffsetPosition;
    public Vector3 DymanicPosition
    {
        get { return ArchPosition + OffsetPosition; }
    }
    public float OffsetRate;
    public float ZoomRatio = 1;

    public float radius = 0.5f;
}
}
