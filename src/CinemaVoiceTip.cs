/*
 * Shows a countdown overlay with a number and a filling ring for a given number of seconds, then
 * hides it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CinemaVoiceTip : MonoBehaviour {

    public Image countdown_ring;
    public Text countdown;
    public GameObject sprite;
    public GameObject canvas;

    Task task_;
    int time;
    
    /// <summary>
    /// 初始化倒计时
    /// </summary>
    /// <param name="totalTime"></param>
    public void ShowVoiceTip(int totalTime)
    {
        canvas.SetActive(true);
        time = totalTime;
        StartCoroutine(CountDownJiShi());
    }

    /// <summary>
    /// 倒计时
    /// </summary>
    /// <returns></returns>
    IEnumerator CountDownJiShi(){
        // Counts from the start time. With totalTime 5 and 1.4 seconds gone, the text reads the
        // truncated 3 and the ring is 0.28 full. A totalTime of 0 or less skips the loop and hides
        // the canvas at once.
        float deltime = Time.time;

        while(Time.time-deltime < time)
        {
            countdown.text = ((int)(time + deltime - Time.time)).ToString();
            countdown_ring.fillAmount = (float)(Time.time - deltime)/ (float)time;
            // The wait is shorter than a frame, so the display refreshes about once per frame.
            yield return new WaitForSeconds(0.001f);
        }

        countdown_ring.fillAmount = 1;
        canvas.SetActive(false);
    }

    /// <summary>
    /// 每一秒减一
    /// </summary>
    void ChangeTimeStr()
    {
        // Shows the current value, decrements it, and reschedules itself one second later while
        // the value is still at least 0. Starting from 3, it shows 3, 2, 1 and 0.
        countdown.text = time.ToString();
        countdown.SetAllDirty();
        time--;
        if(time >= 0)
        {
            SynSingleton<TimeManager>.Instance.SetTime(1, ChangeTimeStr);
        }
    }

    public void CloseVoiceTip()
    {
        canvas.SetActive(false);
    }

    void OnDestroy()
    {
        SynSingleton<TimeManager>.Instance.DetachOneFun(ChangeTimeStr);
    }
}
