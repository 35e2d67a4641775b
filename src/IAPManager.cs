/*
 * Singleton that connects the game to the third-party purchase SDK. Init runs once: it registers
 * the result listeners, restores the saved no-ad flag and then registers six consumable coin
 * products and three subscriptions. Purchase callbacks open the coin reward window and log
 * analytics, and every product except the smallest coin pack also turns on the no-ad flag.
 * Subscription updates are forwarded to StoreModel and SubInfoCache and enable no-ad while a
 * subscription is active. The flag is persisted under hasBuyNoAd and every change is broadcast as
 * NO_AD_UPDATE.
 */
using System.Collections.Generic;
using ThirdSdk;
using UnityEngine;

public sealed class IAPManager
{
    #region Singleton
    private static readonly IAPManager _inst;
    static IAPManager()
    {
        _inst = new IAPManager();
    }
    private IAPManager()
    {

    }
    public static IAPManager inst { get { return _inst; } }
    #endregion

    public bool isNoAd { get; private set; }
    private bool hasInit = false;
    public void Init()
    {
        if (hasInit)
        {
            return;
        }

        // Set before any work so a second call returns early and listeners are not registered
        // twice.
        hasInit = true;

        InitControl();

        // isInit true restores the saved value without writing it back; a saved true still
        // broadcasts NO_AD_UPDATE because the flag starts false.
        SetIsNoAd(PlayerPrefs.GetInt("hasBuyNoAd", 0) == 1, true);

        var itemList = new List<string>
        {
            IAPProductId.COIN_1,
            IAPProductId.COIN_2,
            IAPProductId.COIN_3,
            IAPProductId.COIN_4,
            IAPProductId.COIN_5,
            IAPProductId.COIN_6
        };
        // No non-consumable products are registered.
        var noneConsumeItemList = new List<string>();
        var subItemList = new List<string>
        {
            IAPProductId.SUBSCRIPTION_WEEK,
            IAPProductId.SUBSCRIPTION_MONTH,
            IAPProductId.SUBSCRIPTION_YEAR
        };
        ThirdSDK.inst.InitUnityPurchase(itemList, noneConsumeItemList, subItemList);
    }

    public void DevSetNoAd(bool avaiable)
    {
        // isInit true keeps this change in memory only, without persisting it.
        SetIsNoAd(avaiable, true);
    }

    void InitControl()
    {
        ThirdSDK.inst.AddListener(THIRD_EVENT_TYPE.TET_IAP_SUBSCRIPTION_UPDATE, OnSubscriptionInfoUpdate);
        ThirdSDK.inst.AddListener(THIRD_EVENT_TYPE.TET_IAP_PURCHASE_FAILED, OnIAPPurchaseFail);
        ThirdSDK.inst.AddListener(THIRD_EVENT_TYPE.TET_IAP_PURCHASE, this.OnIAPProcessComplete);
    }

    private void OnIAPProcessComplete(object obj)
    {
        // A payload that is not a string becomes null and falls through to the default branch.
        string id = obj as string;
        CLog.Log("OnIAPProcessComplete with id " + id);
        switch (id)
        {
            case IAPProductId.COIN_1:
                // The smallest pack uses value slot 1 and, unlike the other packs, does not switch
                // on no-ad.
                WindowManager.Open(WindowId.COIN_ACHIEVE, GameOutputUtil.BUY_COIN_VALUE[1],COIN_IN.SHOP);
                AnalysticsUtil.OnIapCoin(IAPProductId.Id2Type(id), GameOutputUtil.BUY_COIN_VALUE[1]);
                break;
            case IAPProductId.COIN_2:
            case IAPProductId.COIN_3:
            case IAPProductId.COIN_4:
            case IAPProductId.COIN_5:
            case IAPProductId.COIN_6:
                {
                    // IndexOf is zero-based, so adding 1 matches COIN_1's slot 1: COIN_3 sits at
                    // position 2 and reads BUY_COIN_VALUE[3].
                    var index = System.Array.IndexOf(IAPProductId.COIN_ID_LIST, id) + 1;
                    SetIsNoAd(true);
                    WindowManager.Open(WindowId.COIN_ACHIEVE, GameOutputUtil.BUY_COIN_VALUE[index],COIN_IN.SHOP);
                    AnalysticsUtil.OnIapCoin(IAPProductId.Id2Type(id), GameOutputUtil.BUY_COIN_VALUE[index]);
                }
                break;
            // Any other id, subscriptions included, enables no-ad and closes the subscription
            // window.
            default:
                SetIsNoAd(true);
                WindowManager.Close(WindowId.SUBSCRIPTION);
                CLog.Log("Close WindowId.SUBSCRIPTION " + id);
                break;
        }
    }

    private void OnIAPPurchaseFail(object obj)
    {
        if (obj == null) return;

        // The failure payload is unboxed as an int error code and shown in a confirm dialog; a
        // null payload is ignored.
        var errorcode = (int)obj;
        WinTool.ShowConfirm(string.Format(GameText.STORE_TEXT_1, errorcode));
    }

    void OnSubscriptionInfoUpdate(object obj)
    {
        // StoreModel is updated first so the subscribed check below sees the new expiry.
        StoreModel.inst.UpdateSubscriptionInfo(obj as List<PurchaseSubscriptData>);
        SubInfoCache.AnalysticsAndCache(obj as List<PurchaseSubscriptData>);
        if (StoreModel.inst.subscribed)
        {
            // The flag is only ever switched on here; a lapsed subscription does not turn it off.
            SetIsNoAd(true);
        }
    }

    void SetIsNoAd(bool value, bool isInit = false)
    {
        // Unchanged values return early, so the message is only sent on a real change.
        if (this.isNoAd == value) return;

        isNoAd = value;
        if(!isInit) PlayerPrefs.SetInt("hasBuyNoAd", value ? 1 : 0);
        Message.Send(MsgType.NO_AD_UPDATE);
    }
}

public static class IAPProductId
{
    public const string SUBSCRIPTION_WEEK = "cn.dordato.game.freepuzzle.vip_7days";
    public const string SUBSCRIPTION_MONTH = "cn.dordato.game.freepuzzle.vip_month";
    public const string SUBSCRIPTION_YEAR = "cn.dordato.game.freepuzzle.vip_year";

    public const string COIN_1 = "cn.dordato.game.freepuzzle.coin_500";
    public const string COIN_2 = "cn.dordato.game.freepuzzle.coin_1000";
    public const string COIN_3 = "cn.dordato.game.freepuzzle.coin_5000";
    public const string COIN_4 = "cn.dordato.game.freepuzzle.coin_10000";
    public const string COIN_5 = "cn.dordato.game.freepuzzle.coin_20000";
    public const string COIN_6 = "cn.dordato.game.freepuzzle.coin_100000";

    /// <summary>
    /// Maps a coin id to its one-based position in COIN_ID_LIST; an unknown id gives -1 + 1 = 0.
    /// </summary>
    public static IAP_COIN_TYPE Id2Type(string id)
    {
        var index = System.Array.IndexOf(COIN_ID_LIST, id);
        return (IAP_COIN_TYPE)(index + 1);
    }

    /// <summary>
    /// Order matters: positions here drive both Id2Type and the coin value index.
    /// </summary>
    public static readonly string[] COIN_ID_LIST = new string[]
    {
        IAPProductId.COIN_1,
        IAPProductId.COIN_2,
        IAPProductId.COIN_3,
        IAPProductId.COIN_4,
        IAPProductId.COIN_5,
        IAPProductId.COIN_6
    };

    /// <summary>
    /// Order gives subscription type ids 1 to 3 used by the subscription analytics.
    /// </summary>
    public static readonly string[] SUB_ID_LIST = new string[]
   {
        IAPProductId.SUBSCRIPTION_WEEK,
        IAPProductId.SUBSCRIPTION_MONTH,
        IAPProductId.SUBSCRIPTION_YEAR
   };
}
