/*
 * Follows the head's yaw in the same way as CinemaTrackUI, but a movie start switches tracking on
 * in every space mode, and the immediate stop notification is also handled. Start and stop act
 * after a 0.1 second TimeManager delay, and each cancels the other's pending timer. The immediate
 * stop cancels a pending stop and clears the flag at once.
 */
using UnityEngine;
using RallaLia;

public class CinemaTrackUIEx : MonoBehaviour {

	bool isAllowTrack = false;

	private GameObject head;
	private float smoothing = 2.0f;

	void Start () {

		isAllowTrack = false;

       head = VrInterface.GetHead();

		NotificationCenter.GetInstance().AddObsever(NotificationDefine.NOTICE_MOVIE_STOP, StopTrack);
		NotificationCenter.GetInstance().AddObsever(NotificationDefine.NOTICE_MOVIE_START, StartTrack);
        NotificationCenter.GetInstance().AddObsever(NotificationDefine.NOTICE_MOVIE_STOP_IMMEDIATE, StopTrackImmediate);

    }

	private void StopTrack(object msg)
	{
        // Dropping a pending start keeps a stop that follows a start within 0.1 seconds from being
        // undone.
        SynSingleton<TimeManager>.Instance.DetachOneFun(OnTimerStart);
        SynSingleton<TimeManager>.Instance.SetTime(0.1f, OnTimerEnd);
	}

    private void StopTrackImmediate(object msg)
    {
        SynSingleton<TimeManager>.Instance.DetachOneFun(OnTimerEnd);
        isAllowTrack = false;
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

	/// <summary>
	/// Follows the head on every even frame while the start and stop notifications allow tracking.
	/// </summary>
	void LateUpdate () 
	{
	   if (isAllowTrack && Time.frameCount % 2 == 0) 
		{
			Vector3 angle = head.transform.rotation.eulerAngles;
			// With x and z zeroed, only yaw is followed. The factor deltaTime times 6 closes about
			// a tenth of the gap per update at 60 frames per second.
			angle.x = angle.z = 0;
			transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(angle), Time.deltaTime * smoothing * 3);
		}
	}

	void OnDestroy()
	{
		// Removes the three subscriptions made in Start.
		NotificationCenter.GetInstance().RemoveObsever(NotificationDefine.NOTICE_MOVIE_STOP, StopTrack);
		NotificationCenter.GetInstance().RemoveObsever(NotificationDefine.NOTICE_MOVIE_START, StartTrack);
        NotificationCenter.GetInstance().RemoveObsever(NotificationDefine.NOTICE_MOVIE_STOP_IMMEDIATE, StopTrackImmediate);

        SynSingleton<TimeManager>.Instance.DetachOneFun(OnTimerEnd);
	}
}
