/*
 * Runs delayed and repeating callbacks from Unity's frame loop and tracks short per-flag click
 * cool-downs. SetTime queues a one-shot callback with an absolute due time, UpdateSetTime adds a
 * callback run every third frame, and SetClickDelay keeps a flag until its time passes. Update
 * runs due one-shots, drops expired click flags, then runs the repeating list on frames divisible
 * by three. The one-shot and repeating lists each have their own lock, shared by the methods that
 * add, run and detach their entries.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Threading;

/// <summary>
/// One queued entry. time holds an absolute Time.time once set, and clickFlag is used only by click
/// delays.
/// </summary>
class TimeStruct
{
    public float time;
    public FunCanleAndConfirm fun;
    public string clickFlag; // 点击时间用到的标记位
    public bool IsInvoke;
}


public class TimeManager : SynSingleton<TimeManager>
{
    /// <summary>
    /// Notification key: the player's views go back to their start state (CinemaProgressEx
    /// re-reads the source mode and trial time).
    /// </summary>
    public const int RESETUIVIEW = 2400;

    /// <summary>
    /// 一次点击的Invoke
    /// </summary>
    private List<TimeStruct> TimeOneInvokes = new List<TimeStruct>();
    /// <summary>
    /// 周期性Invoke
    /// </summary>
    private List<TimeStruct> TimeRecyecleInvokes = new List<TimeStruct>();

    /// <summary>
    /// 点击延迟控制
    /// </summary>
    private List<TimeStruct> TimeDelayClick = new List<TimeStruct>();

    private object lockerOne=new object();
    private object lockerRecyle=new object();
    /// <summary>
    /// Order within each frame: one-shots, then click cleanup, then repeating callbacks on every
    /// third frame, such as frames 3, 6 and 9.
    /// </summary>
    public void Update()
    {
        UpdateOneInvoke();
        ControlClickDelay();
        if (Time.frameCount % 3 == 0)
        {
            UpdateRecyecleInvoke();
        }

    }

    void UpdateOneInvoke()
    {
        // Monitor locks are re-entrant, so a callback that calls SetTime or DetachOneFun on this
        // same thread does not block.
        Monitor.Enter(lockerOne);
        try { 
        
        if (TimeOneInvokes.Count >= 1)
        {
            // Walks the list backward, so entries a callback appends sit beyond i and are first
            // checked next frame. Example: SetTime(2f, f) at Time.time 5 gives a due time of 7,
            // and f runs on the first frame where Time.time is 7 or more.
            for (int i = TimeOneInvokes.Count - 1; i >= 0; i--)
            {
                if (TimeOneInvokes[i] != null)
                {
                	 if (TimeOneInvokes[i].time <= Time.time)
                	 {
                	     try
                	     {
                	         TimeStruct due = TimeOneInvokes[i];
                	         due.fun();
                	         // The callback may have changed the list, so the entry itself is
                	         // removed rather than whatever now sits at the index. If the callback
                	         // throws, the entry stays and is tried again next frame.
                	         TimeOneInvokes.Remove(due);
                	     }
                	     catch (Exception e)
                	     {
                	         Debug.LogWarning("e == "+e.ToString());
                	         
                	     }
                	 }
                }
                
            }
        }
        }
        finally
        {
            Monitor.Exit(lockerOne);
        }

    }

    void UpdateRecyecleInvoke()
    {
        Monitor.Enter(lockerRecyle);
        try
        {
            // Repeating entries have no due time; they run in the order they were added on each
            // pass.
            for (int i = 0; i < TimeRecyecleInvokes.Count; i++)
            {
                if (TimeRecyecleInvokes[i] != null)
                {
                    TimeRecyecleInvokes[i].fun();
                }
            }
        }
        finally
        {
            Monitor.Exit(lockerRecyle);   
        }
    }

    void ControlClickDelay()
    {
        for (int i = TimeDelayClick.Count - 1; i >= 0; i--)
        {
            if (TimeDelayClick[i] != null)
            {
                // Expired flags are removed here at the start of Update, so GetClickDelay stays
                // true until the first frame whose Time.time reaches the flag's due time.
                if (TimeDelayClick[i].time <= Time.time)
                {
                    TimeDelayClick.Remove(TimeDelayClick[i]);
                }
            }
        }
    }

    public void SetTime(float mTime, FunCanleAndConfirm mfun)
    {
        Monitor.Enter(lockerOne);
        try
        {
            TimeStruct ts = new TimeStruct();
            ts.time = Time.time + mTime;
            ts.fun = mfun;
            ts.IsInvoke = false;
            TimeOneInvokes.Add(ts);
        }
        finally
        {
            Monitor.Exit(lockerOne);
        }
    }


    public void UpdateSetTime(FunCanleAndConfirm mfun)
    {
        Monitor.Enter(lockerRecyle);
        try
        {
            TimeStruct ts = new TimeStruct();
            ts.fun = mfun;
            TimeRecyecleInvokes.Add(ts);
        }
        finally
        {
            Monitor.Exit(lockerRecyle);
        }
    }


    public void SetClickDelay(string flag, float mTime)
    {
        TimeStruct ts = new TimeStruct();
        ts.time = Time.time + mTime;
        ts.clickFlag = flag;
        ts.IsInvoke = false;
        TimeDelayClick.Add(ts);
    }

    public bool GetClickDelay(string flag)
    {
        bool clickFlag = false;

        // Returns true if any remaining entry carries the flag. Example: SetClickDelay("x", 0.5f)
        // at time 10 keeps GetClickDelay("x") true on frames before 10.5.
        for (int i = TimeDelayClick.Count - 1; i >= 0; i--)
        {
            if (TimeDelayClick[i] != null)
            {
                if (TimeDelayClick[i].clickFlag.Equals(flag))
                {
                    clickFlag = true;
                    return clickFlag;
                }
            }
        }

        return clickFlag;
    }

    public void DetachUpdateFun(FunCanleAndConfirm mfun)
    {
        Monitor.Enter(lockerRecyle);
        try
        {

            for (int i = 0; i < TimeRecyecleInvokes.Count; i++)
            {
                if (TimeRecyecleInvokes[i] != null)
                {
                    // Matches by delegate equality, which compares both target and method. The
                    // delegate passed must wrap the same method on the same instance that was
                    // registered.
                    if (TimeRecyecleInvokes[i].fun == mfun)
                    {
                        TimeRecyecleInvokes.Remove(TimeRecyecleInvokes[i]);
                    }
                }
            }
        }
        finally
        {
            Monitor.Exit(lockerRecyle);
        }
    }

    public void DetachOneFun(FunCanleAndConfirm mfun)
    {
        Monitor.Enter(lockerOne);
        try
        {

            for (int i = 0; i < TimeOneInvokes.Count; i++)
            {
                if (TimeOneInvokes[i] != null)
                {
                    // Uses the same delegate matching, and drops queued one-shots for mfun before
                    // they fire.
                    if (TimeOneInvokes[i].fun == mfun)
                    {
                        TimeOneInvokes.Remove(TimeOneInvokes[i]);
                    }
                }
            }

        }
        finally
        {
            Monitor.Exit(lockerOne);
        }
    }

}
