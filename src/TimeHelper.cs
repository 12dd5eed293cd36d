using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Time helpers: the server's timestamps as dates, and actions run after a delay (on this
/// behaviour's coroutines).
/// </summary>
public class TimeHelper : MonoSingleton<TimeHelper>
{
    /// <summary>
    /// A Unix time in milliseconds, as the server sends it, in the local time zone.
    /// </summary>
    public static DateTime TimeStampToDateTime(string timeStamp)
    {
        return DateTimeOffset.FromUnixTimeMilliseconds(long.Parse(timeStamp)).LocalDateTime;
    }

    public static void StartDelayAction(Action action, float delaySeconds)
    {
        Instance.StartCoroutine(DelayAction(action, delaySeconds));
    }

    private static IEnumerator DelayAction(Action action, float delaySeconds)
    {
        yield return new WaitForSeconds(delaySeconds);
        action();
    }
}
