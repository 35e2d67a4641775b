/// <summary>
/// Returns the current Unix time in UTC seconds from TimeUtils.UtcSecond.
/// </summary>
public static class TimeTool
{
    public static uint GetUtcSecond()
    {
        return TimeUtils.UtcSecond;
    }
}
