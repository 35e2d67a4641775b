/*
 * Exercises the game's ad flows through ADTrader and the window frames, driven by WMAdSDK, which
 * answers each load and show on a later frame and records every ad put on screen in WMAdSDK.shown.
 * Because those answers are deferred, each step pumps frames with TestEnv.Run or RunUntil before
 * it checks anything. All tests share the same singletons, static SDK state and event
 * subscriptions, so each one allows for ads left loaded or loading by earlier tests. Tests that
 * set WMAdSDK.noFill or the no-ads flag restore it in a finally block so that later tests still
 * get fills.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FairyGUI;
using UI.Lobby;
using UnityEngine;
using WMAdNative;
using WMAdSdk;
using Xunit;
using static TestEnv;

public class AdsTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so this runs before each one; clearing noFill
    /// here covers a test that stopped before its own finally could reset it.
    /// </summary>
    public AdsTests()
    {
        TestEnv.Boot();
        WMAdNative.WMAdSDK.noFill = false;
    }

    /// <summary>
    /// Requests the scene's ad and pumps frames until ADTrader reports it available, failing with
    /// the scene's name if that has not happened within the limit of 2.
    /// </summary>
    static void Ready(AdSceneName scene)
    {
        ADTrader.inst.Load(scene);
        Assert.True(TestEnv.RunUntil(() => ADTrader.inst.IsAvaiable(scene), 2), scene + " did not load");
    }

    [Fact]
    public void DailyPackUnlock_ReadyThenLoading_RewardedViewAddsPack()
    {
        // The id grows with the number of packs already held, so a second run in the same process
        // picks another id: with 3 packs held this gives 880003, and the next run, holding 880003
        // as well, uses 880004.
        int pack = 880000 + GameModel.inst.lstDailyPackages.Count;
        Ready(AdSceneName.SCN_VIDEO_UNLOCK);
        WindowManager.Open(WindowId.DAILY_PACK_UNLOCK, pack);
        // In this window's state controller, index 0 is the state with a video ready, 2 is waiting
        // for a load, and 1 is the state reached when the wait times out (see the next test).
        Assert.Equal(0, Frame<UIDailyPackUnlockFrame>(WindowId.DAILY_PACK_UNLOCK).ctrlState.selectedIndex);

        // Confirming plays the rewarded unlock video; the window must close once the video ends,
        // and the pack is granted only after the reward.
        Frame<UIDailyPackUnlockFrame>(WindowId.DAILY_PACK_UNLOCK).btnConfirm.onClick.Call();
        Assert.True(TestEnv.RunUntil(() => !WindowManager.IsOpened(WindowId.DAILY_PACK_UNLOCK), 2));
        Assert.Equal("wm_test_reward_unlock", WMAdSDK.shown.Last());
        Assert.Contains(pack, GameModel.inst.lstDailyPackages);

        // The close asked for the next video: opened now, the window waits for it, then turns ready.
        WindowManager.Open(WindowId.DAILY_PACK_UNLOCK, pack + 1);
        UIDailyPackUnlockFrame frm = Frame<UIDailyPackUnlockFrame>(WindowId.DAILY_PACK_UNLOCK);
        // The reload was requested when the video closed, but its answer comes on a later frame,
        // so right after opening the window is still waiting.
        Assert.Equal(2, frm.ctrlState.selectedIndex);
        TestEnv.Run(0.2f);
        Assert.Equal(0, frm.ctrlState.selectedIndex);
        WindowManager.Close(WindowId.DAILY_PACK_UNLOCK);
        // Closing the window without watching must not grant the pack.
        Assert.DoesNotContain(pack + 1, GameModel.inst.lstDailyPackages);
    }

    [Fact]
    public void DailyPackUnlock_NoFill_TimesOutAfter10s()
    {
        WMAdSDK.noFill = true;
        try
        {
            // A video that an earlier test left loaded is shown to use it up, so the window has
            // nothing ready; with noFill set, the reload that follows its close fails.
            if (ADTrader.inst.IsAvaiable(AdSceneName.SCN_VIDEO_UNLOCK))
            {
                ADTrader.inst.Show(AdSceneName.SCN_VIDEO_UNLOCK, null);
                TestEnv.Run(0.2f);
            }
            WindowManager.Open(WindowId.DAILY_PACK_UNLOCK, 1);
            UIDailyPackUnlockFrame frm = Frame<UIDailyPackUnlockFrame>(WindowId.DAILY_PACK_UNLOCK);
            // At 9.5 the window is still waiting; by 10.5 it has given up, so the timeout falls
            // between the two.
            TestEnv.Run(9.5f);
            Assert.Equal(2, frm.ctrlState.selectedIndex);
            TestEnv.Run(1f);
            Assert.Equal(1, frm.ctrlState.selectedIndex);
            WindowManager.Close(WindowId.DAILY_PACK_UNLOCK);
        }
        finally
        {
            WMAdSDK.noFill = false;
        }
        // Restores a loaded unlock video for the tests that follow.
        Ready(AdSceneName.SCN_VIDEO_UNLOCK);
    }

    [Fact]
    public void NativeAdItem_RetriedEvery10s_ShownThroughADTrader_Pooled()
    {
        const AdSceneName scn = AdSceneName.SCN_NATIVE_CAMOUFLAGE;
        // A native ad already loaded for this scene is shown and its wrapper disposed, so the item
        // below has to request its own ad.
        if (ADTrader.inst.IsAvaiable(scn)) ADTrader.inst.ShowNative(scn, w => w.Dispose());
        GComponent holder = new GComponent();
        GRoot.inst.AddChild(holder);
        UINativeAdItem item = UINativeAdItem.FetchItem();
        item.SetXY(90, 180);
        holder.AddChild(item);
        int shown = WMAdSDK.shown.Count;

        // noFill covers only the item's first request, so only that request fails and any retry
        // can succeed.
        WMAdSDK.noFill = true;
        item.ShowAd(false);
        WMAdSDK.noFill = false;
        TestEnv.Run(10.1f);
        // Nothing is shown during the first 10.1, and one ad is shown by 20.1, so the ad on screen
        // comes from a retry and not from the failed first request.
        Assert.Equal(shown, WMAdSDK.shown.Count);
        TestEnv.Run(10f);
        Assert.Equal(shown + 1, WMAdSDK.shown.Count);
        Assert.Equal("wm_test_native_camouflage", WMAdSDK.shown.Last());

        // Peeling takes the item out of the holder and back into the pool, so the next FetchItem
        // hands back the same instance.
        UINativeAdItem.PeelItems(holder);
        Assert.Equal(0, holder.numChildren);
        Assert.Same(item, UINativeAdItem.FetchItem());
        // No ad appears while the item sits in the pool, so its retries stop when it is peeled.
        TestEnv.Run(10.1f);
        Assert.Equal(shown + 1, WMAdSDK.shown.Count);
        // The natively placed ad went with the peel, so the reused item shows a new one.
        holder.AddChild(item);
        item.ShowAd(false);
        TestEnv.Run(10.1f);
        Assert.Equal(shown + 2, WMAdSDK.shown.Count);
        item.Dispose();
        holder.Dispose();
    }

    [Fact]
    public void WMAdSdk_NativeCallbacksReachTrackerEvents()
    {
        TestEnv.Run(1f); // loads that earlier tests asked for arrive first
        var got = new List<string>();
        // Each handler records the event together with its parameter, so both the order of the
        // events and the slot ids can be compared.
        Action<string> load = p => got.Add("load " + p), fail = p => got.Add("fail " + p),
            show = p => got.Add("show " + p), reward = p => got.Add("reward " + p), close = p => got.Add("close " + p);
        WMAdEventTracker.onRewardVideoDidLoadEvent += load;
        WMAdEventTracker.onFullScreenVideoLoadFailEvent += fail;
        WMAdEventTracker.onRewardVideoShowSuccessEvent += show;
        WMAdEventTracker.onRewardVideoRewardSucceedEvent += reward;
        WMAdEventTracker.onRewardVideoDidCloseEvent += close;
        try
        {
            new WMAdRewardVideo("test_rv").loadAd();
            // The load answer is deferred to a later frame, so nothing can have arrived yet.
            Assert.Empty(got);
            TestEnv.Run(0.1f);
            Assert.Equal(new[] { "load test_rv" }, got);

            WMAdSDK.noFill = true;
            new WMAdFullScreenVideo("test_fs").loadAd();
            TestEnv.Run(0.1f);
            WMAdSDK.noFill = false;
            // A failure passes "slotId|reason" as its one parameter, with the reason taken from
            // WMAdSDK.Unserved.
            Assert.Equal("fail test_fs|no fill", got.Last());

            got.Clear();
            Ready(AdSceneName.SCN_VIDEO_CONTINUE);
            bool? rewarded = null;
            ADTrader.inst.Show(AdSceneName.SCN_VIDEO_CONTINUE, r => rewarded = r);
            TestEnv.Run(0.2f);
            string id = "wm_test_reward_continue";
            // Load events are filtered out because Ready and the reload after the close may add
            // them; the remaining events must run in the order show, reward, close, all for the
            // slot that ADTrader uses for this scene.
            Assert.Equal(new[] { "show " + id, "reward " + id, "close " + id }, got.Where(s => !s.StartsWith("load")));
            Assert.True(rewarded);
        }
        finally
        {
            WMAdSDK.noFill = false;
            // The tracker events are static, so these handlers must be removed or they would keep
            // recording in later tests.
            WMAdEventTracker.onRewardVideoDidLoadEvent -= load;
            WMAdEventTracker.onFullScreenVideoLoadFailEvent -= fail;
            WMAdEventTracker.onRewardVideoShowSuccessEvent -= show;
            WMAdEventTracker.onRewardVideoRewardSucceedEvent -= reward;
            WMAdEventTracker.onRewardVideoDidCloseEvent -= close;
        }
    }

    [Fact]
    public void BackToApp_AfterDailyLimit_Interstitial_NotForAdReturnOrNoAds()
    {
        // Clears no-ads and any subscription, then calls OnAutoOpenVip until the daily limit is
        // used up, so that a return to the app brings the interstitial and not the subscription
        // window (checked below).
        IAPManager.inst.DevSetNoAd(false);
        if (StoreModel.inst.subscribed) StoreModel.inst.DevExpire();
        while (!DailyResetModel.inst.NotNeedAutoOpenVipOnBack) DailyResetModel.inst.OnAutoOpenVip(true);
        Engine.Broadcast("OnApplicationFocus", true); // a return that earlier tests may have caused
        TestEnv.Run(1f);
        Ready(AdSceneName.SCN_INTERSTITIAL_BACK);
        Ready(AdSceneName.SCN_VIDEO_COIN);
        int shown = WMAdSDK.shown.Count;

        // The return that closing a video causes brings no interstitial; the next return does.
        ADTrader.inst.Show(AdSceneName.SCN_VIDEO_COIN, null);
        TestEnv.Run(1f);
        Assert.Equal(shown + 1, WMAdSDK.shown.Count);
        Engine.Broadcast("OnApplicationFocus", true);
        TestEnv.Run(1f);
        // This second, plain return does show the interstitial, adding exactly one more entry.
        Assert.Equal(shown + 2, WMAdSDK.shown.Count);
        Assert.Equal("wm_test_interstitial_back", WMAdSDK.shown.Last());
        Assert.False(WindowManager.IsOpened(WindowId.SUBSCRIPTION));
        // After it is shown, the interstitial is available again within the second that was run.
        Assert.True(ADTrader.inst.IsAvaiable(AdSceneName.SCN_INTERSTITIAL_BACK));

        // With no-ads on, the scene reports unavailable and a return shows nothing.
        IAPManager.inst.DevSetNoAd(true);
        try
        {
            Assert.False(ADTrader.inst.IsAvaiable(AdSceneName.SCN_INTERSTITIAL_BACK));
            Engine.Broadcast("OnApplicationFocus", true);
            TestEnv.Run(1f);
            Assert.Equal(shown + 2, WMAdSDK.shown.Count);
        }
        finally
        {
            IAPManager.inst.DevSetNoAd(false);
        }
    }

    [Fact]
    public void ShopClose_OffersVideoCoins_RewardFliesThemIn()
    {
        Ready(AdSceneName.SCN_VIDEO_COIN);
        WindowManager.Open(WindowId.BUY_COIN, false);
        TestEnv.Run(1.5f);
        // Leaving the coin shop with the back button must pop up the video-coin offer and close
        // the shop.
        Frame<UIBuyCoinFrame>(WindowId.BUY_COIN).comTitleBar.adaptTitle.btnBack.onClick.Call();
        Assert.True(TestEnv.RunUntil(() => WindowManager.IsOpened(WindowId.AUTO_POP_VIDEO_COIN), 3));
        Assert.True(TestEnv.RunUntil(() => !WindowManager.IsOpened(WindowId.BUY_COIN), 1));
        UIAutoVideoCoinFrame frm = Frame<UIAutoVideoCoinFrame>(WindowId.AUTO_POP_VIDEO_COIN);
        // The offer shows the first coin amount from BUY_COIN_VALUE.
        Assert.Equal(GameOutputUtil.BUY_COIN_VALUE[0].ToString(), frm.lblCoinCnt.text);

        int coins = GameModel.inst.coin;
        frm.btnConfirm.onClick.Call();
        // Watching the video must add exactly that amount, close the offer, and finally close the
        // coin fly-in window.
        Assert.True(TestEnv.RunUntil(() => GameModel.inst.coin == coins + GameOutputUtil.BUY_COIN_VALUE[0], 5));
        Assert.False(WindowManager.IsOpened(WindowId.AUTO_POP_VIDEO_COIN));
        Assert.True(TestEnv.RunUntil(() => !WindowManager.IsOpened(WindowId.COIN_FLY_IN), 5));
    }
}
