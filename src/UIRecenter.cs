/*
 * Turns this object to the head's current yaw whenever a recenter notification arrives. It
 * subscribes at start and unsubscribes on destroy.
 */
using UnityEngine;
using RallaLia;

public class UIRecenter : MonoBehaviour
{
    public bool isRencterSelf = true;
    // Use this for initialization
    void Start()
    {
        // RecteringPos is heard only when isRencterSelf is set, while RecteringView always
        // triggers the reset.
        if (isRencterSelf)
        {
            NotificationCenter.GetInstance().AddObsever((int)M2R.RecteringPos, ResetOrientation);

        }

        NotificationCenter.GetInstance().AddObsever((int)M2R.RecteringView, ResetOrientation);

    }

    void ResetOrientation(object msg)
    {
        GameObject head = VrInterface.GetHead();
        // Only yaw is copied, around world up, so the object stays upright.
        transform.rotation = Quaternion.AngleAxis(head.transform.eulerAngles.y, Vector3.up);
    }

    public void OnDestroy()
    {
        NotificationCenter.GetInstance().RemoveObsever((int)M2R.RecteringPos, ResetOrientation);
        NotificationCenter.GetInstance().RemoveObsever((int)M2R.RecteringView, ResetOrientation);

    }
}
