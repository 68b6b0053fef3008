using System;

/// <summary>
/// Times written as clock text: "m:ss", or "h:mm:ss" from an hour up.
/// </summary>
public static class TimeTextExtensions
{
    /// <summary>
    /// The time from start to now; a start after now gives 0:00.
    /// </summary>
    public static string GetTimeElapsedText(this DateTime start, DateTime now)
    {
        TimeSpan elapsed = now - start;
        return ClockText(elapsed < TimeSpan.Zero ? TimeSpan.Zero : elapsed);
    }

    /// <summary>
    /// A number of seconds as a countdown.
    /// </summary>
    public static string GetCountdownText(this int seconds)
    {
        return ClockText(TimeSpan.FromSeconds(Math.Max(0, seconds)));
    }

    private static string ClockText(TimeSpan time)
    {
        return time.TotalHours >= 1
            ? $"{(int)time.TotalHours}:{time.Minutes:00}:{time.Seconds:00}"
            : $"{time.Minutes}:{time.Seconds:00}";
    }
}
