/*
 * Covers lobby features around the core game: old daily data conversion, the daily free picture,
 * first-time guides, daily reset counters, achievements, language switching, analytics, e-mail,
 * the automatic frame-rate governor, Umeng lifecycle calls and small utilities. Each test boots
 * TestEnv and drives windows or models directly. It advances simulated time and reads results from
 * PlayerPrefs, singleton models, or the fake SDK, network and engine logs. Guide checks find the
 * FULL_GUIDE window and its bubble, then compare the bubble's centre with the target's position
 * mapped into the guide's space. Shared state that later tests rely on is restored in finally
 * blocks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using FairyGUI;
using ThirdSdk;
using UI.Lobby;
using UnityEngine;
using Xunit;
using static TestEnv;

public class MiscTests
{
    public MiscTests()
    {
        TestEnv.Boot();
    }

    static FullGuideWindow Guide()
    {
        return WindowManager.GetWindow(WindowId.FULL_GUIDE) as FullGuideWindow;
    }

    /// <summary>The bubble shows the type's tip, centred on the target's position in the overlay.</summary>
    static void AssertBubbleAt(GObject target, string tips)
    {
        FullGuideWindow win = Guide();
        UIGuidePopCom bubble = null;
        // Keeps the first UIGuidePopCom found; the ?? stops later children from replacing it.
        for (int i = 0; i < win.numChildren; i++) bubble = bubble ?? win.GetChildAt(i) as UIGuidePopCom;
        Assert.Equal(tips, bubble.lblTips.text);
        // Maps the target's point from its parent's space to global and then into the guide
        // window; the bubble centre, x plus half the width, must match to one decimal place.
        Vector2 pos = win.GlobalToLocal(target.parent.LocalToGlobal(target.xy));
        Assert.Equal(pos.x, bubble.x + bubble.width / 2, 1);
    }

    [Fact]
    public void OldDailyData_ConvertsToCoins_AndKeyIsDeleted()
    {
        PlayerPrefs.SetString(PrefsDef.JIGSAW_DAILY, "3,7,9");
        int coins = GameModel.inst.coin;
        WindowManager.Open(WindowId.DAILY_PACK_DATA_CVT);
        UIDailyPackCvtFrame frm = Frame<UIDailyPackCvtFrame>(WindowId.DAILY_PACK_DATA_CVT);
        // The old data shows +30; delete removes the key and starts the coin fly-in, which adds
        // the 30 coins within 3 s.
        Assert.Equal("+30", frm.lblCoinCnt.text);
        frm.btnDelete.onClick.Call();
        Assert.False(PlayerPrefs.HasKey(PrefsDef.JIGSAW_DAILY));
        Assert.True(WindowManager.IsOpened(WindowId.COIN_FLY_IN));
        TestEnv.Run(3f);
        Assert.Equal(coins + 30, GameModel.inst.coin);
        CloseAll(WindowId.COIN_FLY_IN, WindowId.DAILY_PACK_DATA_CVT);
    }

    [Fact]
    public void DailyFree_OfferedOnceADay_ClaimAddsAndOpensGoing_DismissCloses()
    {
        // A new day: today's picture is picked and offered once.
        DailyResetModel daily = DailyResetModel.inst;
        DailyData day = DailyData.FetchCache();
        // Moving the last login back 86400 s makes Login treat this as a new day.
        day.LastLoginUtc = TimeUtils.UtcSecond - 86400;
        DailyData.Save(day);
        daily.Login();
        CloseAll(WindowId.DAILY_FREE);
        DailyFreeUtil.UpdatePicture4Today();
        PictureInfo info = GameModel.inst.FetchPictureInfo(daily.DailyFreePictureId);
        Assert.NotNull(info);
        // The first TryPopDailyFree opens the window; after it is closed, a second call does not.
        DailyFreeUtil.TryPopDailyFree();
        Assert.True(WindowManager.IsOpened(WindowId.DAILY_FREE));
        CloseAll(WindowId.DAILY_FREE);
        DailyFreeUtil.TryPopDailyFree();
        Assert.False(WindowManager.IsOpened(WindowId.DAILY_FREE));

        WindowManager.Open(WindowId.DAILY_FREE, info);
        // Confirm adds the picture to my pictures, closes the window, opens PICTURE_OP within 2 s
        // and lists the picture among going pictures.
        Frame<UIDailyFreeFrame>(WindowId.DAILY_FREE).btnConfirm.onClick.Call();
        Assert.True(GameModel.inst.InMyPictures(info.id));
        Assert.True(TestEnv.RunUntil(() => WindowManager.IsOpened(WindowId.PICTURE_OP), 2));
        Assert.False(WindowManager.IsOpened(WindowId.DAILY_FREE));
        Assert.Contains(info.id, GameModel.inst.FetchGoingPictures());
        CloseAll(WindowId.PICTURE_OP, WindowId.FULL_GUIDE);

        WindowManager.Open(WindowId.DAILY_FREE, info);
        // Close only dismisses; after 1 s the window is gone.
        Frame<UIDailyFreeFrame>(WindowId.DAILY_FREE).btnClose.onClick.Call();
        TestEnv.Run(1f);
        Assert.False(WindowManager.IsOpened(WindowId.DAILY_FREE));
    }

    [Fact]
    public void Guides_ShowAtTarget_AndNotAgainOnceDone()
    {
        // First start: the free tile's guide opens once no priority window covers it, and any
        // touch ends it for good.
        CloseAll(WindowId.DAILY_FREE);
        // Either the free-pack guide is already done (GUIDE_PACK 1) or its window appears within 5
        // s; the bubble is checked only in the second case.
        Assert.True(TestEnv.RunUntil(() => PlayerPrefs.GetInt(PrefsDef.GUIDE_PACK, 0) == 1
            || (Guide() != null && Guide().guideType == GUIDE_TYPE.FREE_PACK_CLICK), 5));
        if (PlayerPrefs.GetInt(PrefsDef.GUIDE_PACK, 0) == 0)
        {
            // Searches every component under GRoot, depth-first, for the free tile that owns the
            // guide.
            IGuideTgt tile = GRoot.inst.GetChildren().Select(c => c as GComponent).Where(c => c != null)
                .SelectMany(Flatten).OfType<UIMineItem>().First(m => m.guideType == GUIDE_TYPE.FREE_PACK_CLICK);
            AssertBubbleAt(tile.objGuidePos, GameText.TIPS_45);
            // Any touch on the root ends the guide and sets GUIDE_PACK to 1.
            GRoot.inst.root.onTouchBegin.Call();
            Assert.Equal(1, PlayerPrefs.GetInt(PrefsDef.GUIDE_PACK, 0));
        }
        CloseAll(WindowId.FULL_GUIDE);

        // With the key deleted, the picture-click guide shows for the free list, goes away when
        // PICTURE_OP closes and does not return on the next open.
        PlayerPrefs.DeleteKey(PrefsDef.GUIDE_PICTURE);
        List<int> pictures = new List<int> { GameModel.inst.lstFreeInitPictures[0] };
        WindowManager.Open(WindowId.PICTURE_OP, pictures, "free");
        Assert.True(TestEnv.RunUntil(() => Guide() != null, 3));
        Assert.Equal(GUIDE_TYPE.PICTURE_CLICK, Guide().guideType);
        AssertBubbleAt(Frame<UIPictureOpFrame>(WindowId.PICTURE_OP).gpGuidePos, GameText.TIPS_46);
        CloseAll(WindowId.PICTURE_OP);
        Assert.False(WindowManager.IsOpened(WindowId.FULL_GUIDE));
        WindowManager.Open(WindowId.PICTURE_OP, pictures, "free");
        TestEnv.Run(2f);
        Assert.False(WindowManager.IsOpened(WindowId.FULL_GUIDE));
        CloseAll(WindowId.PICTURE_OP);

        // An unlocked picture's join view points at its start button; closing the view ends it.
        PlayerPrefs.DeleteKey(PrefsDef.GUIDE_START);
        GameSltInfo.CurSltPictureInfo = GameModel.inst.FetchPictureInfo(1102);
        WindowManager.Open(WindowId.JOIN_GAME_SLT);
        Assert.Equal(GUIDE_TYPE.START_JIGSAW_CLICK, Guide().guideType);
        AssertBubbleAt(Frame<UIPictureOpInfoFrame>(WindowId.JOIN_GAME_SLT).comSplit.btnJoinPuzzle, GameText.TIPS_47);
        CloseAll(WindowId.JOIN_GAME_SLT);
        Assert.Equal(1, PlayerPrefs.GetInt(PrefsDef.GUIDE_START, 0));
        Assert.False(WindowManager.IsOpened(WindowId.FULL_GUIDE));

        // In game: a dropped turned piece ends the drag guide and offers rotation until one turn.
        PlayerPrefs.DeleteKey(PrefsDef.GUIDE_ROTATE);
        // With LockOrent off and the piece turned LEFT outside the list, the drop counts as a
        // turned piece.
        GlobalDef.LockOrent = false;
        JigsawPiece piece = new GameObject("piece").AddComponent<JigsawPiece>();
        piece.InList = false;
        piece._curOrient = JigsawOrientaion.LEFT;
        // The drop ends the drag guide (GUIDE_DRAG 1) and shows the rotate guide; one rotate click
        // closes it, and later drops do not bring it back.
        Message.Send(MsgType.GAME_PIECE_DROPED, piece);
        Assert.Equal(1, PlayerPrefs.GetInt(PrefsDef.GUIDE_DRAG, 0));
        Assert.Equal(GUIDE_TYPE.ROTATE, Guide().guideType);
        Message.Send(MsgType.GAME_PIECE_CLICK_ROTATE, piece);
        TestEnv.Run(0.2f);
        Assert.False(WindowManager.IsOpened(WindowId.FULL_GUIDE));
        Message.Send(MsgType.GAME_PIECE_DROPED, piece);
        Assert.False(WindowManager.IsOpened(WindowId.FULL_GUIDE));
        UnityEngine.Object.Destroy(piece.gameObject);
    }

    /// <summary>
    /// Depth-first, each parent before its children; children that are not components are skipped.
    /// </summary>
    static IEnumerable<GObject> Flatten(GComponent com)
    {
        yield return com;
        for (int i = 0; i < com.numChildren; i++)
        {
            GComponent child = com.GetChildAt(i) as GComponent;
            if (child != null) foreach (GObject o in Flatten(child)) yield return o;
        }
    }

    [Fact]
    public void DailyReset_NewDayResets_VipFreeCount_SubPromptLimit()
    {
        string saved = PlayerPrefs.GetString(PrefsDef.DAILY_RESET, "");
        DailyResetModel daily = DailyResetModel.inst;
        try
        {
            // Yesterday's login with stored counters: Login moves LoginDay from 3 to 4, zeroes the
            // daily counts and refills VIP free uses to 10.
            uint yesterday = (uint)DateTimeOffset.UtcNow.AddDays(-1).ToUnixTimeSeconds();
            PlayerPrefs.SetString(PrefsDef.DAILY_RESET, "{\"LastLoginUtc\":" + yesterday
                + ",\"LoginDay\":3,\"VipFreeCnt\":1,\"JoinGameCnt\":5,\"AutoPopDailyFreeCnt\":1,\"AutoOpenVipAfterBackCnt\":9}");
            daily.Login();
            Assert.Equal(4, daily.LoginDay);
            Assert.Equal(0, daily.JoinGameCnt);
            Assert.Equal(0, daily.DailyFreePopCnt);
            Assert.Equal(10, daily.VIPFreeCnt);
            Assert.False(daily.NotNeedAutoOpenVipOnBack);

            // A second Login on the same day keeps JoinGameCnt at 1.
            daily.OnJoinGameOnce();
            daily.Login();
            Assert.Equal(1, daily.JoinGameCnt);
            // Eleven uses against ten leave the count at 0, not below.
            for (int i = 0; i < 11; i++) daily.OnVipFreeUseOnce();
            Assert.Equal(0, daily.VIPFreeCnt);
            // The flag stays false before each of SubBackDailyTrapCnt auto VIP opens and turns
            // true after the last.
            for (int i = 0; i < RmtCfg.inst.SubBackDailyTrapCnt; i++)
            {
                Assert.False(daily.NotNeedAutoOpenVipOnBack);
                daily.OnAutoOpenVip(true);
            }
            Assert.True(daily.NotNeedAutoOpenVipOnBack);
        }
        finally
        {
            // Restores the saved data and logs in again so the model reloads it.
            PlayerPrefs.SetString(PrefsDef.DAILY_RESET, saved);
            daily.Login();
        }
    }

    [Fact]
    public void Achieve_AcceptProgressAward_Lottery_JsonRoundTrip()
    {
        AchieveModel model = AchieveModel.inst;
        // Empty data resets the model; completed collects the ids passed with ACHIEVE_COMPLETE,
        // which arrive as uint.
        model.InitAchieve(string.Empty, 0, 0);
        List<object> completed = new List<object>();
        model.AddEventListener(AchieveEvent.ACHIEVE_COMPLETE, completed.Add);

        // Achievement 2 needs three checks: two keep it ACCEPTED, and one more completes it and
        // fires the event once.
        model.AcceptAchieve(2);
        model.AddCheckCnt(2, 2);
        Assert.Equal(ACH_STATE.ACCEPTED, model.GetAchieve(2).state);
        model.AddCheckCnt(2, 1);
        Assert.Equal(ACH_STATE.COMPLETE, model.GetAchieve(2).state);
        Assert.Equal(new object[] { 2u }, completed);
        // Awarding it gives between 5 and 15 points, and the achievement stays in the model.
        model.AwardAchieve(2);
        Assert.InRange(model.achievePoint, 5, 15);
        Assert.NotNull(model.GetAchieve(2));

        int points = model.achievePoint;
        // Awarding 1 before it is complete adds nothing; after one check it gives 10 points and
        // the achievement is removed.
        model.AcceptAchieve(1);
        model.AwardAchieve(1);
        Assert.Equal(points, model.achievePoint);
        model.AddCheckCnt(1, 1);
        model.AwardAchieve(1);
        Assert.Equal(points + 10, model.achievePoint);
        Assert.Null(model.GetAchieve(1));
        // Spending more than the balance fails.
        Assert.False(model.UseAchievePoint(points + 11));

        model.SetLottryRound(3);
        // A round trip through JSON, with points and lottery round passed back in, restores round
        // 3 and achievement 2 as COMPLETE with 3 checks.
        string json = model.GenerateAchieveData();
        model.InitAchieve(json, model.achievePoint, model.lotteryRound);
        Assert.Equal(3, model.lotteryRound);
        Achieve back = model.GetAchieve(2);
        Assert.Equal(ACH_STATE.COMPLETE, back.state);
        Assert.Equal(3, back.checkCnt);
        // Removed because the model is a shared singleton.
        model.RemoveEventListener(AchieveEvent.ACHIEVE_COMPLETE, completed.Add);
    }

    [Fact]
    public void Langue_SavedOrSystemLanguage_ChangeLangueSaves()
    {
        LangueModel lm = LangueModel.inst;
        string start = lm.langueCode;
        try
        {
            // With no saved key, Init uses the system language: Simplified Chinese gives the
            // Chinese tip, anything else English.
            PlayerPrefs.DeleteKey(LangueModel.PREFS_KEY_LANGUE);
            lm.Init();
            TestEnv.Run(0.2f);
            bool zh = Application.systemLanguage == SystemLanguage.ChineseSimplified;
            Assert.Equal(zh ? "金币不足" : "Not enough coins", GameText.TIPS_5);

            // ChangeLangue saves the code, switches texts at once and updates isoCode; a later
            // Init reads the saved code back.
            lm.ChangeLangue(zh ? "en_US" : "zh_CN");
            Assert.Equal(zh ? "en_US" : "zh_CN", PlayerPrefs.GetString(LangueModel.PREFS_KEY_LANGUE));
            Assert.Equal(zh ? "Not enough coins" : "金币不足", GameText.TIPS_5);
            Assert.Equal(LangueCode.Code2Iso(lm.langueCode), lm.isoCode);
            lm.Init();
            TestEnv.Run(0.2f);
            Assert.Equal(zh ? "Not enough coins" : "金币不足", GameText.TIPS_5);

            // A comment among the entries doesn't stop the load.
            string dir = Path.Combine(DataDir, "root", "Assets", "Resources", "Langue");
            // xx_XX code and template files are written under a root passed through GAME_ROOT,
            // each with an XML comment before its entries; both lookups of "b" still return "B".
            // GAME_ROOT is cleared right after, in finally.
            Directory.CreateDirectory(dir);
            foreach (string kind in new[] { "code", "template" })
                File.WriteAllText(Path.Combine(dir, "xx_XX_" + kind + ".xml"),
                    "<" + kind + "><!-- note --><text original=\"a\">A</text><text original=\"b\">B</text></" + kind + ">");
            Environment.SetEnvironmentVariable("GAME_ROOT", Path.Combine(DataDir, "root"));
            try { lm.ChangeLangue("xx_XX"); }
            finally { Environment.SetEnvironmentVariable("GAME_ROOT", null); }
            Assert.Equal("B", lm.TransCodeText("b"));
            Assert.Equal("B", lm.TransTemplateText("b"));
        }
        finally
        {
            // Restores the starting language and reloads it.
            PlayerPrefs.SetString(LangueModel.PREFS_KEY_LANGUE, start);
            lm.Init();
            TestEnv.Run(0.2f);
        }
    }

    [Fact]
    public void Analytics_EventsReachSdk_BuyLogRequested()
    {
        // Coin income from OLD_DAILY goes out as COINS_OUTPUT with source 7 and the amount.
        AnalysticsUtil.CollectCoinIn(30, COIN_IN.OLD_DAILY);
        var sent = ThirdSDK.inst.sentEvents.Last();
        Assert.Equal("COINS_OUTPUT", sent.Key);
        Assert.Equal(7, sent.Value["output_source"]);
        Assert.Equal(30, sent.Value["output_coins"]);

        // The space in uid is encoded as %20 in the request URL; uid is reset right after.
        AnalysticsUtil.uid = "u 1";
        AnalysticsUtil.PostBuyInfo(42);
        AnalysticsUtil.uid = null;
        TestEnv.Run(0.1f);
        Assert.Contains(UnityEngine.Networking.UnityWebRequest.requestedUrls, u => u.Contains("buy_picture?uid=u%201&pids=42&access_token="));
    }

    [Fact]
    public void Email_OpensMailtoWithSubjectAndDeviceLines()
    {
        // Opens a mailto URL with no '+' for spaces; unescaped, the subject holds product name,
        // version and device model, and the body has a Device model line.
        EmailTool.SendEmailCross("help@example.com", EmailTool.EmailSubject(), EmailTool.EmailBody());
        string url = Application.openedUrls.Last();
        Assert.StartsWith("mailto:help@example.com?subject=", url);
        Assert.DoesNotContain("+", url);
        string text = Uri.UnescapeDataString(url);
        Assert.Contains("subject=" + Application.productName + " V" + Application.version + " " + SystemInfo.deviceModel + "&body=", text);
        Assert.Contains("\nDevice model=" + SystemInfo.deviceModel + "\n", text);
    }

    [Fact]
    public void AutoFPS_DropsAfterFiftySlowFrames_ReturnsAfterAMinute()
    {
        // A governor of its own, as the start's has spent some of its ten returns by now.
        AutoFPS boot = AutoFPS.inst;
        // The boot governor is set aside and disabled so only the new one sets targetFrameRate;
        // finally re-enables it and raises it again.
        boot.Turn2Cmpt();
        boot.enabled = false;
        AutoFPS fps = new GameObject("AutoFPS").AddComponent<AutoFPS>();
        try
        {
            // Frames of 1/30 s are slow for a target of 60; a frame rate of 60 is not.
            fps.TryHighFPS();
            // At 45 slow frames the rate still holds MaxFPS; by 55 it has dropped to 45.
            TestEnv.Run(45 * TestEnv.FRAME);
            Assert.Equal(fps.MaxFPS, Application.targetFrameRate);
            TestEnv.Run(10 * TestEnv.FRAME);
            Assert.Equal(45, Application.targetFrameRate);
            // The lowered rate holds through 58 s and is back at MaxFPS by 61 s.
            TestEnv.Run(58f);
            Assert.Equal(45, Application.targetFrameRate);
            TestEnv.Run(3f);
            Assert.Equal(fps.MaxFPS, Application.targetFrameRate);
            // With the target set to -1, two seconds of 60 fps frames leave it unchanged.
            Application.targetFrameRate = -1;
            Engine.Run(2f, 1f / 60);
            Assert.Equal(-1, Application.targetFrameRate);
        }
        finally
        {
            UnityEngine.Object.Destroy(fps.gameObject);
            boot.enabled = true;
            boot.TryHighFPS();
        }
    }

    [Fact]
    public void Umeng_GetsPauseResumeQuit()
    {
        GameObject go = GameObject.Find("UmengManager");
        // The Umeng object maps pause, resume and quit to onPause, onResume and onKillProcess,
        // checked as the last three calls.
        go.SendMessage("OnApplicationPause", true);
        go.SendMessage("OnApplicationPause", false);
        go.SendMessage("OnApplicationQuit");
        Assert.Equal(new[] { "onPause", "onResume", "onKillProcess" }, Umeng.Analytics.calls.Skip(Umeng.Analytics.calls.Count - 3));
    }

    [Fact]
    public void Utilities_BitsLogAndMd5()
    {
        // GetBit returns the masked value, not 0 or 1: bit 3 of 12 gives 8. SetBit sets bit 0 (13)
        // or clears bit 3 (4).
        Assert.Equal(8, BitUtil.GetBit(12, 3));
        Assert.Equal(0, BitUtil.GetBit(12, 0));
        Assert.Equal(13, BitUtil.SetBit(12, 0, true));
        Assert.Equal(4, BitUtil.SetBit(12, 3, false));

        TextWriter stdout = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        // With FireLog false, Log writes nothing to the console; stdout is restored before the
        // asserts.
        CLog.FireLog = false;
        CLog.Log("hidden");
        CLog.FireLog = true;
        CLog.Log("shown");
        Console.SetOut(stdout);
        Assert.DoesNotContain("hidden", log.ToString());
        Assert.Contains("shown", log.ToString());

        // Both MD5 helpers return the same lowercase hex digest, one from the string and one from
        // its UTF-8 bytes.
        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", APICache.Md5Sum("abc"));
        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", JigsawAssetUtil.FetchMd5(Encoding.UTF8.GetBytes("abc")));
    }

    [Fact]
    public void AssetBundleDemo_LoadsItsTextureFromTheRemoteBundle()
    {
        GameObject go = new GameObject("Demo");
        go.AddComponent<AssetBundleDemo>();
        // Adding the demo component starts its load; 0.1 s lets it set texInAB.
        TestEnv.Run(0.1f);
        Assert.Equal("angeer01", AssetBundleDemo.texInAB.name);
        UnityEngine.Object.Destroy(go);
    }
}
