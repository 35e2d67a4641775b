/*
 * Checks the lobby from boot onward: preload before lobby, the theme list and pack wall, pack
 * tiles, collection tiles, the picture wall, picture selection with coin unlock, stories,
 * auto-advance and several small components. A module initializer hooks every engine frame before
 * any test runs, so the preload order can be checked afterwards. The constructor boots and waits
 * for the wall to fill. Helpers find wall rows and tiles by theme id or label, open packs and wait
 * for their pictures, and close windows with a short run so close animations finish before the
 * next step.
 */
using System.Linq;
using System.Runtime.CompilerServices;
using FairyGUI;
using ThirdSdk;
using UI.Lobby;
using UnityEngine.Networking;
using Xunit;
using static TestEnv;

public class LobbyTests
{
    /// <summary>
    /// Set by the frame hook on any frame where PRELOAD is open and Main is not; nothing clears it.
    /// </summary>
    static bool _preloadFirst;

    /// <summary>Watches the frames from the start: the preload window is up before the lobby.</summary>
    [ModuleInitializer]
    internal static void WatchBoot()
    {
        UnityEngine.Engine.onFrame += () =>
        {
            if (WindowManager.IsOpened(WindowId.PRELOAD) && !WindowManager.IsOpened(WindowId.Main)) _preloadFirst = true;
        };
    }

    public LobbyTests()
    {
        TestEnv.Boot();
        // The result is not asserted; a test that needs the wall fails on its own later if it
        // stayed empty.
        TestEnv.RunUntil(() => Wall().lstPacks.numChildren > 0, 5);
    }

    static UIThemeFrame Home() { return Frame<UIThemeFrame>(WindowId.Main); }
    static UILobbyThemeWall Wall() { return Home().comPacksWall; }

    static UIThemeDetailItem Row(int themeId)
    {
        // First throws if no row carries that theme id; Tile below does the same for a label.
        return Wall().lstPacks.GetChildren().OfType<UIThemeDetailItem>().First(r => r.themeId == themeId);
    }

    static UIMineItem Tile(string name)
    {
        return Wall().lstPacks.GetChildren().OfType<UIMineItem>().First(t => t.lblPackName.text == name);
    }

    /// <summary>
    /// Closes only if open, then runs 0.2 s so the close can complete.
    /// </summary>
    static void Close(WindowId id)
    {
        if (WindowManager.IsOpened(id)) WindowManager.Close(id);
        TestEnv.Run(0.2f);
    }

    static UIPicturePage OpenPack(int packId)
    {
        WindowManager.Open(WindowId.PICTURE_OP, packId);
        UIPicturePage page = Frame<UIPictureOpFrame>(WindowId.PICTURE_OP).comPicturePage;
        // Fails if the picture list is still empty after 5 s.
        Assert.True(TestEnv.RunUntil(() => page.lstPicture.numChildren > 0, 5));
        return page;
    }

    static UIPictureItem Pic(UIPicturePage page, int idx) { return (UIPictureItem)page.lstPicture.GetChildAt(idx); }

    [Fact]
    public void Boot_ShowsPreloadThenLobbyOnce()
    {
        Assert.True(_preloadFirst);
        Assert.False(WindowManager.IsOpened(WindowId.PRELOAD));
        // Exactly one child named Main on GRoot shows that the lobby opened only once.
        Assert.Equal(1, GRoot.inst.GetChildren().Count(c => c.name == WindowId.Main.ToString()));
        Assert.NotNull(GameModel.inst.CfgJsw);
        Assert.False(string.IsNullOrEmpty(LangueModel.inst.langueCode));
        Assert.Contains("AD_LOAD_SUCCESS", TestEnv.BootEvents);
    }

    [Fact]
    public void Home_ThemesRowsTitleAndHomeButton()
    {
        UIThemeFrame home = Home();
        Assert.True(GameModel.inst.HasCacheThemesBriefInfo);
        // The brief theme info was requested over the network and cached.
        Assert.Contains(UnityWebRequest.requestedUrls, u => u.Contains("brief"));
        Assert.Equal(new[] { "Animals", "Flowers", "Cities" }, home.comThemeList.lstTheme.GetChildren().Select(c => c.text));
        Assert.True(Wall().lstPacks.GetChildren().OfType<UIMineItem>().Count() >= 4);
        // Rows come in theme order 1, 2, 3; theme 2 has two packs and a More button, while theme
        // 1's button is hidden.
        Assert.Equal(new[] { 1, 2, 3 }, Wall().lstPacks.GetChildren().OfType<UIThemeDetailItem>().Select(r => r.themeId));
        Assert.Equal(2, Row(2).lstPack.numChildren);
        Assert.True(Row(2).btnMorePack.visible);
        Assert.False(Row(1).btnMorePack.visible);
        TestEnv.Run(0.5f);
        // Single: after 0.5 s on screen, the impression for package 12 has been sent exactly once.
        Assert.Single(ThirdSDK.inst.sentEvents, e => e.Key == "PACKAGE_IMPRESSION" && (int)e.Value["package_id"] == 12);

        GList wall = Wall().lstPacks;
        // Scrolling down 200 px and running 0.3 s makes the title follow the row in view.
        wall.scrollPane.posY = 200;
        TestEnv.Run(0.3f);
        Assert.Equal("Animals", home.comTitleBar.adaptTitle.lblSltTitle.text);

        // Clicking the third theme selects theme 3, sets its title and puts its icon in state 1.
        home.comThemeList.lstTheme.GetChildAt(2).onClick.Call();
        Assert.Equal(3, UILobbyScrollProbe.sltThemeId);
        Assert.Equal("Cities", home.comTitleBar.adaptTitle.lblSltTitle.text);
        Assert.Equal(1, ((UIThemeIcon)home.comThemeList.lstTheme.GetChildAt(2).asCom.GetChild("comIcon")).ctrlState.selectedIndex);

        // The first Home press scrolls to the top and sets TIPS_3 without starting tlLit; a second
        // press, already at the top, plays it.
        home.comTitleBar.adaptTitle.btnHome.onClick.Call();
        Assert.Equal(0, wall.scrollPane.posY);
        Assert.Equal(GameText.TIPS_3, home.comTitleBar.adaptTitle.lblSltTitle.text);
        Assert.False(home.comTitleBar.tlLit.playing);
        home.comTitleBar.adaptTitle.btnHome.onClick.Call();
        Assert.True(home.comTitleBar.tlLit.playing);
    }

    [Fact]
    public void PackTile_OpensItsPictures_MoreOpensPack()
    {
        // The second tile of theme 1 is pack 12, whose four pictures start with 1201.
        Row(1).lstPack.GetChildAt(1).onClick.Call();
        Assert.Equal(12, GameSltInfo.CurSltPackId);
        UIPicturePage page = Frame<UIPictureOpFrame>(WindowId.PICTURE_OP).comPicturePage;
        Assert.True(TestEnv.RunUntil(() => page.lstPicture.numChildren == 4, 5));
        Assert.Equal(1201, Pic(page, 0).pictureId);
        Close(WindowId.PICTURE_OP);

        // More on theme 2 opens the pack window and records theme 2 as selected.
        Row(2).btnMorePack.onClick.Call();
        Assert.True(WindowManager.IsOpened(WindowId.PACK));
        Assert.Equal(2, GameSltInfo.CurSltThemeId);
        Close(WindowId.PACK);
    }

    [Fact]
    public void CollectionTiles_ShowIconAndName_OpenTheirScreens()
    {
        UIMineItem free = Tile(GameText.TIPS_26);
        Assert.False(string.IsNullOrEmpty(free.comPackIcon.icon));
        free.onClick.Call();
        // Opening the free tile sets the pack id to -105 and lists as many pictures as
        // lstFreeInitPictures holds.
        Assert.Equal(-105, GameSltInfo.CurSltPackId);
        UIPicturePage page = Frame<UIPictureOpFrame>(WindowId.PICTURE_OP).comPicturePage;
        Assert.True(TestEnv.RunUntil(() => page.lstPicture.numChildren == GameModel.inst.lstFreeInitPictures.Count, 3));
        Close(WindowId.PICTURE_OP);

        Tile(GameText.TIPS_29).onClick.Call();
        Assert.True(WindowManager.IsOpened(WindowId.PICTURE_WALL));
        Close(WindowId.PICTURE_WALL);

        // Built by hand and disposed at the end; Init with VIP puts it in state 1, and its click
        // opens the subscription window.
        UIMineItem vip = UIMineItem.CreateInstance();
        vip.Init(MINE_THEME_ITEM.VIP);
        Assert.Equal(1, vip.ctrlState.selectedIndex);
        vip.onClick.Call();
        Assert.True(WindowManager.IsOpened(WindowId.SUBSCRIPTION));
        Close(WindowId.SUBSCRIPTION);
        vip.Dispose();
    }

    [Fact]
    public void PictureWall_ListsNew_ClickSelects_BackClosesAfterFlyOut()
    {
        WindowManager.Open(WindowId.PICTURE_WALL, MINE_THEME_ITEM.NEW);
        UIPictureFrame wall = Frame<UIPictureFrame>(WindowId.PICTURE_WALL);
        GList lst = wall.comPackList.lstPack;
        // Waits until the last wrapper has its item, so every fly-in tile is filled before any is
        // read.
        Assert.True(TestEnv.RunUntil(() => lst.numChildren > 0 && ((UIItemWrapper)lst.GetChildAt(lst.numChildren - 1)).GetItem<UIPictureItemAnm>() != null, 5));
        Assert.Equal(GameText.TIPS_27, wall.comTitleBar.adaptTitle.lblSltTitle.text);
        UIPictureItemAnm first = ((UIItemWrapper)lst.GetChildAt(0)).GetItem<UIPictureItemAnm>();
        Assert.Equal(0, first.comPicture.comPictureMark.ctrlState.selectedIndex);

        lst.GetChildAt(1).onClick.Call();
        Assert.True(WindowManager.IsOpened(WindowId.PICTURE_OP));
        TestEnv.Run(0.3f);
        // Read after 0.3 s: the selection matches the clicked tile's picture id.
        Assert.Equal(((UIItemWrapper)lst.GetChildAt(1)).GetItem<UIPictureItemAnm>().comPicture.pictureId, GameSltInfo.CurSltPictureId);
        Close(WindowId.PICTURE_OP);

        // Back starts tlFadeOut while the window stays open; the window closes within 1.5 s and
        // the screen name is cleared.
        wall.comTitleBar.adaptTitle.btnBack.onClick.Call();
        Assert.True(wall.tlFadeOut.playing);
        Assert.True(WindowManager.IsOpened(WindowId.PICTURE_WALL));
        Assert.True(TestEnv.RunUntil(() => !WindowManager.IsOpened(WindowId.PICTURE_WALL), 1.5f));
        Assert.Equal(string.Empty, GameSltInfo.CurScreenName);
    }

    [Fact]
    public void Selection_Browse_LastSlt_CoinUnlock_Story_AutoNext()
    {
        UIPicturePage page = OpenPack(31);
        UIPictureOpFrame frm = Frame<UIPictureOpFrame>(WindowId.PICTURE_OP);
        Pic(page, 2).onClick.Call();
        // Clicking the third picture of pack 31 selects 3103; reopening the pack keeps that
        // selection.
        Assert.Equal(3103, GameSltInfo.CurSltPictureId);
        Assert.Equal("River", frm.lblPictureName.text);
        Close(WindowId.PICTURE_OP);
        OpenPack(31);
        Assert.Equal(3103, GameSltInfo.CurSltPictureId);
        Close(WindowId.PICTURE_OP);

        page = OpenPack(31);
        int[] ids = { 3101, 3102, 3103, 3104 };
        // Finds the first locked picture; ids follow the list order, so its index is also its tile
        // index.
        int idx = System.Array.FindIndex(ids, id => !GameDataUtil.HasAchievePicture(id));
        Assert.True(idx >= 0);
        Pic(page, idx).onClick.Call();
        // Coins flown in that still fall short of the price buy nothing.
        GameModel.inst.ConsumeCoin(GameModel.inst.coin - 90);
        Message.Send(MsgType.LOBBY_UNLOCK_COIN_FLY_IN);
        Assert.Equal(90, GameModel.inst.coin);
        // Now 90 + 110 = 200 coins; the use-coin message takes 100, switches the tile to state 1
        // and then opens the join view.
        GameModel.inst.AddCoin(110);
        int coins = GameModel.inst.coin;
        Assert.Equal(0, Pic(page, idx).ctrlState.selectedIndex);
        Message.Send(MsgType.LOBBY_UNLOCK_USE_COIN);
        Assert.Equal(coins - 100, GameModel.inst.coin);
        Assert.Equal(1, Pic(page, idx).ctrlState.selectedIndex);
        Assert.True(TestEnv.RunUntil(() => WindowManager.IsOpened(WindowId.JOIN_GAME_SLT), 3));
        Close(WindowId.JOIN_GAME_SLT);

        // The first click selects picture 0 if it is not already selected; a click on the selected
        // picture opens its story.
        if (idx != 0) Pic(page, 0).onClick.Call();
        Pic(page, 0).onClick.Call();
        Assert.True(WindowManager.IsOpened(WindowId.STORY));
        Close(WindowId.STORY);

        // next is the first locked id after 3101; 0 would mean none is left to advance to.
        int next = ids.Skip(1).FirstOrDefault(id => !GameDataUtil.HasAchievePicture(id));
        Assert.NotEqual(0, next);
        object lit = null;
        System.Action<object> onLit = o => lit = o;
        Message.AddListener(MsgType.LOBBY_UPDATE_PICTURE_STATE, onLit);
        // Caching 3101 for the new-record effect and then reporting the window as unoccluded sends
        // LOBBY_UPDATE_PICTURE_STATE with 3101 and selects it; within 6 s the selection moves on
        // to next.
        PictureSltOpWindow.Cache4PlayNewrecordEffect(3101);
        ((PictureSltOpWindow)WindowManager.GetWindow(WindowId.PICTURE_OP)).OnOcclusUpdate(true);
        Message.RemoveListener(MsgType.LOBBY_UPDATE_PICTURE_STATE, onLit);
        Assert.Equal(3101, lit);
        Assert.Equal(3101, GameSltInfo.CurSltPictureId);
        Assert.True(TestEnv.RunUntil(() => GameSltInfo.CurSltPictureId == next, 6));
        Close(WindowId.PICTURE_OP);
    }

    [Fact]
    public void Selection_FreeStarterUnlocksInPlace()
    {
        // Only free starters that are still locked, opened under the "free" tag.
        var free = GameModel.inst.lstFreeInitPictures.Where(id => !GameDataUtil.HasAchievePicture(id)).ToList();
        Assert.NotEmpty(free);
        WindowManager.Open(WindowId.PICTURE_OP, free, "free");
        UIPicturePage page = Frame<UIPictureOpFrame>(WindowId.PICTURE_OP).comPicturePage;
        Assert.True(TestEnv.RunUntil(() => page.lstPicture.numChildren == free.Count, 3));
        int coins = GameModel.inst.coin;
        // A free picture unlocks in place: no coins spent, no unlock window, straight on to the
        // join view.
        Pic(page, 0).onClick.Call();
        Assert.True(GameDataUtil.HasAchievePicture(free[0]));
        Assert.Equal(1, Pic(page, 0).ctrlState.selectedIndex);
        Assert.Equal(coins, GameModel.inst.coin);
        Assert.False(WindowManager.IsOpened(WindowId.PICTURE_UNLOCK));
        Assert.True(TestEnv.RunUntil(() => WindowManager.IsOpened(WindowId.JOIN_GAME_SLT), 3));
        Close(WindowId.JOIN_GAME_SLT);
        Close(WindowId.PICTURE_OP);
    }

    [Fact]
    public void SmallComponents()
    {
        UINewRecordIcon rec = UINewRecordIcon.CreateInstance();
        // A record with rotation shows rotate state 0 and the count text; null shows state 2.
        rec.SetRecordInfo(new GamePlayRecordInfo { cnt = PIECE_CNT.CNT_70, rotate = true });
        Assert.Equal(0, rec.ctrlRotate.selectedIndex);
        Assert.Contains(PieceCntUtil.Piece2String(PIECE_CNT.CNT_70), rec.lblPieceCnt.text);
        rec.SetRecordInfo(null);
        Assert.Equal(2, rec.ctrlRotate.selectedIndex);

        UITagsCom tags = UITagsCom.CreateInstance();
        // Each More click toggles the tag label between multi-line and single-line.
        tags.strTags = "animal,forest";
        tags.btnMore.onClick.Call();
        Assert.False(tags.lblTag.singleLine);
        tags.btnMore.onClick.Call();
        Assert.True(tags.lblTag.singleLine);

        UINewMark mark = UINewMark.CreateInstance();
        mark.isNew = true;
        Assert.Equal(1, mark.ctrlState.selectedIndex);
        UIPackItemMark packMark = UIPackItemMark.CreateInstance();
        // InitInfo with 23 gives state 1; with 21 it gives state 0.
        packMark.InitInfo(23);
        Assert.Equal(1, packMark.ctrlState.selectedIndex);
        packMark.InitInfo(21);
        Assert.Equal(0, packMark.ctrlState.selectedIndex);

        // packItemAnm must be on when the tile joins its wrapper for tlFlyIn to play; it is turned
        // off right after so other tiles are unaffected.
        UIAnmCfg.packItemAnm = true;
        UIPackItemAnm anm = UIPackItemAnm.CreateInstance();
        anm.OnAdd2Wrapper();
        UIAnmCfg.packItemAnm = false;
        Assert.True(anm.tlFlyIn.playing);

        UIMyPictureFrame mine = UIMyPictureFrame.CreateInstance();
        mine.InitMyPackages();
        int cnt = GameModel.inst.FetchGoingPictures().Count;
        // The my-pictures list holds each going picture plus two extra entries, the last in state
        // 4; the pass view holds one entry per passed picture.
        Assert.Equal(cnt + 2, mine.lstPackages.numChildren);
        Assert.Equal(4, ((UIPictureItem)mine.lstPackages.GetChildAt(cnt + 1)).ctrlState.selectedIndex);
        mine.InitMyPass();
        Assert.Equal(RecordModel.inst.FetchPassList().Count, mine.lstPackages.numChildren);
    }
}
