/*
 * Drives a video progress bar: progress notifications carrying "current&length" strings update the
 * slider and the time labels. Clicks, hovers and drags on the bar turn a pointer position into a
 * 0..1 fraction, which is either previewed on a second slider with a time tooltip or sent to
 * CinemaPlayer as a seek. Time labels go through GetTime and GetMovieTime in hundredths of a
 * second, and TimeForMatMode drops a zero hour. In live mode the bar is hidden and a wall-clock
 * label is refreshed through TimeManager instead. Observers are added in Awake and ResetUIView and
 * are all removed in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;
using RallaLia;

public class CinemaProgressEx : MonoBehaviour, CustomEvent.IHoverHandler
{
    public GameObject cursor_;
    public UnityEngine.UI.Slider slider;
    public UnityEngine.UI.Slider movSlider;

    public UnityEngine.UI.Text currentTime;
    public UnityEngine.UI.Text totalTime;

    public UnityEngine.UI.Text liveTime;

    public Transform bgTransform;

    /// <summary>
    /// Counts are in hundredths of a second, so SECOND is 100 counts; callers divide progress
    /// values by 10 before formatting them.
    /// </summary>
    public readonly static long SECOND = 100;
    public readonly static long MINUTE = SECOND * 60;
    public readonly static long HOUR = MINUTE * 60;
    public readonly static long DAY = HOUR * 24;

    /// <summary>
    /// Compared with each new progress value to spot jumps of more than 1000; MovieEnd sets it back
    /// to 0.
    /// </summary>
    private int LastFrameCurrent = 0;     //记录上一次update的时间

    private Vector3[] mDivect = new Vector3[4];
    private Camera mainCamera_;
    //是否鼠标Hover到进度条上
    private bool isHover = false;
    /// <summary>
    /// Set by MOVIE_END and cleared by the next progress update whose length is at least 100; while
    /// it is set, OnDragCB does not seek.
    /// </summary>
    private bool isMovieEnd = false;

    //记录当前进度
    private float currentPos_ = 0;
    //记录视频总长度
    private float movieLength_ = 0;


    private float Rectwidth = 0f;
    /// <summary>
    /// The cursor, its parent and the preview slider start hidden and appear only on drag start,
    /// hover in, or a click or hover over the bar. The cached camera is later replaced by OnOK and
    /// OnHover with a camera taken from the event's pointerDrag object.
    /// </summary>
    public void Awake()
    {
        isMovieEnd = false;
        cursor_.SetActive(false);
        movSlider.gameObject.SetActive(false);
        cursor_.transform.parent.gameObject.SetActive(false);
        
        mainCamera_ = VrInterface.GetMainCamera();

        NotificationCenter.GetInstance().AddObsever(NotifyEvent.MOVIE_END, MovieEnd);
        if (null!= liveTime)
        {
            liveTime.rectTransform.localPosition = new Vector3(liveTime.rectTransform.localPosition.x,liveTime.rectTransform.localPosition.y,liveTime.rectTransform.localPosition.z);   
        }
        NotificationCenter.GetInstance().AddObsever(TimeManager.RESETUIVIEW, ResetUIView);
    }

    /// <summary>
    /// Runs on every enable and on each RESETUIVIEW notification. Live mode starts the clock in
    /// TimeCb and swaps the slider and background for the live label; otherwise the slider returns,
    /// and in trial mode both labels are filled from MovieMgr's SeeTime. ONSETPROGRESS is
    /// registered here rather than in Awake, so progress updates only arrive after the first
    /// enable.
    /// </summary>
    private void ResetUIView(object msg) {
        if (MovieMgr.getSingleton().CurrentPlaySetting.CurrentSourceMode == SourceMode.SM_LIVE) {
            TimeCb();
            slider.gameObject.SetActive(false);
            liveTime.gameObject.SetActive(true);
            bgTransform.gameObject.SetActive(false);
        }
        else {
            slider.gameObject.SetActive(true);
            liveTime.gameObject.SetActive(false);
            bgTransform.gameObject.SetActive(true);
            if (MovieMgr.Instance.GetIsTrySee()) {
                currentTime.text = TimeForMatMode(GetMovieTime(MovieMgr.Instance.SeeTime));
                float f = MovieMgr.Instance.SeeTime / MovieMgr.Instance.GetTrySeeTime();
                totalTime.text = TimeForMatMode(GetMovieTime((long)f));
            }
        }
        NotificationCenter.GetInstance().AddObsever(NotifyEvent.ONSETPROGRESS,SetCurrentProgress);
    }

    /// <summary>
    /// Splits a count of hundredths of a second by whole hours, then minutes, then seconds,
    /// dropping the leftover hundredths. Example: 372345 gives 1 hour (360000), then 2 minutes
    /// (12000 of the remaining 12345), then 3 seconds (300 of the remaining 345), and the last 45
    /// are discarded.
    /// </summary>
    public static void GetTime(long count, out int hour, out int minute, out int second)
    {
        long value = count;
        hour = (int)(value / HOUR);
        value -= hour * HOUR;

        minute = (int)(value / MINUTE);
        value -= minute * MINUTE;

        second = (int)(value / SECOND);
    }
    /// <summary>
    /// Produces zero-padded "hh:mm:ss", e.g. 372345 gives "01:02:03"; D2 pads but does not cut, so
    /// 100 hours or more shows three hour digits.
    /// </summary>
    public string GetMovieTime(long count)
    {
        int hour = 0;
        int minutes = 0;
        int seconds = 0;
        CinemaProgressEx.GetTime(count, out hour, out minutes, out seconds);
        return string.Format("{0:D2}", hour) + ":" + string.Format("{0:D2}", minutes) + ":" + string.Format("{0:D2}", seconds);
    }

    /// <summary>
    /// Detaching TimeCb ends the one-second cycle that TimeCb sets up for itself. The cursor is
    /// hidden so that it is not left showing on the next enable.
    /// </summary>
    private void OnDisable()
    {
        SynSingleton<TimeManager>.Instance.DetachOneFun(TimeCb);
        cursor_.SetActive(false);
        cursor_.transform.parent.gameObject.SetActive(false);
    }
    /// <summary>
    /// Shows the current wall-clock time, not elapsed play time, in the live label. It then passes
    /// itself back to TimeManager.SetTime with 1f, so the label keeps refreshing once ResetUIView
    /// has started it, until OnDisable detaches it.
    /// </summary>
    private void TimeCb()
     {
        if (null != liveTime)
        {
            liveTime.text = "[直播时长  " + System.DateTime.Now.ToString("HH:mm:ss")+"]";
        }
        SynSingleton<TimeManager>.Instance.SetTime(1f,TimeCb);
    }

    public void onDragEnd()
    {
        cursor_.SetActive(false);
        cursor_.transform.parent.gameObject.SetActive(false);
    }

    public void onDragStart()
    {
        cursor_.SetActive(true);
        cursor_.transform.parent.gameObject.SetActive(true);

    }

    public void OnHoverIn()
    {
        isHover = true;
        cursor_.SetActive(true);
        movSlider.gameObject.SetActive(true);
        cursor_.transform.parent.gameObject.SetActive(true);
    }

    /// <summary>
    /// Snaps the handle back to the played position in the bar's local space, x = rect.x +
    /// rect.width * value. For example, with rect.x -200, width 400 and value 0.25 the handle goes
    /// to -100. The hover preview is then hidden.
    /// </summary>
    public void OnHoverOut()
    {
        isHover = false;
        RectTransform transform = slider.transform as RectTransform;
        Rect rect = transform.rect;
        slider.handleRect.localPosition = new Vector2(rect.x + (rect.width * (slider.value)), slider.handleRect.localPosition.y);
        cursor_.SetActive(false);
        movSlider.gameObject.SetActive(false);
        cursor_.transform.parent.gameObject.SetActive(false);
    }

    //设置视频进度条
    public void SetCurrentProgress(object msg)
    {
        // The message must be a string "current&length" with an integer first part and a float
        // second part; any other shape throws on the cast, the index or Parse.
        string[] strs = ((string)msg).Split('&');
        int current = int.Parse(strs[0]);

        if (Math.Abs(current - LastFrameCurrent) > 1000) {                      //当进度差大于1000ms时，更新 MovieMgr.Instance.DelayBITime
            // The difference is added with its sign, so a backward jump lowers DelayBITime.
            MovieMgr.Instance.DelayBITime += (current - LastFrameCurrent);
            Debug.LogError(" MovieMgr.Instance.DelayBITime = " + MovieMgr.Instance.DelayBITime);
        }
        
        // Stored before the length check, so even messages ignored below still become the
        // reference for the next jump test.
        LastFrameCurrent = current;

        float length = float.Parse(strs[1]);
        // Lengths under 100 are treated as not yet known and leave the slider, the labels and
        // isMovieEnd untouched.
        if (length < 100)
        {
            return;
        }
        float currentPer = (float)current / length;

        // Keeps only the fractional part; with current in [0, length) this is the plain ratio,
        // e.g. 150000 of 600000 gives 0.25.
        currentPer -= Mathf.Floor(currentPer);
        isMovieEnd = false;
        // Positions that are negative or at or past the end update nothing, but isMovieEnd has
        // already been cleared above.
        if (current >= 0 && current < length)
        {
            currentPos_ = currentPer;
            movieLength_ = length;
            slider.value = currentPos_;
            // Both values are divided by 10 to reach GetMovieTime's hundredths, e.g. 600000
            // becomes 60000, which formats as "00:10:00" and then shows as "10:00".
            totalTime.text = this.TimeForMatMode(GetMovieTime((long)length/10));
            currentTime.text = this.TimeForMatMode(GetMovieTime((long)current / 10));
        }
    }

    /// <summary>
    /// Rebuilds an "hh:mm:ss" string, leaving out the first field when it is "00" and trimming the
    /// trailing colon. So "00:02:03" becomes "02:03", while "01:02:03" stays as it is.
    /// </summary>
    private string TimeForMatMode(string resTime)
    {
        string time = resTime;
        string[] strs = resTime.Split(':');
        bool isFirstOne = true;
        for (int i = 0; i < strs.Length; i++)
        {
            if (isFirstOne)
            {
                if (!strs[0].Equals("00"))
                {
                    time = strs[i] + ":";
                }
                else
                {
                    time = string.Empty;
                }
                isFirstOne = false;
            }
            else
            {
                time = time + strs[i] + ":";
            }
        }
        time = time.Substring(0, time.Length - 1);
        return time;
    }
    //处理拖拽过程
    public void OnDrag(UnityEngine.EventSystems.BaseEventData eventData)
    {
        // Forwards the pointer event so that dragging moves the main slider; the seek itself waits
        // for OnDragCB.
        var e = eventData as UnityEngine.EventSystems.PointerEventData;

        slider.OnDrag(e);
    }

    //拖拽完毕
    public void OnDragCB()
    {
        // Before the first valid progress update movieLength_ is 0, so there is nothing to seek
        // against.
        if (movieLength_ <= 0) {
            return;
        }
        float value = slider.value;
        // Seeks only when the drag moved at least 2000 length units and the movie has not ended.
        // For example, with length 600000, moving from 0.5 to 0.502 is 1200 units and is ignored,
        // and the next progress update sets the slider back.
        if (Math.Abs(value - currentPos_) * movieLength_ >= 2000 && !isMovieEnd)
        {
            CinemaPlayer.Instance.SetProgress(value);         
        }
    }

    /// <summary>
    /// Rewinds the bar, the current and cursor time labels, and LastFrameCurrent to 0, so a replay
    /// starting near 0 is not counted as a jump in DelayBITime.
    /// </summary>
    private void MovieEnd(object msg)
    {
        Debug.Log("CinemaProgressEx MovieEnd::movieEnd");
        isMovieEnd = true;
        slider.value = 0;
        currentTime.text = TimeForMatMode(GetMovieTime(0));
        cursor_.transform.FindChild("Time").GetComponent<Text>().text = TimeForMatMode(GetMovieTime(0));
        LastFrameCurrent = 0;
    }

    /// <summary>
    /// Handles a click on the background bar. The point must fall inside bgTransform, and its local
    /// x becomes a fraction of the width; e.g. rect.x -200, width 400 and x 100 give 0.75. In trial
    /// mode a fraction at or above GetTrySeeTime() is ignored, so that value acts as the playable
    /// share of the bar.
    /// </summary>
    public void OnOK(UnityEngine.EventSystems.BaseEventData bed)
    {
        var eventData = bed as UnityEngine.EventSystems.PointerEventData;

        RectTransform transform = bgTransform as RectTransform;
        mainCamera_ = eventData.pointerDrag.GetComponent<Camera>();

        if (!RectTransformUtility.RectangleContainsScreenPoint(transform, eventData.position, mainCamera_)) {
            return;
        }

        Vector2 localPointer;
        

        if(!RectTransformUtility.ScreenPointToLocalPointInRectangle(transform, eventData.position, mainCamera_, out localPointer)) {
            return;
        }

        Rect rect = transform.rect;

        if (MovieMgr.Instance.GetIsTrySee()) {
            if ((localPointer.x - rect.x) / rect.width >= MovieMgr.Instance.GetTrySeeTime()) {
                return;
            }
        }


        movSlider.gameObject.SetActive(true);
        cursor_.transform.parent.gameObject.SetActive(true);

        float value = (localPointer.x - rect.x) / rect.width;

        slider.value = value;

        // Restarting the coroutine by name means only the latest click holds the slider; the
        // string form is what lets StopCoroutine(string) find it.
        StopCoroutine("SetSliderNum");
        StartCoroutine("SetSliderNum",value);

        CinemaPlayer.Instance.SetProgress(value);

    }

    /// <summary>
    /// Holds the slider at the clicked value for about one second of game time. It re-sets the
    /// value every frame (yielding a number just waits a frame), so progress updates arriving
    /// meanwhile cannot pull it back; afterwards it posts GETPROGRESS.
    /// </summary>
    private IEnumerator SetSliderNum(float valueSlider)
    {

        float delTime = UnityEngine.Time.time;
        while (UnityEngine.Time.time - delTime < 1)
        {
            slider.value = valueSlider;
            yield return 2;
        }
        NotificationCenter.GetInstance().PostNotification(NotifyEvent.GETPROGRESS);
    }

    /// <summary>
    /// Uses the same hit test and fraction as OnOK but only previews: the second slider moves, and
    /// once the length is known and the cursor is visible, the cursor's "Time" label shows
    /// movieLength_ * value / 10. For example, 600000 at 0.5 gives 30000, shown as "05:00".
    /// </summary>
    public void OnHover(UnityEngine.EventSystems.PointerEventData eventData)
    {
        RectTransform transform = bgTransform as RectTransform;
        mainCamera_ = eventData.pointerDrag.GetComponent<Camera>();

        if (!RectTransformUtility.RectangleContainsScreenPoint(transform, eventData.position, mainCamera_))
        {
            return;
        }

        Vector2 localPointer;
        

        if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(transform, eventData.position, mainCamera_, out localPointer))
        {
            return;
        }

        Rect rect = transform.rect;

        if (MovieMgr.Instance.GetIsTrySee()) {
            if ((localPointer.x - rect.x) / rect.width >= MovieMgr.Instance.GetTrySeeTime()) {
                return;
            }
        }


        movSlider.gameObject.SetActive(true);
        cursor_.transform.parent.gameObject.SetActive(true);

        float value = (localPointer.x - rect.x) / rect.width;

        movSlider.value = value;
        if (movieLength_ <= 0)
        {
            return;
        }
        if (cursor_.activeSelf)
        {
            cursor_.transform.FindChild("Time").GetComponent<Text>().text = TimeForMatMode(GetMovieTime((long)(movieLength_ * value / 10)));
        }
    }
    private void OnEnable()
    {
        // The argument is a placeholder message that ResetUIView does not read.
        ResetUIView(0);
    }
    public void OnDestroy()
    {
        // Removes the three observers added in Awake and ResetUIView.
        NotificationCenter.GetInstance().RemoveObsever(NotifyEvent.MOVIE_END, MovieEnd);
        NotificationCenter.GetInstance().RemoveObsever(TimeManager.RESETUIVIEW, ResetUIView);
        NotificationCenter.GetInstance().RemoveObsever(NotifyEvent.ONSETPROGRESS, SetCurrentProgress);
        
    }

}
