using System;

namespace BRIBEVEL
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// The UTC date that many seconds after 1970-01-01.
        /// </summary>
        public static DateTime FromEpoch(long seconds)
        {
            return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(seconds);
        }
    }
}
