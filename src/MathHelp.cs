using System;

/// <summary>
/// Time helpers. Timestamps are Unix seconds, as the server sends them.
/// </summary>
public static class MathHelp
{
    private static readonly DateTime s_epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    /// <summary>
    /// Unix seconds of the time (a local or unspecified time is taken as local).
    /// </summary>
    public static int ConvertDateTimeInt(DateTime time)
    {
        if (time.Kind != DateTimeKind.Utc)
        {
            time = DateTime.SpecifyKind(time, DateTimeKind.Local).ToUniversalTime();
        }
        return (int)(time - s_epoch).TotalSeconds;
    }

    /// <summary>
    /// The local time of a Unix-seconds timestamp written as text.
    /// </summary>
    public static DateTime GetTime(string timeStamp)
    {
        long seconds = long.Parse(timeStamp);
        return s_epoch.AddSeconds(seconds).ToLocalTime();
    }

    /// <summary>
    /// A duration as hh:mm:ss (hours may pass 24); negative durations show as 00:00:00.
    /// </summary>
    public static string SecondsToString(int seconds)
    {
        if (seconds < 0)
        {
            seconds = 0;
        }
        int h = seconds / 3600;
        int m = seconds % 3600 / 60;
        int s = seconds % 60;
        return string.Format("{0:00}:{1:00}:{2:00}", h, m, s);
    }

    /// <summary>
    /// True when the time of day now lies between begin and end (all "hh:mm:ss"); a window whose
    /// end is before its begin runs over midnight.
    /// </summary>
    public static bool InTheEffectiveTime(string begin, string now, string end)
    {
        TimeSpan b = TimeSpan.Parse(begin);
        TimeSpan n = TimeSpan.Parse(now);
        TimeSpan e = TimeSpan.Parse(end);
        if (b <= e)
        {
            return n >= b && n <= e;
        }
        return n >= b || n <= e;
    }
}
