using UnityEngine;

/// <summary>
/// The treasure box (lottery) activity of the playing video. HttpActivityConsult switches it on and
/// off with the server's lottery flag; opening a box (EVENT_NOTICE_CHECK_BOX_OPEN) starts the
/// activity of that video again from now. While the box is off, nothing runs.
/// </summary>
public class TreatureBoxManager
{
    private static TreatureBoxManager instance;

    private bool boxEnabled;
    private string activityId;
    private float activityStartTime;

    public static TreatureBoxManager Getinstance()
    {
        if (instance == null)
        {
            instance = new TreatureBoxManager();
        }
        return instance;
    }

    /// <summary>
    /// Switching the box off ends the running activity.
    /// </summary>
    public void Enable_TreasureBox(bool enable)
    {
        boxEnabled = enable;
        if (!enable)
        {
            activityId = null;
        }
    }

    public void Access_ActivityReset(string id)
    {
        if (!boxEnabled)
        {
            return;
        }
        activityId = id;
        activityStartTime = Time.realtimeSinceStartup;
        Debug.Log("宝箱活动重置: " + id);
    }
}
