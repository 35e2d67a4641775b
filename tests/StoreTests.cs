/*
 * Drives the booted game through its coin balance, reward windows, coin shop, subscriptions and
 * return-to-app prompt, checking saved values, labels, analytics events and store requests. Every
 * test shares the one game that TestEnv.Boot starts from the constructor, so each test reads the
 * current balance as its baseline. Each test also closes the windows and resets the no-ad flag,
 * subscription or saved keys it changes. Time moves only through TestEnv.Run and RunUntil, which
 * step frames, so the chosen waits decide how far delayed grants have got. A store call that ends
 * unpaid is expected to add one store request and open the confirm window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using FairyGUI;
using ThirdSdk;
using UI.Lobby;
using UnityEngine;
using Xunit;
using static TestEnv;

public class StoreTests
{
    /// <summary>
    /// Negative means no COIN_CHANGE has been seen yet; the first one replaces it, and later ones
    /// leave it alone.
    /// </summary>
    static int _bootCoins = -1;

    /// <summary>GameModel's coin init sends the first COIN_CHANGE: the balance a start begins with.</summary>
    [ModuleInitializer]
    internal static void WatchBootCoins()
    {
        // A module initializer runs before any test class is built, so the listener is in place
        // before Boot loads the game.
        Message.AddListener(MsgType.COIN_CHANGE, o => { if (_bootCoins < 0) _bootCoins = GameModel.inst.coin; });
    }

    public StoreTests()
    {
        TestEnv.Boot();
    }

    /// <summary>
    /// Depth-first search of the text of a node and all its descendants; it returns on the first
    /// match and skips nodes whose text is null.
    /// </summary>
    static bool Shows(GObject obj, string text)
    {
        if (obj.text != null && obj.text.Contains(text)) return true;
        GComponent com = obj as GComponent;
        if (com == null) return false;
        for (int i = 0; i < com.numChildren; i++)
            if (Shows(com.GetChildAt(i), text)) return true;
        return false;
    }

    /// <summary>
    /// storeCalls is the request count taken before the action, so exactly one new request must
    /// have been made. The confirm window is closed afterwards so the next check starts clean.
    /// </summary>
    static void AssertUnpaidAnswer(string request, int storeCalls)
    {
        Assert.Equal(storeCalls + 1, ThirdSDK.inst.storeRequests.Count);
        Assert.Equal(request, ThirdSDK.inst.storeRequests.Last());
        Assert.True(WindowManager.IsOpened(WindowId.CONFIRM));
        Assert.True(Shows(WindowManager.GetWindow(WindowId.CONFIRM).contentPane, string.Format(GameText.STORE_TEXT_1, "")));
        CloseAll(WindowId.CONFIRM);
    }

    [Fact]
    public void Coins_FirstInstallBonus_SavedBalance_LabelAndShop()
    {
        // The balance the game started with.
        Assert.Equal(125, _bootCoins);
        var deltas = new List<int>();
        // Each COIN_CHANGE carries the signed change, not the new balance.
        Action<object> onChange = o => deltas.Add((int)o);
        Message.AddListener(MsgType.COIN_CHANGE, onChange);
        UIMyCoinCom hud = UIMyCoinCom.CreateInstance();
        int start = GameModel.inst.coin;

        // From start: +40 gives start+40, then -15 gives start+25. Each change is saved under
        // "coin_cnt" and shown in the label between "]" and "[".
        GameModel.inst.AddCoin(40);
        Assert.Equal(start + 40, PlayerPrefs.GetInt("coin_cnt"));
        Assert.Contains("]" + (start + 40) + "[", hud.lblCoinCnt.text);
        GameModel.inst.ConsumeCoin(15);
        Assert.Equal(start + 25, PlayerPrefs.GetInt("coin_cnt"));
        Assert.Contains("]" + (start + 25) + "[", hud.lblCoinCnt.text);
        // Asking for start+26 when start+25 is held changes nothing and sends no event, so the
        // recorded deltas stay {40, -15}.
        GameModel.inst.ConsumeCoin(start + 26);
        Assert.Equal(start + 25, GameModel.inst.coin);
        Assert.Equal(new[] { 40, -15 }, deltas);
        Message.RemoveListener(MsgType.COIN_CHANGE, onChange);

        // Offline, a click shows the TIPS_22 confirm message instead of opening the shop.
        Application.offline = true;
        hud.onClick.Call();
        Application.offline = false;
        Assert.False(WindowManager.IsOpened(WindowId.BUY_COIN));
        Assert.Equal(GameText.TIPS_22, Frame<UIConfirmFrame>(WindowId.CONFIRM).lblMsg.text);
        CloseAll(WindowId.CONFIRM);
        hud.onClick.Call();
        Assert.True(WindowManager.IsOpened(WindowId.BUY_COIN));
        CloseAll(WindowId.BUY_COIN);
        hud.Dispose();
    }

    [Fact]
    public void CoinReward_FlyInAddsCoinsLate_UnlockAtOnce_EarlyCloseGrantsNothing()
    {
        int start = GameModel.inst.coin;
        // Opens the reward window for 100 coins from the shop source; confirming it hands over to
        // the fly-in window.
        WindowManager.Open(WindowId.COIN_ACHIEVE, 100, COIN_IN.SHOP);
        TestEnv.Run(0.2f);
        Assert.Equal("+100", Frame<UIAchieveCoinFrame>(WindowId.COIN_ACHIEVE).lblCoinCnt.text);
        Frame<UIAchieveCoinFrame>(WindowId.COIN_ACHIEVE).btnConfirm.onClick.Call();
        Assert.True(WindowManager.IsOpened(WindowId.COIN_FLY_IN));
        // No coins have arrived after 1.6 s, but they have by 2.0 s.
        TestEnv.Run(1.6f);
        Assert.Equal(start, GameModel.inst.coin);
        TestEnv.Run(0.4f);
        Assert.Equal(start + 100, GameModel.inst.coin);
        Assert.True(TestEnv.RunUntil(() => !WindowManager.IsOpened(WindowId.COIN_FLY_IN), 2));

        bool unlockSent = false;
        Action<object> onUnlock = o => unlockSent = true;
        Message.AddListener(MsgType.LOBBY_UNLOCK_COIN_FLY_IN, onUnlock);
        // With the extra true argument, the 30 coins arrive within 0.3 s, and
        // LOBBY_UNLOCK_COIN_FLY_IN follows within 3 s.
        WindowManager.Open(WindowId.COIN_FLY_IN, 30, true);
        TestEnv.Run(0.3f);
        Assert.Equal(start + 130, GameModel.inst.coin);
        Assert.True(TestEnv.RunUntil(() => unlockSent, 3));
        Message.RemoveListener(MsgType.LOBBY_UNLOCK_COIN_FLY_IN, onUnlock);

        // Closed after 1 s, before the grant, this fly-in adds nothing even after 2 more seconds,
        // so the balance stays start+130.
        WindowManager.Open(WindowId.COIN_FLY_IN, 50);
        TestEnv.Run(1f);
        CloseAll(WindowId.COIN_FLY_IN);
        TestEnv.Run(2f);
        Assert.Equal(start + 130, GameModel.inst.coin);
    }

    [Fact]
    public void Shop_SevenPricedItems_PurchaseAndRestoreAnsweredUnpaid()
    {
        int start = GameModel.inst.coin;
        WindowManager.Open(WindowId.BUY_COIN, false);
        var frame = Frame<UIBuyCoinFrame>(WindowId.BUY_COIN);
        var cells = new[] { frame.btnCoin1, frame.btnCoin2, frame.btnCoin3, frame.btnCoin4, frame.btnCoin5, frame.btnCoin6 };
        // Button items are filled in over later frames, so wait until both the last paid cell and
        // the free cell have one.
        Assert.True(TestEnv.RunUntil(() => frame.btnCoin6.GetItem<UIBuyCoinBtn>() != null && frame.btnFreeCoin.GetItem<UIBuyCoinBtn>() != null, 3));
        for (int i = 0; i < cells.Length; i++)
        {
            UIBuyCoinBtn item = cells[i].GetItem<UIBuyCoinBtn>();
            // Paid cell i shows BUY_COIN_VALUE[i + 1] and the price of COIN_ID_LIST[i]; index 0 of
            // BUY_COIN_VALUE belongs to the free cell.
            Assert.Equal(GameOutputUtil.BUY_COIN_VALUE[i + 1].ToString(), item.lblCoinCnt.text);
            Assert.Equal(ThirdSDK.inst.GetIapPrice(IAPProductId.COIN_ID_LIST[i]), item.lblPrice.text);
        }
        Assert.Equal(GameOutputUtil.BUY_COIN_VALUE[0].ToString(), frame.btnFreeCoin.GetItem<UIBuyCoinBtn>().lblCoinCnt.text);

        int calls = ThirdSDK.inst.storeRequests.Count;
        frame.btnCoin2.GetItem<UIBuyCoinBtn>().onClick.Call();
        AssertUnpaidAnswer(IAPProductId.COIN_2, calls);
        frame.btnRecover.onClick.Call();
        // The purchase request already raised the count by one, hence calls + 1.
        AssertUnpaidAnswer("restore", calls + 1);
        Assert.Equal(start, GameModel.inst.coin);

        frame.comTitleBar.adaptTitle.btnBack.onClick.Call();
        Assert.True(TestEnv.RunUntil(() => !WindowManager.IsOpened(WindowId.BUY_COIN), 2));
        // Clears any AUTO_POP_VIDEO_COIN window left after the shop closes; CloseAll does nothing
        // if it is not open.
        CloseAll(WindowId.AUTO_POP_VIDEO_COIN);
    }

    [Fact]
    public void CompletedPurchase_RewardsCoinsAndSetsNoAds()
    {
        int start = GameModel.inst.coin;
        // A completed coin purchase also turns on no-ads and saves "hasBuyNoAd" as 1.
        ThirdSDK.inst.TestCompletePurchase(IAPProductId.COIN_3);
        Assert.True(IAPManager.inst.isNoAd);
        Assert.Equal(1, PlayerPrefs.GetInt("hasBuyNoAd"));
        Assert.True(WindowManager.IsOpened(WindowId.COIN_ACHIEVE));
        Assert.Equal("+" + GameOutputUtil.BUY_COIN_VALUE[3], Frame<UIAchieveCoinFrame>(WindowId.COIN_ACHIEVE).lblCoinCnt.text);
        CloseAll(WindowId.COIN_ACHIEVE);
        // Closing the reward window straight away still credits BUY_COIN_VALUE[3] within 2.5 s.
        TestEnv.Run(2.5f);
        Assert.Equal(start + GameOutputUtil.BUY_COIN_VALUE[3], GameModel.inst.coin);
        // Turns no-ads off again so later tests in the same process start without it.
        IAPManager.inst.DevSetNoAd(false);
    }

    [Fact]
    public void Subscription_PlansWithPrices_SubscribeAnsweredUnpaid()
    {
        WindowManager.Open(WindowId.SUBSCRIPTION, SUB_OP_TYPE.MINE);
        TestEnv.Run(0.5f);
        var frame = Frame<UISubscriptionFrame>(WindowId.SUBSCRIPTION);
        // Plan buttons follow SUB_ID_LIST order: week, month, year.
        var plans = new[] { frame.btnWeek, frame.btnMonth, frame.btnYear };
        for (int i = 0; i < plans.Length; i++)
        {
            string price = ThirdSDK.inst.GetIapPrice(IAPProductId.SUB_ID_LIST[i]);
            Assert.Equal(price, plans[i].lblPrice.text);
            Assert.Contains(price, frame.comDec.lblDec.text);
        }
        // Opening the window sends operation 1 with the opening type.
        var op = ThirdSDK.inst.sentEvents.Last(e => e.Key == "VIP_SUBSCRIPTION_OPERATION").Value;
        Assert.Equal(1, op["operation"]);
        Assert.Equal((int)SUB_OP_TYPE.MINE, op["type"]);

        int calls = ThirdSDK.inst.storeRequests.Count;
        frame.btnMonth.onClick.Call();
        AssertUnpaidAnswer(IAPProductId.SUBSCRIPTION_MONTH, calls);
        Assert.False(StoreModel.inst.subscribed);
        // An unpaid answer leaves the subscription window open.
        Assert.True(WindowManager.IsOpened(WindowId.SUBSCRIPTION));
        frame.btnClose.onClick.Call();
        Assert.True(TestEnv.RunUntil(() => !WindowManager.IsOpened(WindowId.SUBSCRIPTION), 2));
        // Closing sends operation 3.
        Assert.Equal(3, ThirdSDK.inst.sentEvents.Last(e => e.Key == "VIP_SUBSCRIPTION_OPERATION").Value["operation"]);

        WindowManager.Open(WindowId.SUBSCRIPTION, SUB_OP_TYPE.MINE);
        // A completed weekly purchase closes the window by itself and turns on no-ads.
        ThirdSDK.inst.TestCompletePurchase(IAPProductId.SUBSCRIPTION_WEEK);
        Assert.True(TestEnv.RunUntil(() => !WindowManager.IsOpened(WindowId.SUBSCRIPTION), 2));
        Assert.True(IAPManager.inst.isNoAd);
        IAPManager.inst.DevSetNoAd(false);
    }

    /// <summary>
    /// rank is 1-based into SUB_ID_LIST; days sets the expiry relative to now and may be negative;
    /// IsCancelled always matches expired.
    /// </summary>
    static PurchaseSubscriptData Sub(int rank, double days, bool expired = false, bool free = false)
    {
        return new PurchaseSubscriptData { ProductId = IAPProductId.SUB_ID_LIST[rank - 1], ExpireDate = DateTime.UtcNow.AddDays(days), IsExpired = expired, IsFree = free, IsCancelled = expired };
    }

    static string LastVipEvent(int from)
    {
        // Looks only at events sent after index from; LINQ Last throws if none of them matches.
        return ThirdSDK.inst.sentEvents.Skip(from).Last(e => e.Key.StartsWith("VIP_SUBSCRIPTION_")).Key;
    }

    [Fact]
    public void SubscriptionUpdates_KeepLatestExpiry_ReportNewRenewExpired_ExpiredGrantsNothing()
    {
        var send = new Action<PurchaseSubscriptData>(s => ThirdSDK.inst.TestSendSubscriptions(new List<PurchaseSubscriptData> { s }));
        int n = ThirdSDK.inst.sentEvents.Count;
        // An already expired record gives neither the subscription nor no-ads.
        send(Sub(3, -2, expired: true));
        Assert.False(StoreModel.inst.subscribed);
        Assert.False(IAPManager.inst.isNoAd);

        send(Sub(1, 3, free: true));
        Assert.Equal("VIP_SUBSCRIPTION_NEW", LastVipEvent(n));
        Assert.True(StoreModel.inst.subscribed);
        Assert.True(IAPManager.inst.isNoAd);
        // The expiry is kept as an unsigned number, read here to compare with later updates.
        uint first = StoreModel.inst.subscriptionExpireTime;

        n = ThirdSDK.inst.sentEvents.Count;
        // A later expiry, 10 days against 3, counts as a renewal and replaces the stored time.
        send(Sub(1, 10));
        Assert.Equal("VIP_SUBSCRIPTION_RENEW", LastVipEvent(n));
        uint latest = StoreModel.inst.subscriptionExpireTime;
        Assert.True(latest > first);

        n = ThirdSDK.inst.sentEvents.Count;
        // The expired record still sends its event, but the stored expiry stays at the latest one.
        send(Sub(1, -1, expired: true));
        Assert.Equal("VIP_SUBSCRIPTION_EXPIRED", LastVipEvent(n));
        Assert.Equal(latest, StoreModel.inst.subscriptionExpireTime);

        WindowManager.Open(WindowId.SUBSCRIPTION, SUB_OP_TYPE.MINE);
        var frame = Frame<UISubscriptionFrame>(WindowId.SUBSCRIPTION);
        // An active subscriber sees state 1, with the stored expiry date shown as yyyy-MM-dd.
        Assert.Equal(1, frame.ctrlState.selectedIndex);
        Assert.Equal(string.Format(GameText.STORE_TEXT_3, StoreModel.inst.subscriptionExpireDate.ToString("yyyy-MM-dd")), frame.lblExpire.text);
        CloseAll(WindowId.SUBSCRIPTION);

        // Clears the subscription, no-ads and saved local record so later tests start
        // unsubscribed.
        StoreModel.inst.DevExpire();
        IAPManager.inst.DevSetNoAd(false);
        PlayerPrefs.DeleteKey("sub_local_info");
    }

    [Fact]
    public void BackToApp_NonSubscriberGetsSubscriptionOncePerDay()
    {
        DailyData day = DailyData.FetchCache() ?? new DailyData();
        // Setting the last login to one day ago makes Login treat this start as a new day.
        day.LastLoginUtc = TimeUtils.UtcSecond - 86400;
        DailyData.Save(day);
        DailyResetModel.inst.Login();
        // Login may itself open the subscription window, so close it before checking the focus
        // prompt.
        CloseAll(WindowId.SUBSCRIPTION);
        GameObject init = GameObject.Find("GameInit");

        // SendMessage calls the OnApplicationFocus method on the GameInit object's components, as
        // a return to the app would.
        init.SendMessage("OnApplicationFocus", true);
        Assert.True(WindowManager.IsOpened(WindowId.SUBSCRIPTION));
        CloseAll(WindowId.SUBSCRIPTION);
        // A second return on the same day opens nothing.
        init.SendMessage("OnApplicationFocus", true);
        Assert.False(WindowManager.IsOpened(WindowId.SUBSCRIPTION));
    }
}
