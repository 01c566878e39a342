/*
 * Test scene that replaces the timer's clock with an accelerated one and starts an arch slider a
 * few frames after Start; its scene lifecycle hooks are empty.
 */
using UnityEngine;
using System.Collections;
using System;
using SoccerVR;

public class ArchSliderTest : BaseScene<ArchSliderTest>
{
    public ArchSliderController ArchSlider;
    public ArchLineEventHandler ArchSliderEvent;

    private TimeSpan ShiftTime;
    private TimeSpan TimeShift = TimeSpan.FromMinutes(1.5);

    long lastLongTime = TimerExecutor.GetNowLocalUnixTime();
    public override IEnumerator Wait()
    {
        yield break;
    }

    protected override void OnLoaded()
    {
    }

    protected override void OnPreload()
    {
    }

    protected override void OnSceneReturn()
    {
    }

    protected override void OnUnload()
    {
    }

    public void Start()
    {
        VRApplication.CreateSingleton();
        // From here on, TimerExecutor uses the accelerated clock below as its time producer.
        TimerExecutor.TimeProducer = FastTimeProdeucer;
        // Arch slider initialization is put off by three frames.
        StartCoroutine(WaitFrames(3));
    }

    private long FastTimeProdeucer()
    {
        // Each elapsed unit adds 0.0001 × 90000 = 9 ms of shift, so 100 elapsed adds 900 ms and
        // shifted time runs about ten times faster than real time.
        ShiftTime += TimeSpan.FromMilliseconds((TimerExecutor.GetNowLocalUnixTime() - lastLongTime) * 0.0001 * TimeShift.TotalMilliseconds);
        lastLongTime = TimerExecutor.GetNowLocalUnixTime();

        long time = TimerExecutor.GetNowLocalUnixTime() + (long) ShiftTime.TotalMilliseconds;
        return time;
    }

    //协程
    IEnumerator WaitFrames(int f)
    {
        //等待N帧
        for (int i = 0; i < f; i++)
            yield return null;
        //开始操作
        ArchSlider.Init(ArchSliderEvent);
    }

    private void Update()
    {
        
    }
}
