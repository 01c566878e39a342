/*
 * Turns this object toward the VR head's rotation while tracking is allowed, keeping its own roll.
 * Movie start and stop notifications switch tracking on or off after a 0.1 second TimeManager
 * delay, and each cancels the other's pending timer. The immediate stop notification switches
 * tracking off at once, and SetIsAllowTrack sets the flag directly.
 */
using UnityEngine;
using RallaLia;

public class CinemaSpaceTrackUIEx : MonoBehaviour
{
	bool isAllowTrack = false;

	private GameObject head;

	private Transform parentHead;

	/// <summary>
	/// Used as a lerp rate per second; at 60 frames per second each update covers about a third of
	/// the remaining rotation.
	/// </summary>
	private float smoothing = 20.0f;

	void Awake()
	{
		parentHead = transform.parent;
	}

	void Start () 
    {
		head = VrInterface.GetHead();

		NotificationCenter.GetInstance().AddObsever(NotificationDefine.NOTICE_MOVIE_STOP, StopTrack);
		NotificationCenter.GetInstance().AddObsever(NotificationDefine.NOTICE_MOVIE_START, StartTrack);
        NotificationCenter.GetInstance().AddObsever(NotificationDefine.NOTICE_MOVIE_STOP_IMMEDIATE, StopTrackImmediate);

    }

	private void StopTrack(object msg)
	{
        // Removing a pending start first means a quick start followed by a stop cannot turn
        // tracking back on after the stop.
        SynSingleton<TimeManager>.Instance.DetachOneFun(OnTimerStart);
        SynSingleton<TimeManager>.Instance.SetTime(0.1f, OnTimerEnd);
	}

    private void StopTrackImmediate(object msg)
    {
        // Cancels a delayed stop and clears the flag in the same frame.
        SynSingleton<TimeManager>.Instance.DetachOneFun(OnTimerEnd);
        isAllowTrack = false;
    }

    public void SetIsAllowTrack(bool pIsAllowTrack)
    {
        isAllowTrack = pIsAllowTrack;
    }

	private  void StartTrack(object msg)
	{
        SynSingleton<TimeManager>.Instance.DetachOneFun(OnTimerEnd);
        SynSingleton<TimeManager>.Instance.SetTime(0.1f, OnTimerStart);
    }

	void OnTimerEnd()
	{
        isAllowTrack = false;
	}

	void OnTimerStart()
	{
        isAllowTrack = true;
	}

	void LateUpdate()
	{
		if (!isAllowTrack) {
			return;
		}

		Vector3 angle = head.transform.rotation.eulerAngles;
		// Yaw and pitch follow the head, while the z angle is kept from this object.
		angle.z = transform.eulerAngles.z;
		transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(angle), Time.deltaTime * smoothing);
	}

	void OnDestroy()
	{
		NotificationCenter.GetInstance().RemoveObsever(NotificationDefine.NOTICE_MOVIE_STOP, StopTrack);
		NotificationCenter.GetInstance().RemoveObsever(NotificationDefine.NOTICE_MOVIE_START, StartTrack);
        NotificationCenter.GetInstance().RemoveObsever(NotificationDefine.NOTICE_MOVIE_STOP_IMMEDIATE, StopTrackImmediate);

        SynSingleton<TimeManager>.Instance.DetachOneFun(OnTimerEnd);
	}
}
