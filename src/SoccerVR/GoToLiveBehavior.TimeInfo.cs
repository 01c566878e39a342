using System;
using LitJson;

namespace SoccerVR
{
    public partial class GoToLiveBehavior
    {
        /// <summary>
        /// Reads the trailer's LiveStartTime (Unix milliseconds): start gets its local time of
        /// day, and the result says whether that time has passed. A trailer without a start time
        /// has not started.
        /// </summary>
        bool GetTimeInfo(JsonData trailer, out TimeSpan start)
        {
            start = TimeSpan.Zero;
            if (!trailer.Keys.Contains("LiveStartTime"))
            {
                return false;
            }
            long startTime = long.Parse(trailer["LiveStartTime"].ToString());
            start = TimerExecutor.UnixToLocalTime(startTime).TimeOfDay;
            return TimerExecutor.GetNowLocalUnixTime() > startTime;
        }
    }
}
