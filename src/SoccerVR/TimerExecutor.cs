using System;

namespace SoccerVR
{
    /// <summary>
    /// The viewer's clock. TimeProducer is the match clock in Unix milliseconds: the local clock
    /// until a video time codec or a test replaces it. It is a field so that the codec can take it
    /// by ref and put its own producer there.
    /// </summary>
    public class TimerExecutor : VRSingleton<TimerExecutor>
    {
        private static readonly DateTime Unix = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public static Func<long> TimeProducer = GetNowLocalUnixTime;

        /// <summary>
        /// Now, in milliseconds since 1970-01-01 UTC.
        /// </summary>
        public static long GetNowLocalUnixTime()
        {
            return (long)(DateTime.UtcNow - Unix).TotalMilliseconds;
        }

        // A match that ends takes its codec's producer away (null); the local clock is the match clock again.
        private void Update()
        {
            if (TimeProducer == null)
            {
                TimeProducer = GetNowLocalUnixTime;
            }
        }

        /// <summary>
        /// Unix milliseconds as local time.
        /// </summary>
        public static DateTime UnixToLocalTime(long unixTime)
        {
            return Unix.AddMilliseconds(unixTime).ToLocalTime();
        }
    }
}
