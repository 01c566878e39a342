/*
 * Runs closeCB after a fixed delay of S_Time, and restarts that delay each time the window is
 * interacted with. OnEnable schedules OnClose through TimeManager, OnInteract removes the pending
 * callback and schedules it again, and OnDisable removes it.
 */
using CustomEvent;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
public class AutoCloseWindow : MonoBehaviour, IInteractHandler
{
    private static readonly int S_Time = 5;
    public UnityEvent closeCB;
    private bool bInteract;
    private bool bFirst = true;
    public void Awake()
    {
        bInteract = false;
        bFirst = true;
    }


    void Start()
    {
        bFirst = true;
    }
    public void OnEnable()
    {
        if (bFirst)
        {

			TimeManager.Instance.SetTime(S_Time, OnClose);
           
        }

    }

    public void OnInteract(BaseEventData eventData)
    {
       // The delegate is built anew, so it matches the pending one by target and method, not by
       // reference.
       TimeManager.Instance.DetachOneFun(new FunCanleAndConfirm(OnClose));
       TimeManager.Instance.SetTime(S_Time, OnClose);
       bInteract = true;
    }

    public void HideWindow()
    {
        this.gameObject.SetActive(false);
    }

    private void OnClose()
    {
        if (null != closeCB)
            closeCB.Invoke();
    }

    void OnDisable()
    {
		TimeManager.Instance.DetachOneFun(new FunCanleAndConfirm(OnClose));
    }
}
