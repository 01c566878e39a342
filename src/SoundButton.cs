/*
 * Adds sounds to a Button: a press sound on click and an enter sound chosen by EnterStyle. Both
 * play only while the button is interactable.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using RallaLia;

/// <summary>
/// 结合按钮使用
/// 根据按钮不同类型播放不同声音
/// </summary>
[RequireComponent(typeof(Button))]
public class SoundButton : MonoBehaviour, IPointerEnterHandler, IPointerClickHandler
{
    public EnterStyle style;
    protected Button button;

    public enum EnterStyle
    {
        Hover,
        Bounce,
    }

    void Awake()
    {
        button = GetComponent<Button>();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // A non-interactable button stays silent for both click and enter, because both handlers
        // check IsInteractable first.
        if (button.IsInteractable())
        {
            Singleton<AudioManager>.Instance.PlaySound(ResourceDefine.Audio_PressDown);
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (button.IsInteractable())
        {
            // As written, the Bounce style plays Audio_Hover and the Hover style plays
            // Audio_Bounce.
            if (style == EnterStyle.Bounce)
            {
                Singleton<AudioManager>.Instance.PlaySound(ResourceDefine.Audio_Hover);
            }
            else if (style == EnterStyle.Hover)
            {
                Singleton<AudioManager>.Instance.PlaySound(ResourceDefine.Audio_Bounce);
            }
        }
    }
}
