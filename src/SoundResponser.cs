/*
 * Plays the press sound on click and the bounce sound on pointer enter, with no interactability
 * check, using an audio manager cached in Start.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using RallaLia;
public class SoundResponser :MonoBehaviour,  IPointerClickHandler , IPointerEnterHandler{
    private AudioManager audioManager;

    void Start()
    {
        audioManager = Singleton<AudioManager>.Instance;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        audioManager.PlaySound(ResourceDefine.Audio_PressDown);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        audioManager.PlaySound(ResourceDefine.Audio_Bounce);
    }
}
