using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Reads of the catalogue that several windows share.
/// </summary>
public class GameDataUtil
{
    static readonly List<int> _lstThemeDetailsCached = new List<int>();

    /// <summary>
    /// The built-in catalogue shipped in streaming assets.
    /// </summary>
    public static JigsawInfos FetchJigsawInfosCfg()
    {
        string path = Path.Combine(Application.streamingAssetsPath, "JigsawInfos.json");
        return JsonUtility.FromJson<JigsawInfos>(File.ReadAllText(path));
    }

    /// <summary>
    /// Debug builds use the test server; Chinese systems the cn one; everyone else the normal one.
    /// </summary>
    public static string UrlRootPicker(string test, string normal, string cn)
    {
        if (Debug.isDebugBuild)
            return test;
        var lang = Application.systemLanguage;
        if (lang == SystemLanguage.Chinese || lang == SystemLanguage.ChineseSimplified)
            return cn;
        return normal;
    }

    /// <summary>
    /// The brief icon, or the illustration when it is asked for and already cached.
    /// </summary>
    public static string IconPicker(PictureInfo info, bool illustrate)
    {
        if (info == null)
            return null;
        if (illustrate && GameModel.inst.HasFileLoaded(info.file))
            return info.file;
        return info.icon;
    }

    public static void MarkThemeDetailsCached(int themeId)
    {
        if (!_lstThemeDetailsCached.Contains(themeId))
            _lstThemeDetailsCached.Add(themeId);
    }

    public static bool HasThemeDetailsCached(int themeId)
    {
        return _lstThemeDetailsCached.Contains(themeId);
    }

    /// <summary>
    /// True once the pack's picture set was fetched, or every picture it names is known.
    /// </summary>
    public static bool HasFullPackDetails(int packId)
    {
        var model = GameModel.inst;
        if (model.FetchPictureSet(packId) != null)
            return true;
        var pack = model.FetchPackageInfo(packId);
        if (pack == null || pack.arrPictureId == null || pack.arrPictureId.Length == 0)
            return false;
        foreach (var id in pack.arrPictureId) {
            if (model.FetchPictureInfo(id) == null)
                return false;
        }
        return true;
    }

    /// <summary>
    /// Owned pictures and free ones start without an unlock.
    /// </summary>
    public static bool CanPlayDirectly(int pictureId)
    {
        if (HasAchievePicture(pictureId))
            return true;
        var info = GameModel.inst.FetchPictureInfo(pictureId);
        return info != null && (info.sale == SALE_TYPE.FREE || info.sale == SALE_TYPE.EDITOR_FREE);
    }

    public static bool HasAchievePicture(int pictureId)
    {
        return GameModel.inst.InMyPictures(pictureId);
    }

    public static bool IsFreePicture(int pictureId)
    {
        var info = GameModel.inst.FetchPictureInfo(pictureId);
        if (info == null)
            return false;
        return info.sale == SALE_TYPE.FREE || info.sale == SALE_TYPE.INIT || info.sale == SALE_TYPE.EDITOR_FREE;
    }

    /// <summary>
    /// The sale type a picture takes when it is unlocked through a free offer.
    /// </summary>
    public static SALE_TYPE CvtFreeType(SALE_TYPE sale, FREE_PICTURE_TYPE ftype)
    {
        switch (ftype) {
            case FREE_PICTURE_TYPE.COIN:
                return SALE_TYPE.SALE;
            case FREE_PICTURE_TYPE.GUESS:
                return SALE_TYPE.FREE;
            case FREE_PICTURE_TYPE.SUB:
                return SALE_TYPE.SUB_FREE;
            default:
                return sale;
        }
    }

    /// <summary>
    /// The ids the player does not own yet.
    /// </summary>
    public static int[] FilterMyAchieve(int[] arrPictureId)
    {
        var lst = new List<int>();
        foreach (var id in arrPictureId) {
            if (!HasAchievePicture(id))
                lst.Add(id);
        }
        return lst.ToArray();
    }

    /// <summary>
    /// Passed pictures whose info is still known.
    /// </summary>
    public static List<int> FetchFinishedPicture()
    {
        var lst = new List<int>();
        foreach (var id in RecordModel.inst.FetchPassList()) {
            if (GameModel.inst.FetchPictureInfo(id) != null)
                lst.Add(id);
        }
        return lst;
    }

    /// <summary>
    /// The pack's known pictures; with onlyReleased, those whose release time has not come yet
    /// are left out.
    /// </summary>
    public static List<int> FetchTodayNewPicture(PackageInfo pack, bool onlyReleased)
    {
        var lst = new List<int>();
        if (pack == null || pack.arrPictureId == null)
            return lst;
        long now = TimeUtils.UtcSecond;
        foreach (var id in pack.arrPictureId) {
            var info = GameModel.inst.FetchPictureInfo(id);
            if (info == null || (onlyReleased && info.sort > now))
                continue;
            lst.Add(id);
        }
        return lst;
    }

    /// <summary>
    /// Newest release first, in place; unknown pictures last.
    /// </summary>
    public static void SortPictures(int[] arrPictureId)
    {
        Array.Sort(arrPictureId, (id1, id2) => {
            int rst = SortValue(id2).CompareTo(SortValue(id1));
            return rst != 0 ? rst : id2.CompareTo(id1);
        });
    }

    static int SortValue(int pictureId)
    {
        var info = GameModel.inst.FetchPictureInfo(pictureId);
        return info == null ? int.MinValue : info.sort;
    }

    /// <summary>
    /// The catalogue's sale type, before a starter picture added later became INIT_SALE.
    /// </summary>
    public static SALE_TYPE FetchStaticSaleType(PictureInfo info)
    {
        if (info == null)
            return SALE_TYPE.NONE;
        return info.sale == SALE_TYPE.INIT_SALE ? SALE_TYPE.INIT : info.sale;
    }
}
