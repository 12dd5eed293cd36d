using System;

namespace IxdeZo.UI
{
    /// <summary>
    /// Times as the lists show them.
    /// </summary>
    public static class TimeViewHelper
    {
        /// <summary>
        /// How long ago the time was, by the server's clock, in its largest unit: "2d", "5h", "10m".
        /// </summary>
        public static string GetTimeString(DateTime time)
        {
            TimeSpan ago = MonoSingleton<ServerManager>.Instance.CurrentServerTime - time;
            if (ago.TotalDays >= 1)
            {
                return (int)ago.TotalDays + "d";
            }
            if (ago.TotalHours >= 1)
            {
                return (int)ago.TotalHours + "h";
            }
            return Math.Max(0, (int)ago.TotalMinutes) + "m";
        }

        /// <summary>
        /// A time left as a countdown: "2d 05:03:09", or "05:03:09" under a day.
        /// </summary>
        public static string GetTimeShow(TimeSpan left)
        {
            string clock = string.Format("{0:00}:{1:00}:{2:00}", left.Hours, left.Minutes, left.Seconds);
            return left.Days > 0 ? left.Days + "d " + clock : clock;
        }
    }
}
