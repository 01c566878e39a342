using System;

namespace LiveVR
{
    /// <summary>
    /// Unix time helpers. Request timestamps are whole seconds; the times the media services
    /// return (coupon CreateTime, redeem buyTime) are milliseconds.
    /// </summary>
    public static class UtilityMethods
    {
        static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Seconds since 1970-01-01 UTC, now.
        /// </summary>
        public static long TimeStamp()
        {
            return (long)(DateTime.UtcNow - Epoch).TotalSeconds;
        }

        /// <summary>
        /// A millisecond Unix time as local time, e.g. for "购买于 年月日".
        /// </summary>
        public static DateTime TimeStampToDateTime(long timeStamp)
        {
            return Epoch.AddMilliseconds(timeStamp).ToLocalTime();
        }
    }
}
