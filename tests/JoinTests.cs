/*
 * Exercises the paths from a picture into a jigsaw game: the piece-count view, coin unlock, VIP
 * start, video continue, deferred joins, the live backdrop, the rate prompt and game records. Open
 * sets the selected picture, opens a window and waits until its picture loader reaches state 1.
 * Joined takes a snapshot of the current BackStageManager, so a later check can tell a new puzzle
 * scene from the old one. Tests rely on shared singletons such as GameModel.inst, RecordModel.inst
 * and PlayerPrefs, and reset what they change in finally blocks or at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Ad;
using ThirdSdk;
using UI.Common;
using UI.Lobby;
using UnityEngine;
using Xunit;

public class JoinTests
{
    public JoinTests() { TestEnv.Boot(); }

    /// <summary>
    /// Looks up the picture's config by id in the game model.
    /// </summary>
    static PictureInfo Pic(int id) { return GameModel.inst.FetchPictureInfo(id); }

    /// <summary>
    /// Extra args go straight to WindowManager.Open; the selected picture has to be set before the
    /// call because the window reads it on open.
    /// </summary>
    static UIPictureOpInfoFrame Open(WindowId id, PictureInfo info, params object[] args)
    {
        GameSltInfo.CurSltPictureInfo = info;
        WindowManager.Open(id, args);
        var frm = (UIPictureOpInfoFrame)WindowManager.GetWindow(id).contentPane;
        // Fails with "picture not shown" if the loader has not reached state 1 within 5 s.
        Assert.True(TestEnv.RunUntil(() => ((UIPictureLoadingCom)frm.imgPicture).ctrlState.selectedIndex == 1, 5), "picture not shown");
        return frm;
    }

    // True once a puzzle scene newer than the current one holds a game of the picture.
    static Func<bool> Joined(PictureInfo info)
    {
        // Captured now rather than inside the lambda, so the check needs a BackStageManager that
        // differs from this one plus the picture id in lstOnPlaying; when no scene exists yet,
        // stage is null and any new scene counts.
        var stage = UnityEngine.Object.FindObjectOfType<BackStageManager>();
        return () => UnityEngine.Object.FindObjectOfType<BackStageManager>() is var s && s != null && s != stage
            && GameModel.inst.lstOnPlaying.Contains(info.id);
    }

    [Fact]
    public void PieceCountViewStartsTheGameWithTheChosenCountAndRotationThenOffersContinue()
    {
        var info = Pic(1102);
        var frm = Open(WindowId.JOIN_GAME_SLT, info);
        var split = frm.comSplit;
        Assert.Equal(1, frm.ctrlState.selectedIndex);
        Assert.Equal(0, split.ctrlState.selectedIndex);
        Assert.Equal(3, split.comPieceSltSlider.lstCnt.numChildren);
        // ctrlCnt indexes sit one above the PIECE_CNT values, so the default count shows as defCnt
        // + 1.
        Assert.Equal((int)PieceCntUtil.defCnt + 1, frm.ctrlCnt.selectedIndex);

        // The second slider entry picks CNT_70, which shows as index CNT_70 + 1.
        split.comPieceSltSlider.lstCnt.GetChildAt(1).onClick.Call();
        Assert.Equal((int)PIECE_CNT.CNT_70 + 1, frm.ctrlCnt.selectedIndex);
        // After joining, LockOrent is false and TotalCnt is 70, so both the rotation choice and
        // the count reach the game.
        split.btnRotate.onClick.Call();
        Assert.True(split.btnRotate.selected && !split.btnNormal.selected);
        var joined = Joined(info);
        split.btnJoinPuzzle.onClick.Call();
        TestEnv.Run(0.2f);

        Assert.False(WindowManager.IsOpened(WindowId.JOIN_GAME_SLT));
        Assert.True(joined());
        Assert.False(GlobalDef.LockOrent);
        Assert.Equal(70, GlobalDef.TotalCnt);
        Assert.True(RecordModel.inst.CanContinue(info.id));

        // Reopening the view for a picture that has a record shows state 1 with the last count and
        // rotation restored; Normal switches it back to state 0.
        frm = Open(WindowId.JOIN_GAME_SLT, info);
        Assert.Equal(1, frm.comSplit.ctrlState.selectedIndex);
        Assert.True(frm.comSplit.btnRotate.selected);
        Assert.True(((UISltPieceBtn)frm.comSplit.comPieceSltSlider.lstCnt.GetChildAt(1)).selected);
        Assert.Equal((int)PIECE_CNT.CNT_70 + 1, frm.ctrlCnt.selectedIndex);
        frm.comSplit.btnNormal.onClick.Call();
        Assert.Equal(0, frm.comSplit.ctrlState.selectedIndex);
        WindowManager.Close(WindowId.JOIN_GAME_SLT);
    }

    [Fact]
    public void UnlockViewBuysWithEnoughCoinsElseOpensTheShop()
    {
        var info = Pic(1203);
        // If coins are short, they are topped up to exactly the price so that ctrlEnough shows the
        // enough state, 0.
        if (GameModel.inst.coin < info.coin) GameModel.inst.AddCoin(info.coin - GameModel.inst.coin);
        var frm = Open(WindowId.PICTURE_UNLOCK, info);
        Assert.Equal(0, frm.ctrlState.selectedIndex);
        Assert.Equal(0, frm.ctrlCnt.selectedIndex);
        Assert.Equal(0, frm.comUnlock.ctrlEnough.selectedIndex);
        int coin = GameModel.inst.coin;
        // A free guess unlocks it: no coins are spent, and none are reported spent.
        GameModel.inst.freeGuessCnt = 1;
        frm.comUnlock.btnConfirm.onClick.Call();
        Assert.Equal(coin, GameModel.inst.coin);
        Assert.Equal(0, GameModel.inst.freeGuessCnt);
        Assert.Equal(0, ThirdSDK.inst.sentEvents.Last(e => e.Key == "COINS_CONSUME").Value["consume_coins"]);
        Assert.True(GameDataUtil.HasAchievePicture(info.id));
        Assert.Equal(1, frm.ctrlState.selectedIndex);
        Assert.Equal((int)PieceCntUtil.defCnt + 1, frm.ctrlCnt.selectedIndex);
        WindowManager.Close(WindowId.PICTURE_UNLOCK);
        TestEnv.Run(0.5f);

        // Priced one coin above the balance, so ctrlEnough is 1 and confirm opens the shop instead
        // of buying.
        var dear = new PictureInfo { id = 1202, file = "p1202.png", name = "Owl", tags = "", coin = GameModel.inst.coin + 1 };
        frm = Open(WindowId.PICTURE_UNLOCK, dear);
        Assert.Equal(1, frm.comUnlock.ctrlEnough.selectedIndex);
        frm.comUnlock.btnConfirm.onClick.Call();
        TestEnv.Run(0.5f);
        Assert.False(WindowManager.IsOpened(WindowId.PICTURE_UNLOCK));
        Assert.True(WindowManager.IsOpened(WindowId.BUY_COIN));
        Assert.Equal(coin, GameModel.inst.coin);
        WindowManager.Close(WindowId.BUY_COIN);
        TestEnv.Run(0.5f);
        // An auto video-coin popup can follow the shop's close; it is closed here so it does not
        // carry into other tests.
        if (WindowManager.IsOpened(WindowId.AUTO_POP_VIDEO_COIN)) WindowManager.Close(WindowId.AUTO_POP_VIDEO_COIN);
    }

    [Fact]
    public void VipStartOwnsThePictureAndJoins()
    {
        var info = Pic(1201);
        // A subscription that expires in seven days makes the player VIP; DevExpire in finally
        // ends it even if an assert fails.
        StoreModel.inst.UpdateSubscriptionInfo(new List<PurchaseSubscriptData> {
            new PurchaseSubscriptData { ProductId = "vip", ExpireDate = DateTime.UtcNow.AddDays(7) } });
        try
        {
            // The extra true argument opens the view in state 3, which shows the VIP start button.
            var frm = Open(WindowId.JOIN_GAME_SLT, info, true);
            Assert.Equal(3, frm.comSplit.ctrlState.selectedIndex);
            var joined = Joined(info);
            frm.comSplit.btnVipStart.onClick.Call();
            TestEnv.Run(0.2f);
            Assert.True(GameDataUtil.HasAchievePicture(info.id));
            Assert.True(joined());
        }
        finally { StoreModel.inst.DevExpire(); }
    }

    [Fact]
    public void ContinueByVideoJoinsAfterTheReward()
    {
        var info = Pic(1101);
        // The continue-by-video ad is loaded and must report itself available, within 10 s, before
        // the view is opened.
        ADTrader.inst.Load(AdSceneName.SCN_VIDEO_CONTINUE);
        Assert.True(TestEnv.RunUntil(() => ADTrader.inst.IsAvaiable(AdSceneName.SCN_VIDEO_CONTINUE), 10));
        var frm = Open(WindowId.JOIN_GAME_SLT, info);
        var joined = Joined(info);
        frm.comSplit.btnContinue.onClick.Call();
        // The join follows the reward, so the test waits for it instead of checking at once.
        Assert.True(TestEnv.RunUntil(joined, 10));
    }

    [Fact]
    public void LiveBackdropAnimatesAsPiecesArePlacedAndCompletes()
    {
        // A minimal prefab in JSON: an "over" child, plus bird, tree and cloud animators whose
        // AnimaCfg lists the piece indexes that drive them; cloud lists none.
        const string prefab = "{\"children\":[{\"name\":\"over\"}," +
            "{\"name\":\"bird\",\"components\":{\"Animator\":{},\"AnimaCfg\":{\"hasInternalState\":true,\"strPieceIdxs\":\"0,1\"}}}," +
            "{\"name\":\"tree\",\"components\":{\"Animator\":{},\"AnimaCfg\":{\"hasInternalState\":false,\"strPieceIdxs\":\"2\"}}}," +
            "{\"name\":\"cloud\",\"components\":{\"Animator\":{},\"AnimaCfg\":{\"hasInternalState\":false,\"strPieceIdxs\":\"\"}}}]}";
        // The prefab is zipped in memory for AssetBundle.LoadFromMemory; leaveOpen true keeps ms
        // readable after the archive is disposed.
        var ms = new MemoryStream();
        using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
        using (var w = new StreamWriter(zip.CreateEntry("live.prefab").Open())) w.Write(prefab);
        TexPool.inst.liveBundle = AssetBundle.LoadFromMemory(ms.ToArray());

        // Joins picture 1103 with 35 pieces; the backdrop is the first child of the new
        // BackStageManager.
        JigsawUtil.JoinGame(Pic(1103), false, PIECE_CNT.CNT_35, true);
        TestEnv.Run(0.1f);
        Transform live = UnityEngine.Object.FindObjectOfType<BackStageManager>().transform.GetChild(0);
        Animator bird = live.Find("bird").GetComponent<Animator>(), tree = live.Find("tree").GetComponent<Animator>(),
            cloud = live.Find("cloud").GetComponent<Animator>();
        Assert.False(live.Find("over").gameObject.activeSelf);
        Assert.Equal(ANM_STATE.INIT, bird.playedState);
        Assert.False(tree.enabled);

        // Pieces are built by hand, each with an Animator, so the completion shine can be observed
        // on them.
        var pieces = new List<JigsawPiece>();
        for (int i = 0; i < 35; i++)
        {
            var p = new GameObject("piece" + i).AddComponent<JigsawPiece>();
            p.gameObject.AddComponent<Animator>();
            p.idx = i;
            pieces.Add(p);
        }
        var placed = new List<int>();
        // Places pieces one at a time and lets Director check actions after each: cloud is on from
        // the first, bird goes from INIT to RUNTIME at piece 1 once its list "0,1" is complete,
        // tree turns on at piece 2, and "over" stays hidden before the last piece.
        for (int i = 0; i < 35; i++)
        {
            pieces[i].InList = false;
            pieces[i].isFixed = true;
            placed.Add(i);
            Director.Inst.CheckAction(placed);
            if (i == 0) Assert.True(cloud.enabled && bird.playedState == ANM_STATE.INIT);
            if (i == 1) Assert.Equal(ANM_STATE.RUNTIME, bird.playedState);
            if (i == 2) Assert.True(tree.enabled);
            if (i < 34) Assert.False(live.Find("over").gameObject.activeSelf);
        }
        // Once all 35 are fixed, "over" shows and bird reaches EXIST; the shine plays on piece 0
        // within 0.2 s but reaches piece 34 only 2 s later, so it spreads across the pieces over
        // time.
        Assert.Equal(35, JigsawPool.inst.PieceCntInBrokerFixed());
        Assert.True(live.Find("over").gameObject.activeSelf);
        Assert.Equal(ANM_STATE.EXIST, bird.playedState);
        TestEnv.Run(0.2f);
        Assert.Equal("shing", pieces[0].GetComponent<Animator>().playedState);
        Assert.Null(pieces[34].GetComponent<Animator>().playedState);
        TestEnv.Run(2f);
        Assert.Equal("shing", pieces[34].GetComponent<Animator>().playedState);
        // Pieces and bundle are cleared so later tests start without a live backdrop.
        foreach (var p in pieces) UnityEngine.Object.Destroy(p.gameObject);
        TestEnv.Run(0.1f);
        TexPool.inst.liveBundle = null;
    }

    [Fact]
    public void RatePromptAfterTwoCompletionsUnlessScored()
    {
        // DAILY_FREE is closed first so that only career and score decide the prompt.
        if (WindowManager.IsOpened(WindowId.DAILY_FREE)) WindowManager.Close(WindowId.DAILY_FREE, false);
        // One completion does not trigger the prompt; two do unless IS_SCORED is 1. Career is
        // reset to 0 at the end.
        PlayerPrefs.SetInt(PrefsDef.JIGSAW_CAREER, 1);
        Assert.False(GameUtil.Try2PopRate());
        PlayerPrefs.SetInt(PrefsDef.JIGSAW_CAREER, 2);
        PlayerPrefs.SetInt(PrefsDef.IS_SCORED, 1);
        Assert.False(GameUtil.Try2PopRate());
        PlayerPrefs.SetInt(PrefsDef.IS_SCORED, 0);
        Assert.True(GameUtil.Try2PopRate());
        Assert.True(WindowManager.IsOpened(WindowId.RATE_US));
        WindowManager.Close(WindowId.RATE_US);
        PlayerPrefs.SetInt(PrefsDef.JIGSAW_CAREER, 0);
    }

    [Fact]
    public void BackgroundMusicPlays()
    {
        // Passes if any clip whose name starts with bg_ has been played since boot.
        Assert.Contains(AudioSource.played, c => c.StartsWith("bg_"));
    }

    [Fact]
    public void DeferredJoinResumesWhenItsPictureIsCached()
    {
        var info = Pic(1204);
        // Removing the cached file makes JoinPicture defer the join instead of starting it.
        File.Delete(Path.Combine(Application.persistentDataPath, "Illustrate", info.file));
        var joined = Joined(info);
        LobbyUtil.JoinPicture(info, null, false);
        Assert.False(joined());
        // A cache event for a different file leaves the deferred join pending; the test then waits
        // for the picture's own file to arrive, after which the join goes through and the file
        // counts as loaded.
        GameUtil.TryJoinAfterCached("p1101.png");
        Assert.False(joined());
        Assert.True(TestEnv.RunUntil(joined, 10));
        Assert.True(GameModel.inst.HasFileLoaded(info.file));
    }

    [Fact]
    public void RecordsKeepContinueGamesAndPassedPictures()
    {
        // The saved record JSON is written back and reloaded in finally, so later tests see the
        // records they started with.
        string saved = PlayerPrefs.GetString(PrefsDef.GAME_RECORD, "");
        try
        {
            // Two entries for id 1, where the later one has cnt 2 and rotate true; id 6 has one
            // entry; passed lists 5, 6, 1.
            PlayerPrefs.SetString(PrefsDef.GAME_RECORD, "{\"data\":[{\"id\":1,\"cnt\":1,\"rotate\":false},{\"id\":1,\"cnt\":2,\"rotate\":true}," +
                "{\"id\":6,\"cnt\":0,\"rotate\":false}],\"passed\":[5,6,1]}");
            var rm = RecordModel.inst;
            rm.InitRecord();
            // The later entry for an id wins: cnt 2 reads back as CNT_140. Id 2 has no entry, so
            // the result is null.
            Assert.Equal(PIECE_CNT.CNT_140, rm.FetchLastRecordInfo(1).cnt);
            Assert.Null(rm.FetchLastRecordInfo(2));
            Assert.True(RecordUtil.HasContinueRecord(1, PIECE_CNT.CNT_70, true));
            Assert.False(RecordUtil.HasContinueRecord(1, PIECE_CNT.CNT_70, false));
            Assert.True(RecordUtil.HasContinueRecord(1, PIECE_CNT.CNT_140, false));
            // FetchPassList returns the passed ids in reverse: 5, 6, 1 becomes 1, 6, 5.
            Assert.Equal(new[] { 1, 6, 5 }, rm.FetchPassList());
            // By default the filter drops only 5, which is passed but has no record; with false it
            // also drops 1 and 6, which have records, keeping only 2 and 7.
            Assert.Equal(new[] { 1, 2, 6, 7 }, rm.FilterMyPictruePlayed(new List<int> { 1, 2, 5, 6, 7 }));
            Assert.Equal(new[] { 2, 7 }, rm.FilterMyPictruePlayed(new List<int> { 1, 2, 5, 6, 7 }, false));

            // OnJoinGame stores a new record for id 1 at CNT_70 without rotation, and reloading
            // shows it replaced the old one; id 5, passed only, cannot be continued.
            rm.OnJoinGame(1, PIECE_CNT.CNT_70, false);
            rm.InitRecord();
            Assert.Equal(PIECE_CNT.CNT_70, rm.FetchLastRecordInfo(1).cnt);
            Assert.False(rm.FetchLastRecordInfo(1).rotate);
            Assert.False(rm.CanContinue(5));
        }
        finally
        {
            PlayerPrefs.SetString(PrefsDef.GAME_RECORD, saved);
            RecordModel.inst.InitRecord();
        }
    }
}
