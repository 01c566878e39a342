/*
 * Runs a Behavior, parsed from data passed to UpdateView, when this object is clicked, and can
 * show a trigger button while the pointer hovers. Start adds an EventTrigger with a click entry,
 * and adds enter and exit entries only when triggerButton is assigned. Leaving starts a
 * half-second delayed hide, and entering again before then cancels it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using SoccerVR;
public class BehaviorTrigger : MonoBehaviour, IController
{

    public GameObject triggerButton;

    [HideInInspector]
    public Behavior currentBehavior;

    public BTriggerFrom from;
    [HideInInspector]
    public string behaviorData = string.Empty;
    [HideInInspector]
    static string behaviorDataCache;
    
    public enum BTriggerFrom
    { 
        Welcome
    }
    


    public static string GetBehaviorDataCache()
    {
        return behaviorDataCache;
    }


    void Start()
    {
        var trigger = gameObject.AddComponent<EventTrigger>();
        EventTrigger.Entry cLickEntry = new EventTrigger.Entry();
        cLickEntry.eventID = EventTriggerType.PointerClick;
        cLickEntry.callback.AddListener((x) =>
           {
               OnClick();
           }
        );
        trigger.triggers.Add(cLickEntry);

        if (triggerButton)
        {
            EventTrigger.Entry enterEntry = new EventTrigger.Entry();
            enterEntry.eventID = EventTriggerType.PointerEnter;
            enterEntry.callback.AddListener((x) =>
            {
                OnPointerEnter();
            }
            );
            EventTrigger.Entry exitEntry = new EventTrigger.Entry();
            exitEntry.eventID = EventTriggerType.PointerExit;
            exitEntry.callback.AddListener((x) =>
            {
                OnPointExit();
            }
            );
            trigger.triggers.Add(enterEntry);
            trigger.triggers.Add(exitEntry);
        }
    }



    void OnPointerEnter()
    {
        // Cancelling the pending hide stops a quick exit and re-entry from hiding the button just
        // after it was shown again.
        if (IsInvoking("HideButton"))
            CancelInvoke("HideButton");
        triggerButton.SetActive(true);
    }
    void OnPointExit()
    {
        Invoke("HideButton", 0.5f);
    }

    void HideButton()
    {
        triggerButton.SetActive(false);
    }

    void OnClick()
    {
        currentBehavior.Eval();
    }

    public void OnEnable()
    {
    }


    public void OnDisable()
    {
    }

    public void UpdateView()
    {
    }


    /// <summary>
    /// Stores the value's text and parses it into a new Behavior for later clicks. The value must
    /// not be null, because ToString is called on it.
    /// </summary>
    public void UpdateView(object value,string extra)
    {
        behaviorData = value.ToString();
        currentBehavior = Behavior.CreateWithString(behaviorData);
    }
}
