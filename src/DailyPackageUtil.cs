using System;

public class DailyPackageUtil
{
    /// <summary>
    /// Daily themes are monthly, their id the month as yyyyMM: this picks the latest month that
    /// has begun, or null.
    /// </summary>
    public static ThemeInfo FetchNearMonthTheme(ThemeSet info)
    {
        int month = DateTime.Now.Year * 100 + DateTime.Now.Month;
        ThemeInfo near = null;
        foreach (var item in info.data) {
            if (item.id <= month && (near == null || item.id > near.id))
                near = item;
        }
        return near;
    }
}
