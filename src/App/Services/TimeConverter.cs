using System;

namespace App.Services
{
    /// <summary>
    /// Conversions between the tables' timestamps (seconds since 1970, "PHP time") and
    /// DateTime, and the duration texts.
    /// </summary>
    static class TimeConverter
    {
        public static long PhpNowTimestamp()
        {
            return Common.CSharpToPhPTime(DateTime.Now.ToFileTime());
        }

        public static long CSharpToPhPTime(long fileTime)
        {
            return Common.CSharpToPhPTime(fileTime);
        }

        /// <summary>
        /// The local time of a timestamp.
        /// </summary>
        public static DateTime GetDateTime(long timestamp)
        {
            return DateTime.FromFileTime(Common.PhPToCSharpTime(timestamp));
        }

        /// <summary>
        /// A duration as a time of day (today plus the seconds), for the duration pickers that
        /// read back Value.TimeOfDay.
        /// </summary>
        public static DateTime SecondsToDateTime(int seconds)
        {
            return DateTime.Today.AddSeconds(seconds);
        }

        /// <summary>
        /// The first second of the picked day.
        /// </summary>
        public static int ToPhpDateOnly(DateTime date)
        {
            return (int)CSharpToPhPTime(date.Date.ToFileTime());
        }

        /// <summary>
        /// The last second of the picked day.
        /// </summary>
        public static int ToPhpEndDateOnly(DateTime date)
        {
            return (int)CSharpToPhPTime(date.Date.AddDays(1).AddSeconds(-1).ToFileTime());
        }

        /// <summary>
        /// Seconds as "1h 2m 3s", leading zero units left out ("2m 3s", "3s").
        /// </summary>
        public static string Tohms(int seconds)
        {
            TimeSpan span = TimeSpan.FromSeconds(Math.Abs((long)seconds));
            long hours = (long)span.TotalHours;
            string text = hours > 0 ? string.Format("{0}h {1}m {2}s", hours, span.Minutes, span.Seconds)
                : span.Minutes > 0 ? string.Format("{0}m {1}s", span.Minutes, span.Seconds)
                : string.Format("{0}s", span.Seconds);
            return seconds < 0 ? "-" + text : text;
        }

        /// <summary>
        /// As Tohms(int) for a number in text; any other text comes back as it is.
        /// </summary>
        public static string Tohms(string seconds)
        {
            double value;
            if (!double.TryParse(seconds, out value)) return seconds;
            return Tohms((int)value);
        }

        /// <summary>
        /// Seconds as a clock count-down "HH:MM:SS" (hours may pass 99).
        /// </summary>
        public static string ToCountDownHMS(long seconds)
        {
            TimeSpan span = TimeSpan.FromSeconds(Math.Abs(seconds));
            return string.Format("{0}{1:00}:{2:00}:{3:00}", seconds < 0 ? "-" : "", (long)span.TotalHours, span.Minutes, span.Seconds);
        }
    }
}
