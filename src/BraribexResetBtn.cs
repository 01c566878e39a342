/*
 * Hooks a button to recenter the VR view, and each frame turns the object to follow the head's
 * yaw.
 */
using UnityEngine;
using UnityEngine.UI;


public class BraribexResetBtn : MonoBehaviour
{

    public Button m_resetBtn;

    void Awake()
    {
        if (m_resetBtn != null)
        {
            m_resetBtn.onClick.AddListener(Reset);
        }
    }

    void Reset()
    {
        RallaLia.VrInterface.Recenter();
    }

    void Update()
    {
        // Pitch stays at 32 degrees and roll at zero; only yaw tracks the head.
        transform.rotation = Quaternion.Euler(32.0f, RallaLia.VrInterface.GetHeadRotation().eulerAngles.y, 0);
    }
}
