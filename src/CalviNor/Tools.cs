using System;

namespace CalviNor
{
    public static class Tools
    {
        /// <summary>
        /// Seconds since 1970-01-01 00:00 UTC, as a UTC date (the clock InGameTimer counts in).
        /// </summary>
        public static DateTime UnixTimeStampToDateTime(int unixTimeStamp)
        {
            return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(unixTimeStamp);
        }
    }
}
