/*
 * Each method fetches one JSON resource by name through FetchJson; when the result parses, it is
 * stored in GameModel, and the callee is told whether data came. FetchJson loads API_ROOT_URL plus
 * the name through LoaderCluster and parses it with JsonUtility. On success it keeps the raw text
 * in APICache. On failure it parses the last cached text for that URL instead, so true can mean
 * older data.
 */
using System;
using UnityEngine;

/// <summary>
/// Fetches the catalogue's JSON from GamePath.API_ROOT_URL and feeds GameModel. Each answer is
/// kept in APICache, which stands in when a later fetch fails; the callee gets whether data came.
/// </summary>
public class AsyncGameDataUtil
{
    public static void AsyncCacheThemesBrief(Action<bool> callee)
    {
        FetchJson<ThemesBrief>(RmtJsonNameUtil.ThemesBrief, (data) => {
            if (data != null)
                GameModel.inst.CacheThemesBrief(data);
            callee(data != null);
        });
    }

    public static void AsyncCacheHomePage(Action<bool> callee)
    {
        FetchJson<HomePageInfo>(RmtJsonNameUtil.HomePage, (data) => {
            if (data != null)
                GameModel.inst.CacheHomePageInfo(data);
            callee(data != null);
        });
    }

    /// <summary>
    /// The pack takes the set's picture ids, so it lists exactly what was fetched.
    /// </summary>
    public static void AsyncFetchPictureSet(int packId, Action<int, bool> callee)
    {
        FetchJson<PictureSet>(RmtJsonNameUtil.PictureSet(packId), (data) => {
            if (data != null) {
                // The set's aid is overwritten with the requested pack id before caching.
                data.aid = packId;
                GameModel.inst.CachePictureSet(packId, data);
                var pack = GameModel.inst.FetchPackageInfo(packId);
                if (pack != null)
                    pack.arrPictureId = data.arrPictureId;
            }
            callee(packId, data != null);
        });
    }

    public static void AsyncCacheVitrualPackDetail(int virtualId, Action<bool> callee)
    {
        FetchJson<PictureSet>(RmtJsonNameUtil.VirtualPack(virtualId), (data) => {
            if (data != null)
                GameModel.inst.CacheVitrualPack(virtualId, data);
            callee(data != null);
        });
    }

    public static void AsyncCacheThemeDetails(int themeId, Action<bool> callee)
    {
        // Theme details already cached answer true at once, with no request.
        if (GameDataUtil.HasThemeDetailsCached(themeId)) {
            callee(true);
            return;
        }

        FetchJson<ThemeEntire>(RmtJsonNameUtil.ThemeDetails(themeId), (data) => {
            if (data != null)
                GameModel.inst.CacheThemeDetails(themeId, data);
            callee(data != null);
        });
    }

    /// <summary>
    /// The billboard is one theme with its packs and pictures, kept as the BILLBOARD theme set.
    /// </summary>
    public static void AsyncCacheBillboardDetail(Action<bool> callee)
    {
        FetchJson<ThemeEntire>(RmtJsonNameUtil.Billboard, (data) => {
            if (data != null) {
                var model = GameModel.inst;
                // The billboard theme is the only entry of the BILLBOARD set. Its album is stored
                // as that theme's packages, and each picture set is cached under its own aid.
                model.CacheThemeSet(THEME_TYPE.BILLBOARD, new ThemeSet() { type = THEME_TYPE.BILLBOARD, data = new ThemeInfo[] { data.label } });
                model.CachePackageSet(data.label.id, PackageSet.CvtInfoList(data.album, data.label.id));
                foreach (var item in data.pictures)
                    model.CachePictureSet(item.aid, item);
            }
            callee(data != null);
        });
    }

    static void FetchJson<T>(string name, Action<T> callee) where T : class
    {
        string url = GamePath.API_ROOT_URL + name;
        LoaderCluster.inst.Load(url, (string txt, byte[] bytes) => {
            T data = Parse<T>(txt);
            // Only text that parses is cached, so a bad answer never replaces a good one.
            if (data != null)
                APICache.inst.SetString(url, txt);
            else if (APICache.inst.HasKey(url))
                data = Parse<T>(APICache.inst.GetString(url));
            callee(data);
        });
    }

    static T Parse<T>(string txt) where T : class
    {
        // Empty or null text, as from a failed load, gives null without calling JsonUtility.
        if (string.IsNullOrEmpty(txt))
            return null;
        try {
            return JsonUtility.FromJson<T>(txt);
        }
        catch (Exception e) {
            // Malformed JSON is logged and treated as no data.
            Debug.LogWarning("Bad json : " + e.Message);
            return null;
        }
    }
}
