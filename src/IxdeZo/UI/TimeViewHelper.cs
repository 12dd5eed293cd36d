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
    }
}
