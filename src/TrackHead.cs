/*
 * Every frame, applies the VR head rotation to this object, either as its local rotation or
 * composed after a target's world rotation.
 */
using UnityEngine;
using RallaLia;

public class TrackHead : MonoBehaviour
{
    public bool trackPosition;
    public bool trackRotation = true;
    public Transform target;

    void Update()
    {
        UpdateHead();
    }

    private void UpdateHead()
    {
        if (trackRotation)
        {
            Quaternion headRot = VrInterface.GetHeadRotation();
            if (target == null)
                transform.localRotation = headRot;
            else
                transform.rotation = target.rotation * headRot;
        }
    }
}
