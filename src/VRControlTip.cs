/*
 * A tip that removes itself on click and stores true for preferenceKey under "VRControlTip"
 * through PlayerPrefTools, recording that it was dismissed.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class VRControlTip : MonoBehaviour, IPointerClickHandler
{
    private string m_preferenceKey = string.Empty;
    public string preferenceKey
    {
        get
        {
            return m_preferenceKey;
        }
        set
        {
            m_preferenceKey = value;
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        DestroyImmediate(this.gameObject);
        PlayerPrefTools.SetBool("VRControlTip", preferenceKey, true);
    }
}
