using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reads of the billboard, the first theme of the BILLBOARD theme set.
/// </summary>
public class BillboardUtil
{
    public static ThemeInfo FetchBillboard1stThemeInfo
    {
        get { return GameModel.inst.Fetch1stThemeInfo(THEME_TYPE.BILLBOARD); }
    }

    public static int FetchBillboard1stPackId
    {
        get
        {
            var theme = FetchBillboard1stThemeInfo;
            if (theme == null || theme.arrPackId == null || theme.arrPackId.Length == 0)
                return 0;
            return theme.arrPackId[0];
        }
    }

    public static string FetchBillboardTitleName()
    {
        var theme = FetchBillboard1stThemeInfo;
        return theme == null ? string.Empty : theme.name;
    }

    /// <summary>
    /// The icon of one of the billboard's packs, picked at random; null without a billboard.
    /// </summary>
    public static string RdmFetchBillboardIcon()
    {
        var theme = FetchBillboard1stThemeInfo;
        if (theme == null || theme.arrPackId == null || theme.arrPackId.Length == 0)
            return null;
        var pack = GameModel.inst.FetchPackageInfo(theme.arrPackId[Random.Range(0, theme.arrPackId.Length)]);
        return pack == null ? null : pack.icon;
    }

    /// <summary>
    /// The pictures of all the billboard's packs, in pack order.
    /// </summary>
    public static List<int> FetchBillboardPictures()
    {
        var lst = new List<int>();
        var theme = FetchBillboard1stThemeInfo;
        if (theme == null || theme.arrPackId == null)
            return lst;
        foreach (var packId in theme.arrPackId) {
            var pack = GameModel.inst.FetchPackageInfo(packId);
            if (pack != null && pack.arrPictureId != null)
                lst.AddRange(pack.arrPictureId);
        }
        return lst;
    }
}
