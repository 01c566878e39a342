/*
 * Watches head roll each frame and posts GLOBAL_ONBACK when it falls between rollThreshold and
 * rollEdge, then ignores the head for two seconds.
 */
using UnityEngine;
using RallaLia;

public class RotateGesture : Singleton<RotateGesture>
{
    private float curRollAngle = 0;//当前罗盘z轴的偏转角度

    private float lastTime = 0;//上一次检测的时间，用于防止多次调用
    public bool activeDetect = true;//是否开启检测回退手势

    public void Start()
    {
        activeDetect = true;
    }

    private float rollThreshold = 30f;
    private float rollEdge = 40f;

    public void Update()
    {
        // Re-arms detection once more than 2 seconds of real time have passed since the last
        // trigger; e.g. a trigger at 10 s allows the next after 12 s.
        if (Time.realtimeSinceStartup - lastTime > 2f)
        {
            activeDetect = true;
        }
        if (activeDetect)
        {
            Quaternion curQuanternion = VrInterface.GetHeadRotation();
            Vector3 eulerVector = curQuanternion.eulerAngles;
            curRollAngle = eulerVector.z;
            // eulerAngles.z lies in 0 to 360, so only a roll reading 30 to 40 degrees fires; the
            // opposite tilt reads near 320 to 330 and does not.
            if (curRollAngle > rollThreshold && curRollAngle < rollEdge)
            {
                NotificationCenter.GetInstance().PostNotification(NotificationDefine.GLOBAL_ONBACK, null);
                lastTime = Time.realtimeSinceStartup;
                activeDetect = false;
            }
        }
    }
}
