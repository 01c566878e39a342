/*
 * Turns an object into a pointer-driven toggle that plays animator triggers and, when selected,
 * broadcasts a window message through the UIManager. Objects with a group behave as radio buttons
 * through SelectableGroup. Objects without one toggle on each pointer entry.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Selectable3D : MonoBehaviour,IPointerEnterHandler
{
    [SerializeField]
    SelectableGroup group;
    [SerializeField]
    bool isSelected;

    public SoccerVR.UIManager boardCaster;
    public SoccerVR.WindowMsgDef msg;
    Animator animator;

    public string NormalTrigger = "Normal";
    public string PressedTrigger = "Pressed";
    public string DisableTrigger = "Disabled";
    public string HighlightedTrigger = "Highlighted";

    public bool IsSelected { get { return isSelected; } }

    void Awake()
    {
        if (group)
        { 
            group.AddToGroup(this); 
        }
        animator = gameObject.GetComponent<Animator>();
        // Falls back to the first UIManager found in the scene when none is assigned in the
        // inspector.
        if (!boardCaster)
        { 
            boardCaster = FindObjectOfType<SoccerVR.UIManager>(); 
        }
    }

    void OnEnable()
    {
        // Replays the trigger for the stored state, so the animator matches it each time the
        // object is enabled.
        if (isSelected)
        {
            if (animator)
            {
                animator.SetTrigger(PressedTrigger);
            }
        }
        else
        {
            if (animator)
            {
                animator.SetTrigger(NormalTrigger);
            }
        }
    
    }

    public void SetSelected(bool isSelected)
    {
        this.isSelected = isSelected;
        if (isSelected)
        {
            if (boardCaster)
            {
                // Only selecting broadcasts msg, and deselecting sends nothing. This broadcast is
                // how the choice reaches windows that react to WindowMsgDef values.
                boardCaster.BroadcastWindowMessage((int)msg);
            }
            if (animator)
            {
                animator.SetTrigger(PressedTrigger);
            }
        }
        else
        {
            if (animator)
            {
                animator.SetTrigger(NormalTrigger);
            }
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (group)
        {
            // Entering a member that is already selected does nothing, so hovering over it again
            // does not rebroadcast its message.
            if (!isSelected)
            {
                group.DisposeGroup(this);
            }
        }
        else
        {
            SetSelected(!isSelected);
        }
    }

}
