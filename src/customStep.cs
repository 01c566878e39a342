/*
 * Shows one step of a step indicator as an Image whose sprite follows a three-value state, and
 * forwards pointer enter, exit and click to delegates. Init must run first. It caches the Image
 * and adds an EventTrigger whose entries call onPointEnter, onPointerOut and onClick with this
 * step. SetState then swaps the sprite only when the state actually changes.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 2D步骤界面组件类
/// </summary>
[RequireComponent(typeof(Image))]
public class CustomStep : MonoBehaviour {
	private Image target;
	public Sprite selectSprite;
	public Sprite normalSprite;
	public Sprite transitionSprite;
	private EventTrigger eventTrgger;
	
	public delegate void OnPointEnter(CustomStep o);
	public delegate void OnPointerOut(CustomStep o);
	public delegate void OnClick(CustomStep o);
	
	/// <summary>
	/// The listeners call these delegates without a null check, so each must be set before its
	/// pointer event arrives.
	/// </summary>
	public OnPointEnter onPointEnter;
	public OnPointerOut onPointerOut;
	public OnClick onClick;

	public enum CustomStepState 
    {
        Normal,
        Transition,
        Select,
    }

    CustomStepState state;

    public void Init()
    {
        target = gameObject.GetComponent<Image>();
        // Each call to Init adds another EventTrigger, so calling it twice makes every delegate
        // fire twice.
        eventTrgger = gameObject.AddComponent<EventTrigger>();

        EventTrigger.Entry mouseEnter = new EventTrigger.Entry();
        mouseEnter.eventID = EventTriggerType.PointerEnter;
        mouseEnter.callback = new EventTrigger.TriggerEvent();
        mouseEnter.callback.AddListener((x) =>
        {
            onPointEnter(this);
        });


        EventTrigger.Entry mouseOut = new EventTrigger.Entry();
        mouseOut.eventID = EventTriggerType.PointerExit;
        mouseOut.callback = new EventTrigger.TriggerEvent();
        mouseOut.callback.AddListener((x) =>
        {
            onPointerOut(this);
        });

        EventTrigger.Entry mouseClick = new EventTrigger.Entry();
        mouseClick.eventID = EventTriggerType.PointerClick;
        mouseClick.callback = new EventTrigger.TriggerEvent();
        mouseClick.callback.AddListener((x) =>
        {
            onClick(this);
        });
        eventTrgger.triggers.Add(mouseClick);
        eventTrgger.triggers.Add(mouseOut);
        eventTrgger.triggers.Add(mouseEnter);
    }

    public CustomStepState State
    {
        get { return this.state; }
    }
    public void SetState(CustomStepState st)
    {
        // The state starts as Normal, the enum default. SetState(Normal) before any other state
        // therefore returns early and leaves the Image's sprite unchanged.
        if (st == state)
        {
            return;
        }
        // Before Init has run, target is null and any real state change throws here.
        state = st;

        if (state == CustomStepState.Normal)
        {
            target.sprite = normalSprite;
        }
        else if (state == CustomStepState.Transition)
        {
            target.sprite = transitionSprite;
        }
        else
        {
            // Select is the only remaining value, so it takes the select sprite.
            target.sprite = selectSprite;
        }
    }
}
