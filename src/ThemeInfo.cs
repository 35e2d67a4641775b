using System;

/// <summary>
/// One theme (label): its packs, and the few shown on its lobby row when arrBriefPackId is set.
/// </summary>
[Serializable]
public class ThemeInfo
{
    public int id;
    public string name;
    public THEME_TYPE type;
    public bool inDefault;
    public int[] arrPackId;
    public int[] arrBriefPackId;
}

/// <summary>
/// The themes of one type, as the server sends them.
/// </summary>
[Serializable]
public class ThemeSet
{
    public ThemeInfo[] data;
    public THEME_TYPE type;

    /// <summary>
    /// Each theme of the set takes the set's type before it is keyed.
    /// </summary>
    public static void FillThemeId(ThemeSet info)
    {
        if (info.data == null)
            info.data = new ThemeInfo[0];
        foreach (var item in info.data)
            item.type = info.type;
    }
}
