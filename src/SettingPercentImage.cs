/*
 * Represents one step of a setting bar. It shows a selected overlay for its state and a transition
 * overlay while hovered. It forwards pointer enter, exit and click to callbacks with its own
 * GameObject, which the listener uses to read the step's sibling index.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SettingPercentImage : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler{
    public enum ImageState
    {
        UnSelected,
        Selected,
    }

    [SerializeField]
    Image selected;
    [SerializeField]
    Image unselected;
    [SerializeField]
    Image transition;

    public System.Action<GameObject> enterAction;
    public System.Action<GameObject> exitAction;
    public System.Action<GameObject> clickAction;

    ImageState state;

    public ImageState State { get { return state; } }

    public void SetState(ImageState st)
    {
        state = st;
        // Only the selected image is toggled, and the unselected image stays as it was set in the
        // scene.
        selected.gameObject.SetActive(st == ImageState.Selected);
    }

    public void SetTransitionEnable(bool enable)
    {
        transition.gameObject.SetActive(enable);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        transition.gameObject.SetActive(true);
        if (enterAction != null)
        {
            enterAction(gameObject);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        transition.gameObject.SetActive(false);
        if (exitAction != null)
        {
            exitAction(gameObject);
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // The hover overlay is cleared on click, before the callback that commits the new level
        // runs.
        transition.gameObject.SetActive(false);
        if (clickAction != null)
        {
            clickAction(gameObject);
        }
    }
}
