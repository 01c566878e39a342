/*
 * Routes gaze and click pointer events to listeners registered on EventSender, keyed by an
 * ArchUIEventCondition. A condition names an event id and a band of the arc given as fractions
 * from 0 to 1. Hover and click conditions covering the full 0 to 1 band are dispatched directly;
 * narrower bands go through HandleEvent, which dispatches only when the gaze lies between the
 * band's inner and outer radii. Exit conditions are dispatched without a band check.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace SoccerVR
{
public struct ArchUIEventCondition
{
    /// <summary>
    /// Fractions of the span between MinDiameter and MaxDiameter; 0 and 1 cover the whole span.
    /// </summary>
    public float maxDiameterPoint;
    public float minDiameterPoint;
    public int eventId;

    public static ArchUIEventCondition DafaultHover()
    {
        ArchUIEventCondition DefaultConditon = new ArchUIEventCondition
        {
            eventId = ArchLineHoverHandler.ON_HOVER,
            maxDiameterPoint = 1,
            minDiameterPoint = 0
        };
        return DefaultConditon;
    }

    public static ArchUIEventCondition DafaultOnClick()
    {
        ArchUIEventCondition DefaultConditon = new ArchUIEventCondition
        {
            eventId = ArchLineHoverHandler.ON_CLICK,
            maxDiameterPoint = 1,
            minDiameterPoint = 0
        };
        return DefaultConditon;
    }


    public static ArchUIEventCondition DefaultOnExit()
    {
        ArchUIEventCondition DefaultConditon = new ArchUIEventCondition
        {
            eventId = ArchLineHoverHandler.ON_EXIT,
            maxDiameterPoint = 1,
            minDiameterPoint = 0
        };
        return DefaultConditon;
    }
}

public class ArchLineHoverHandler : MonoBehaviour
{
    /// <summary>
    /// Each pointer callback compares these ids against condition.eventId to pick which conditions
    /// it serves.
    /// </summary>
    public static readonly int ON_HOVER = "ON_HOVER".GetHashCode();
    public static readonly int ON_CLICK = "ON_CLICK".GetHashCode();
    public static readonly int ON_EXIT = "ON_EXIT".GetHashCode();

    private readonly float MinDiameter = 450;
    private readonly float MaxDiameter = 705;
    /// <summary>
    /// Equals MaxDiameter minus MinDiameter (705 - 450 = 255), so the band fractions map linearly
    /// onto that span.
    /// </summary>
    private readonly float MinMaxLoss = 255;

    /// <summary>
    /// Centre of the arc circle on the local y axis.
    /// </summary>
    private readonly float CircularCenter = -500;

    private MsgDispather<ArchUIEventCondition, PointerEventData> _EventSender =
        new MsgDispather<ArchUIEventCondition, PointerEventData>();

    public MsgDispather<ArchUIEventCondition, PointerEventData> EventSender
    {
        get { return _EventSender; }
    }

    public void InitHandler()
    {
    }

    public void OnDestroy()
    {
    }

    public void OnHover(PointerEventData eventData)
    {
        foreach (var condition in EventSender.Keys)
        {
            if (condition.eventId == ON_HOVER)
            {
                if (condition.maxDiameterPoint == 1 && condition.minDiameterPoint == 0)
                {
                    EventSender.DispathMsg(condition, eventData);
                }
                else
                {
                    HandleEvent(condition, eventData);
                }
            }
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        var distance = eventData.pointerCurrentRaycast;
        // The forward direction scaled by the hit distance is used only for logging and the debug
        // line.
        var test = (Camera.main.transform.forward * distance.distance);
        Debug.Log("Click At point" + test);
        Debug.DrawLine(Camera.main.transform.position, test, Color.green);

        foreach (var condition in EventSender.Keys)
        {
            if (condition.eventId == ON_CLICK)
            {
                if (condition.maxDiameterPoint == 1 && condition.minDiameterPoint == 0)
                {
                    EventSender.DispathMsg(condition, eventData);
                }
                else
                {
                    HandleEvent(condition, eventData);
                }
            }
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        foreach (var condition in EventSender.Keys)
        {
            if (condition.eventId == ON_EXIT)
            {
                EventSender.DispathMsg(condition, eventData);
            }
        }
    }

    private void HandleEvent(ArchUIEventCondition condition, PointerEventData data)
    {
        // The gaze point comes from the VR head and is converted into this object's local space.
        Vector3 test = transform.InverseTransformPoint(VRManager.Viewer.Head.transform.position + VRManager.Viewer.Head.transform.forward * data.pointerCurrentRaycast.distance);

        // For a band of 0.2 to 0.6, csInner = 450 + 51 + 500 = 1001 and csOut = 450 + 153 + 500 =
        // 1103.
        float csInner = MinDiameter + condition.minDiameterPoint * MinMaxLoss - CircularCenter;
        float csOut = MinDiameter + condition.maxDiameterPoint * MinMaxLoss - CircularCenter;

        // Converting to Vector2 drops z, so the distance to (0, -500) is measured in the local x-y
        // plane.
        var dis = Vector2.Distance(test, Vector2.up * CircularCenter);

        // Both bounds are exclusive, so a point exactly on an edge is not dispatched.
        if (dis > csInner && dis < csOut)
        {
            EventSender.DispathMsg(condition, data);
        }
    }

    private void OnEnable()
    {
    }
}
}
