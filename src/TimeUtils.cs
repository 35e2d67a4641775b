using System;

/// <summary>
/// Unix seconds (UTC) as uint, to and from DateTime (local time).
/// </summary>
public static class TimeUtils
{
    public static uint UtcSecond
    {
        get { return (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }
    }

    public static DateTime FromEpochSeconds(this uint seconds)
    {
        return DateTimeOffset.FromUnixTimeSeconds(seconds).LocalDateTime;
    }

    public static uint ToUtcSecond(this DateTime time)
    {
        long seconds = new DateTimeOffset(time.ToUniversalTime()).ToUnixTimeSeconds();
        return seconds < 0 ? 0 : (uint)seconds;
    }
}
