/*
 * Drives lobby windows through TestEnv's simulated frames and checks what each window shows and
 * does: the pack list, the story view, the full-screen loading timeout and the rate prompt. Each
 * test opens a window with WindowManager and reads its parts through Frame<T>. It triggers clicks
 * with Click and advances time with TestEnv.Run or RunUntil, so that delayed tiles, timers and
 * close animations can finish. Tests share global state such as PlayerPrefs and message listeners,
 * so each one undoes what it sets.
 */
using System;
using System.Collections.Generic;
using FairyGUI;
using UI.Lobby;
using UnityEngine;
using Xunit;
using static TestEnv;

public class FrameworkTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so Boot runs before every test.
    /// </summary>
    public FrameworkTests()
    {
        TestEnv.Boot();
    }

    /// <summary>
    /// Calls the click handlers directly, then advances 0.1 s so that work the handlers schedule
    /// for a later frame has run before the caller asserts.
    /// </summary>
    static void Click(GObject obj)
    {
        obj.onClick.Call();
        TestEnv.Run(0.1f);
    }

    /// <summary>"More": all packs of theme 2 as delayed tiles; the lobby is covered meanwhile.</summary>
    [Fact]
    public void Pack_ListsThemePacksInWrappers_CoversLobbyUntilBack()
    {
        WindowExtend main = WindowManager.GetWindow(WindowId.Main);
        WindowManager.Open(WindowId.PACK, 2);
        UIPackFrame frm = Frame<UIPackFrame>(WindowId.PACK);
        // RunUntil returns false if the list never reaches three items within the bound given as
        // its second argument.
        Assert.True(TestEnv.RunUntil(() => frm.comPackList.lstPack.numItems == 3, 5));
        Assert.Equal("Flowers", frm.comTitleBar.adaptTitle.lblSltTitle.text);
        Assert.False(main.visible);

        // The wrappers exist at once but receive their UIPackItemAnm later, so the last one is
        // still empty here; the 1 s run lets every tile fill in.
        UIItemWrapper last = frm.comPackList.lstPack.GetChildAt(2) as UIItemWrapper;
        Assert.Null(last.GetItem<UIPackItemAnm>());
        TestEnv.Run(1f);
        var names = new List<string>();
        for (int i = 0; i < 3; i++)
            names.Add((frm.comPackList.lstPack.GetChildAt(i) as UIItemWrapper).GetItem<UIPackItemAnm>().itemPack.lblPackName.text);
        Assert.Equal(new[] { "Roses", "Tulips", "Lilies" }, names);
        // Kept so the test can check after closing that the tile was disposed along with its
        // window.
        UIPackItemAnm tile = last.GetItem<UIPackItemAnm>();

        // A popup over the pack window leaves it in view.
        WinTool.ShowConfirm("x");
        Assert.True(WindowManager.GetWindow(WindowId.PACK).visible);
        WindowManager.Close(WindowId.CONFIRM);

        // Back followed by 0.5 s lets the close finish before the test checks that the lobby is
        // visible again.
        Click(frm.comTitleBar.adaptTitle.btnBack);
        TestEnv.Run(0.5f);
        Assert.False(WindowManager.IsOpened(WindowId.PACK));
        Assert.True(main.visible);
        Assert.True(tile.isDisposed);
    }

    [Fact]
    public void Story_ShowsStoryText_StartSendsMessageAndCloses()
    {
        // The story view reads the selected picture from this static on open, so it must be set
        // first.
        GameSltInfo.CurSltPictureInfo = new PictureInfo { id = 1201, icon = "i1201.png", hasDesc = true };
        int sent = 0;
        Action<object> onStart = o => sent++;
        Message.AddListener(MsgType.LOBBY_START_JIGSAW_FROM_STORY, onStart);
        WindowManager.Open(WindowId.STORY);
        UIStoryFrame frm = Frame<UIStoryFrame>(WindowId.STORY);
        Assert.Equal("i1201.png", frm.comPicture.ldrIcon.url);
        Assert.True(TestEnv.RunUntil(() => frm.ctrlState.selectedIndex == 1, 3));
        Assert.Contains("fox", frm.lblStory.text);
        Click(frm.btnStartJigsaw);
        // Removed before the asserts so the handler never outlives this test, even when an assert
        // fails.
        Message.RemoveListener(MsgType.LOBBY_START_JIGSAW_FROM_STORY, onStart);
        Assert.Equal(1, sent);
        Assert.False(WindowManager.IsOpened(WindowId.STORY));
    }

    [Fact]
    public void FullLoading_TimeoutShowsTips30_UnlessClosedFirst_UnknownPictureTips31()
    {
        // First case: closing before the 0.5 s timeout runs out means no tips popup follows.
        WindowManager.Open(WindowId.FULL_LOADING, 0.5f);
        WindowManager.Close(WindowId.FULL_LOADING, false);
        TestEnv.Run(1f);
        Assert.False(WindowManager.IsOpened(WindowId.CONFIRM));

        // Second case: the window is still open at 0.3 s; by 0.7 s it has timed out, closed itself
        // and shown TIPS_30.
        WindowManager.Open(WindowId.FULL_LOADING, 0.5f);
        TestEnv.Run(0.3f);
        Assert.True(WindowManager.IsOpened(WindowId.FULL_LOADING));
        TestEnv.Run(0.4f);
        Assert.False(WindowManager.IsOpened(WindowId.FULL_LOADING));
        Assert.Equal(GameText.TIPS_30, Frame<UIConfirmFrame>(WindowId.CONFIRM).lblMsg.text);
        WindowManager.Close(WindowId.CONFIRM);

        // With -999 the window closes within 0.2 s and shows TIPS_31 instead.
        WindowManager.Open(WindowId.FULL_LOADING, -999);
        TestEnv.Run(0.2f);
        Assert.False(WindowManager.IsOpened(WindowId.FULL_LOADING));
        Assert.Equal(GameText.TIPS_31, Frame<UIConfirmFrame>(WindowId.CONFIRM).lblMsg.text);
        WindowManager.Close(WindowId.CONFIRM);
    }

    [Fact]
    public void RateUs_NotOverPriorityWindow_RateNeedsStar_RecordsScore()
    {
        // Closed first so that only COIN_ACHIEVE decides whether RATE_US may open.
        WindowManager.Close(WindowId.DAILY_FREE, false);
        Assert.True(UIStacker.CanWinOpen(WindowId.RATE_US));
        WindowManager.Open(WindowId.COIN_ACHIEVE, 0, COIN_IN.NONE);
        Assert.False(UIStacker.CanWinOpen(WindowId.RATE_US));
        WindowManager.Close(WindowId.COIN_ACHIEVE);
        // The 3 s run lets the COIN_ACHIEVE close complete before RATE_US is checked again.
        TestEnv.Run(3f);
        Assert.True(UIStacker.CanWinOpen(WindowId.RATE_US));

        WindowManager.Open(WindowId.RATE_US);
        Assert.False(UIStacker.CanWinOpen(WindowId.RATE_US));
        UIRateUsFrame frm = Frame<UIRateUsFrame>(WindowId.RATE_US);
        // Rate with no star chosen keeps the window open; after star 4 is picked it closes and
        // stores IS_SCORED = 1, and after that Try2PopRate returns false.
        Click(frm.btnRate);
        Assert.True(WindowManager.IsOpened(WindowId.RATE_US));
        Click(frm.btnStar4);
        Click(frm.btnRate);
        Assert.False(WindowManager.IsOpened(WindowId.RATE_US));
        Assert.Equal(1, PlayerPrefs.GetInt(PrefsDef.IS_SCORED, 0));
        Assert.False(GameUtil.Try2PopRate());
        // Deleting the key restores the unscored state that other tests expect.
        PlayerPrefs.DeleteKey(PrefsDef.IS_SCORED);
    }
}
