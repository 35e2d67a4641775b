/*
 * Checks the game model's picture and pack lists, the caching of catalogue answers, and the local
 * asset cache, all against the content files the test environment serves (the album files under
 * stubs/content/api, for one). Asynchronous fetches are made synchronous by Await, which pumps
 * frames until the callback fires. All tests share GameModel.inst, PlayerPrefs and APICache, so
 * their assertions are about membership and relative order, not exact counts; the model tests use
 * negative pack ids.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using UI.Lobby;
using UnityEngine;
using Xunit;

/// <summary>
/// My pictures, catalogue caching and the asset cache, against the content server.
/// </summary>
public class CatalogueTests
{
    /// <summary>
    /// Runs before each test, since xUnit builds a new instance per test.
    /// </summary>
    public CatalogueTests()
    {
        TestEnv.Boot();
    }

    /// <summary>
    /// start receives a callback that stores the value and sets done; frames are then pumped until
    /// done, for up to 10, and the stored value is returned. A callback that fires synchronously
    /// inside start sets done before RunUntil is reached.
    /// </summary>
    static T Await<T>(Action<Action<T>> start)
    {
        bool done = false;
        T rst = default(T);
        start((T v) => { rst = v; done = true; });
        Assert.True(TestEnv.RunUntil(() => done, 10), "no answer");
        return rst;
    }

    static bool FetchPack(int packId)
    {
        // True only when the fetch succeeded and the answer is for the pack that was asked for.
        return Await<bool>(cb => AsyncGameDataUtil.AsyncFetchPictureSet(packId, (id, ok) => cb(ok && id == packId)));
    }

    #region my pictures
    [Fact]
    public void MyPicturesAreSavedRestoredAndOrdered()
    {
        var model = GameModel.inst;
        // Fetching pack 32 first gives the model the picture info that AddPicture2Mine needs.
        Assert.True(FetchPack(32));
        // Added as from the catalogue, so each takes its release time: the later release first.
        foreach (var id in new[] { 3201, 3202, 3203 })
            model.AddPicture2Mine(model.FetchPictureInfo(id), ACHIEVE_TYPE.INIT, 32, true, 0, -1, true, FREE_PICTURE_TYPE.NONE, true);
        // Position in the list of my pictures; a lower index means nearer the front.
        Func<int, int> at = id => model.FetchMyPictureList().IndexOf(id);
        Assert.True(at(3203) < at(3202) && at(3202) < at(3201));

        // Updating a picture's time moves it ahead of pictures with an older time.
        model.UpdateMyPictureUtc(3201);
        Assert.True(at(3201) < at(3203));
        // A game that can be continued goes before everything else.
        RecordModel.inst.OnJoinGame(3202, PieceCntUtil.defCnt, false);
        Assert.True(at(3202) < at(3201));
        var going = model.FetchGoingPictures();
        Assert.True(going.IndexOf(3202) < going.IndexOf(3201));

        // Restore reads the saved file back into an emptied collection.
        typeof(GameModel).GetMethod("InitMyPictures", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(model, null);
        Assert.True(model.InMyPictures(3203));
        Assert.Equal(32, model.MyPictureFrom(3201));
        // The restore must also fill the list of free starter pictures.
        Assert.Contains(1101, model.lstFreeInitPictures);
    }

    [Fact]
    public void DailyPacksInProgressAndOpTimes()
    {
        var model = GameModel.inst;
        int sent = 0;
        // Counts unlock messages, so that the second add of the same pack can be shown to send
        // nothing.
        Action<object> onDaily = o => sent++;
        Message.AddListener(MsgType.LOBBY_UNLOCK_ONE_DAILY, onDaily);
        model.AddNewPack2Daily(-7001);
        model.AddNewPack2Daily(-7001);
        Message.RemoveListener(MsgType.LOBBY_UNLOCK_ONE_DAILY, onDaily);
        Assert.Equal(1, sent);
        // The daily packs are saved as one comma-separated string under "my_daily".
        Assert.Contains("-7001", PlayerPrefs.GetString("my_daily").Split(','));
        // A month adds every pack it has that is not held yet.
        model.AddWholeMonth2Daily(new ThemeInfo { arrPackId = new[] { -7101, -7001, -7103 } });
        Assert.Contains(-7103, model.lstDailyPackages);
        Assert.Contains("-7103", PlayerPrefs.GetString("my_daily").Split(','));

        model.Save4Continue(-7002, false);
        model.Save4Continue(-7002, false);
        // Saving the same pack twice still leaves one entry; passing true removes it again.
        Assert.Equal(1, model.lstOnPlaying.Count(x => x == -7002));
        Assert.Contains("-7002", PlayerPrefs.GetString("jigsaw_on_playing").Split(','));
        model.Save4Continue(-7002, true);
        Assert.DoesNotContain(-7002, model.lstOnPlaying);

        // A pack never opened has time 0, and SortUtc returns -1 here, placing the recently opened
        // -7004 ahead of it.
        Assert.Equal(0u, model.GetOpUtc(-7003));
        model.UpdateOpUtc(-7004);
        Assert.True(model.GetOpUtc(-7004) > 0);
        Assert.Equal(-1, model.SortUtc(-7004, -7003));
        // Opening times are saved as PackageOpUtcData JSON under "pack_op_utc".
        var saved = JsonUtility.FromJson<PackageOpUtcData>(PlayerPrefs.GetString("pack_op_utc"));
        Assert.Contains(saved.data, x => x.packId == -7004);
    }

    [Fact]
    public void EditorRecommendationsRotateByFour()
    {
        var model = GameModel.inst;
        Assert.True(Await<bool>(cb => AsyncGameDataUtil.AsyncCacheHomePage(cb)));
        Assert.Equal(19, model.rcmdPackId);
        var ids = model.FetchPackageInfo(19).arrPictureId;
        // four(from) takes four consecutive ids from from, wrapping modulo the array length: with
        // 6 ids and a saved index of 4, four(8) gives ids 2, 3, 4 and 5.
        int idx = PlayerPrefs.GetInt("editor_rcmd_idx", 0);
        Func<int, IEnumerable<int>> four = from => Enumerable.Range(from, 4).Select(i => ids[i % ids.Length]);

        // A call with true moves the window on by four; a call without it repeats the current
        // four, and DailyResetModel holds that current list.
        var first = new List<int>(model.RdmRcmdPictureId(true));
        Assert.Equal(four(idx + 4), first);
        Assert.Equal(first, model.RdmRcmdPictureId());
        Assert.Equal(four(idx + 8), model.RdmRcmdPictureId(true));
        Assert.Equal(four(idx + 8), DailyResetModel.inst.LstEditorRcmd);
    }
    #endregion

    #region catalogue
    [Fact]
    public void BriefAndHomePageAreCached()
    {
        var model = GameModel.inst;
        Assert.True(Await<bool>(cb => AsyncGameDataUtil.AsyncCacheThemesBrief(cb)));
        Assert.True(model.HasCacheThemesBriefInfo);
        // The brief answer fills the config, the daily free ids and the normal themes.
        Assert.Equal("new1.png", model.CfgJsw.newIcon);
        Assert.Equal(new[] { 1202, 1203, 1204 }, model.arrDailyFreeId);
        Assert.Contains(3, model.lstNormalThemes);

        Assert.True(Await<bool>(cb => AsyncGameDataUtil.AsyncCacheHomePage(cb)));
        Assert.Equal(9, model.rcmdThemeId);
        // The recommended theme must not appear as a theme item on the home page, while the "new"
        // item of my pictures must.
        Assert.DoesNotContain(model.lstHomePageItems, x => x.type == HOME_ITEM_TYPE.THEME && x.id == 9);
        Assert.Contains(model.lstHomePageItems, x => x.type == HOME_ITEM_TYPE.MINE && x.id == (int)MINE_THEME_ITEM.NEW);
        // The home page answer is kept in APICache under its full URL.
        Assert.True(APICache.inst.HasKey(GamePath.API_ROOT_URL + RmtJsonNameUtil.HomePage));
    }

    [Fact]
    public void PackThemeAndBillboardSetsAreCached()
    {
        var model = GameModel.inst;
        Assert.True(FetchPack(22));
        Assert.True(GameDataUtil.HasFullPackDetails(22));
        Assert.Equal("Tulip field", model.FetchPictureInfo(2201).name);

        // Caching theme 2's details must leave pack 21 fully described.
        Assert.True(Await<bool>(cb => AsyncGameDataUtil.AsyncCacheThemeDetails(2, cb)));
        Assert.True(GameDataUtil.HasFullPackDetails(21));

        // The billboard's theme learns its packs from the pack set.
        Assert.True(Await<bool>(cb => AsyncGameDataUtil.AsyncCacheBillboardDetail(cb)));
        Assert.Equal(new[] { 71 }, model.FetchThemeInfo(7).arrPackId);
        Assert.Equal(71, BillboardUtil.FetchBillboard1stPackId);
        Assert.Equal(new[] { 7101, 7102, 7103, 7104 }, BillboardUtil.FetchBillboardPictures());
        // The billboard theme takes its packs from the pack set and is kept out of the normal
        // themes.
        Assert.DoesNotContain(7, model.lstNormalThemes);
    }

    [Fact]
    public void VirtualPackListsReleasedPicturesNewestFirst()
    {
        Assert.True(Await<bool>(cb => AsyncGameDataUtil.AsyncCacheVitrualPackDetail(-101, cb)));
        var pack = GameModel.inst.FetchPackageInfo(-101);
        Assert.Equal(new[] { 2301, 2302, 2303, 2304, 2305 }, pack.arrPictureId);
        // FetchTodayNewPicture leaves 2305 out, and sorting puts the remaining four in reverse
        // order, 2304 first.
        var today = GameDataUtil.FetchTodayNewPicture(pack, true).ToArray();
        GameDataUtil.SortPictures(today);
        Assert.Equal(new[] { 2304, 2303, 2302, 2301 }, today);
    }

    [Fact]
    public void FailedFetchFallsBackToTheCachedAnswer()
    {
        string root = GamePath.API_ROOT_URL;
        try {
            // The root is moved so that every fetch fails; only pack 31, whose answer is seeded in
            // the cache under the moved root, can be served from the cache.
            GamePath.API_ROOT_URL = root + "gone/";
            string json = File.ReadAllText(Path.Combine(Engine.rootPath, "stubs/content/api/album/31.json"));
            APICache.inst.SetString(GamePath.API_ROOT_URL + RmtJsonNameUtil.PictureSet(31), json);
            Assert.True(FetchPack(31));
            Assert.Equal(31, GameModel.inst.FetchPictureSet(31).aid);
            // Pack 21 has no cached answer under this root, so its fetch fails.
            Assert.False(FetchPack(21));

            // A lobby with no home page to fetch or fall back on says the data failed to load.
            var home = typeof(GameModel).GetProperty("lstHomePageItems");
            object items = home.GetValue(GameModel.inst);
            home.SetValue(GameModel.inst, null);
            UILobbyThemeWall.CreateInstance().Init();
            TestEnv.RunUntil(() => WindowManager.IsOpened(WindowId.CONFIRM), 2);
            home.SetValue(GameModel.inst, items);
            // The dialog's text is checked in place of the result of RunUntil, which is not
            // asserted.
            Assert.Equal(GameText.TIPS_4, TestEnv.Frame<UIConfirmFrame>(WindowId.CONFIRM).lblMsg.text);
            TestEnv.CloseAll(WindowId.CONFIRM);
        }
        finally {
            // Restores the real root, even after a failed assertion.
            GamePath.API_ROOT_URL = root;
        }
    }
    #endregion

    #region asset cache
    [Fact]
    public void ApiAnswersAreKeptByUrlHash()
    {
        string url = GamePath.API_ROOT_URL + "probe.json";
        APICache.inst.SetString(url, "{\"v\":1}");
        // An answer is stored as a file in RRFC under persistentDataPath, named by the MD5 of the
        // full URL plus ".bmp"; the key is the exact URL, so adding "?x" gives a different key.
        string path = Path.Combine(Application.persistentDataPath, "RRFC", APICache.Md5Sum(url) + ".bmp");
        Assert.Equal("{\"v\":1}", File.ReadAllText(path));
        Assert.True(APICache.inst.HasKey(url));
        Assert.False(APICache.inst.HasKey(url + "?x"));
        Assert.Equal("{\"v\":1}", APICache.inst.GetString(url));
    }

    [Fact]
    public void IllustrationsAreFoundDownloadedAndPrepared()
    {
        // p1101 is already in the local cache; p3104 is not loaded until it has been downloaded.
        Assert.True(JigsawAssetUtil.HasCachedImage("Illustrate/p1101.png"));
        Assert.False(GameModel.inst.HasFileLoaded("p3104.png"));
        Assert.True(Await<bool>(cb => JigsawAssetUtil.DownloadFile("p3104.png", b => cb(b))));
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "Illustrate/p3104.png")));
        Assert.True(GameModel.inst.HasFileLoaded("p3104.png"));
        // Downloading a name that the server does not have reports false.
        Assert.False(Await<bool>(cb => JigsawAssetUtil.DownloadFile("none.png", b => cb(b))));

        bool ready = false;
        // The callback is read without pumping frames, so the texture must be prepared
        // synchronously; the result for this image is a texture 1 wide.
        JigsawAssetBroker.GenerateIllumate4Play("Illustrate/p3104.png", b => ready = b);
        Assert.True(ready);
        Assert.Equal(1, TexPool.inst.texIllumate.width);
        JigsawAssetBroker.GenerateIllumate4Play("Illustrate/none.png", b => ready = b);
        Assert.False(ready);
    }

    [Fact]
    public void PadIllustrationIsCutFromTheCentre()
    {
        var size = GlobalDef.sizePadTex;
        int w = Screen.width, h = Screen.height;
        try {
            // A 1536x2048 screen together with a 2x2 pad size must produce a 2x2 texture cut from
            // the picture's centre; both settings are restored in finally.
            Screen.SetResolution(1536, 2048, true);
            GlobalDef.sizePadTex = new Vector2Int(2, 2);
            bool ready = false;
            JigsawAssetBroker.GenerateIllumate4Play("Illustrate/p1104.png", b => ready = b);
            Assert.True(ready);
            Assert.Equal(2, TexPool.inst.texIllumate.width);
            Assert.Equal(2, TexPool.inst.texIllumate.height);
        }
        finally {
            GlobalDef.sizePadTex = size;
            Screen.SetResolution(w, h, true);
        }
    }

    [Fact]
    public void IconsAndBundles()
    {
        Texture2D tex = null;
        JigsawAssetBroker.FetchIconTexAsync("i3204.png", t => tex = t);
        Assert.True(TestEnv.RunUntil(() => tex != null, 10));
        Assert.True(JigsawAssetUtil.HasIconCached("i3204.png"));
        bool called = false;
        // With false as the third argument, a missing icon must call back with null before the
        // call returns, since called is checked without pumping.
        JigsawAssetBroker.FetchIconTexAsync("none.png", t => called = t == null, false);
        Assert.True(called);

        // ok starts as true, so false afterwards proves the callback ran and reported failure.
        bool ok = true;
        JigsawAssetBroker.GenerateBundle4Play("Bundle/none", b => ok = b);
        Assert.False(ok);
        var zip = new MemoryStream();
        // leaveOpen is true so that the stream can still be read once the archive is disposed; the
        // disposal writes the zip's central directory, so ToArray has to come after it.
        using (var archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
            using (var entry = new StreamWriter(archive.CreateEntry("anima.txt").Open())) entry.Write("{}");
        JigsawAssetUtil.Save2Local("Bundle/live", zip.ToArray());
        // A saved bundle with one anima.txt entry must load and set liveBundle.
        JigsawAssetBroker.GenerateBundle4Play("Bundle/live", b => ok = b);
        Assert.True(ok);
        Assert.NotNull(TexPool.inst.liveBundle);
    }
    #endregion
}
