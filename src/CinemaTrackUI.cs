/*
 * Turns this object smoothly toward the VR head's yaw on every other frame while tracking is
 * allowed. Movie start and stop notifications switch tracking after a 0.1 second TimeManager
 * delay, and each cancels the other's pending timer.
 */
using UnityEngine;
using RallaLia;

public class CinemaTrackUI : MonoBehaviour {

	bool isAllowTrack = false;

	private GameObject head;
	private float smoothing = 2.0f;

	void Start () {

		isAllowTrack = false;

        head = VrInterface.GetHead();

		NotificationCenter.GetInstance().AddObsever(NotificationDefine.NOTICE_MOVIE_STOP, StopTrack);
		NotificationCenter.GetInstance().AddObsever(NotificationDefine.NOTICE_MOVIE_START, StartTrack);

	}

	private void StopTrack(object msg)
	{
        // Cancelling the pending start means a stop that arrives within 0.1 seconds of a start
        // leaves tracking off.
        SynSingleton<TimeManager>.Instance.DetachOneFun(OnTimerStart);
        SynSingleton<TimeManager>.Instance.SetTime(0.1f, OnTimerEnd);
	}

    /// <summary>
    /// Cancels a pending delayed stop and switches tracking off at once.
    /// </summary>
    void StopTrackImmediate(object msg)
    {
        SynSingleton<TimeManager>.Instance.DetachOneFun(OnTimerEnd);
        isAllowTrack = false;
    }

	private  void StartTrack(object msg)
	{
        // A start cancels any pending stop and turns tracking on. It is ignored in any space mode
        // other than panorama or semisphere, so those modes leave the UI fixed.
        if ((SynSingleton<MovieMgr>.Instance.CurrentPlaySetting.CurrentSpaceMode == SpaceMode.SM_Pano || SynSingleton<MovieMgr>.Instance.CurrentPlaySetting.CurrentSpaceMode == SpaceMode.SM_SEMISPHERE))
        {
            SynSingleton<TimeManager>.Instance.DetachOneFun(OnTimerEnd);
            SynSingleton<TimeManager>.Instance.SetTime(0.1f, OnTimerStart);
        }

	}

	void OnTimerEnd()
	{
        isAllowTrack = false;
	}

	void OnTimerStart()
	{
		isAllowTrack = true;
	}

	void LateUpdate () 
	{
		if (!isAllowTrack) 
		{
			return ;
		}
   
		// Updating only on even frames halves the work. The lerp factor is deltaTime times 6, so
		// at 60 frames per second each update closes about a tenth of the gap.
		if (Time.frameCount % 2 == 0) 
		{
			Vector3 angle = head.transform.rotation.eulerAngles;
			// Zeroing x and z keeps the object upright, so it follows only the head's yaw.
			angle.x = angle.z = 0;
			transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(angle), Time.deltaTime * smoothing * 3);
		}
	}

	void OnDestroy()
	{
		NotificationCenter.GetInstance().RemoveObsever(NotificationDefine.NOTICE_MOVIE_STOP, StopTrack);
		NotificationCenter.GetInstance().RemoveObsever(NotificationDefine.NOTICE_MOVIE_START, StartTrack);

        SynSingleton<TimeManager>.Instance.DetachOneFun(OnTimerEnd);
	}
}
