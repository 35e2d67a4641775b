/*
 * Tracks subscription state and feeds subscription analytics. StoreModel keeps the latest known
 * expiry as UTC seconds, persisted under subscription_expire_time, raises it from non-expired
 * records in each update and broadcasts SUBSCRIPTION_UPDATE. SubInfoCache stores a per-product
 * snapshot of id, free flag and expiry under sub_local_info. On each update it compares every
 * incoming record with that snapshot to report new, renewed or expired subscriptions, then
 * replaces the snapshot with the incoming data. SubLocalInfo holds one snapshot entry plus the
 * comparison helpers that choose which event applies.
 */
using System.Collections.Generic;
using System;

using ThirdSdk;
using UnityEngine;

public sealed class StoreModel : ModelBase
{
    #region Singleton
    private static readonly StoreModel _inst;
    static StoreModel()
    {
        _inst = new StoreModel();
    }

    private StoreModel()
    {
        // The default "0" means no subscription was ever recorded; uint.Parse needs the stored
        // text to be a plain unsigned number.
        subscriptionExpireTime = uint.Parse(PlayerPrefs.GetString("subscription_expire_time", "0"));
    }

    public static StoreModel inst { get { return _inst; } }
    #endregion

    public uint subscriptionExpireTime { get; private set; }

    public void UpdateSubscriptionInfo(List<PurchaseSubscriptData> lstSubscriptionInfo)
    {
        // A null or empty list changes nothing and sends no event.
        if (lstSubscriptionInfo == null || lstSubscriptionInfo.Count == 0)
        {
            return;
        }

        foreach (var sub in lstSubscriptionInfo)
        {
            // Expired records are skipped and the stored expiry only moves forward, so only
            // DevExpire ever lowers it.
            if (sub.IsExpired) continue;

            var time = sub.ExpireDate.ToUtcSecond();
            // Keeps the maximum: a stored 1000 with active records at 900 and 1500 ends at 1500.
            if (subscriptionExpireTime < time)
            {
                subscriptionExpireTime = time;
            }
        }

        // Saved and announced even when no record raised the expiry.
        PlayerPrefs.SetString("subscription_expire_time", subscriptionExpireTime.ToString());
        SendEvent(StoreEvent.SUBSCRIPTION_UPDATE);
    }

    public void DevExpire()
    {
        // Moves the expiry into the past, so subscribed turns false while hasSubscribe stays true.
        subscriptionExpireTime = 100;
        PlayerPrefs.SetString("subscription_expire_time", subscriptionExpireTime.ToString());
        SendEvent(StoreEvent.SUBSCRIPTION_UPDATE);
    }

    public bool subscribed
    {
        get
        {
            // Strictly greater, so a subscription counts as ended in the exact second it expires.
            return this.subscriptionExpireTime > TimeUtils.UtcSecond;
        }
    }

    public bool hasSubscribe
    {
        // True for any recorded expiry, including one that has already passed.
        get { return subscriptionExpireTime != 0; }
    }

    public DateTime subscriptionExpireDate
    {
        get
        {
            return subscriptionExpireTime.FromEpochSeconds();
        }
    }
}

[Serializable]
public class SubInfoCache
{
    public List<SubLocalInfo> lstInfo;

    static SubInfoCache FetchInfo()
    {
        // A missing key or an empty value both mean no snapshot.
        if (!PlayerPrefs.HasKey("sub_local_info"))
        {
            return null;
        }

        string json = PlayerPrefs.GetString("sub_local_info", string.Empty);
        if (string.IsNullOrEmpty(json))
        {
            return null;
        }
        else
        {
            return JsonUtility.FromJson<SubInfoCache>(json);
        }
    }

    public static void Save(SubInfoCache cache)
    {
        string json = JsonUtility.ToJson(cache);
        PlayerPrefs.SetString("sub_local_info", json);
    }

    static SubLocalInfo FetchLocalInfo(string id, SubInfoCache cache)
    {
        // Linear search by product id; the first match wins.
        if (cache.lstInfo == null)
        {
            return null;
        }
        else
        {
            foreach (var info in cache.lstInfo)
            {
                if (info != null && info.id == id)
                {
                    return info;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// 统计执行，并缓存目前的信息
    /// </summary>
    public static void AnalysticsAndCache(List<PurchaseSubscriptData> lstSubscriptionInfo)
    {
        var cache = FetchInfo();
        if (cache == null)
        {
            // With no snapshot the list is null, so every incoming record counts as new.
            cache = new SubInfoCache();
        }

        var lstLocalInfo = new List<SubLocalInfo>();
        foreach (var rmtInfo in lstSubscriptionInfo)
        {
            var local = FetchLocalInfo(rmtInfo.ProductId, cache);
            // One-based position in SUB_ID_LIST: week 1, month 2, year 3, and 0 for an unknown id.
            int typeId = Array.IndexOf(IAPProductId.SUB_ID_LIST,rmtInfo.ProductId)+1;

            // Checked in order: no snapshot means new, a later expiry means renewal, otherwise
            // expiry is only reported when the data changed, so an already recorded lapse is not
            // reported again.
            if (SubLocalInfo.IsNew(local, rmtInfo))
            {
                AnalysticsUtil.OnSubNew(typeId,rmtInfo.IsFree);
            }
            else if (SubLocalInfo.IsRenew(local, rmtInfo))
            {
                // The flag is true when the previous snapshot was free and the renewed record is
                // paid.
                AnalysticsUtil.OnSubRenew(typeId, local.isFree && !rmtInfo.IsFree);
            }
            else if (SubLocalInfo.IsDataChange(local, rmtInfo) && rmtInfo.IsExpired)
            {
                AnalysticsUtil.OnSubExpired(typeId,rmtInfo.IsFree,rmtInfo.IsCancelled);
            }
            // The snapshot is rebuilt from the incoming records alone, so products missing from
            // this update are dropped.
            lstLocalInfo.Add(SubLocalInfo.Rmt2Local(rmtInfo));
        }
        cache.lstInfo = lstLocalInfo;
        SubInfoCache.Save(cache);
    }
}

[Serializable]
public class SubLocalInfo
{
    public string id;
    public bool isFree;
    public uint expTime;

    public static bool IsNew(SubLocalInfo local, PurchaseSubscriptData rmt)
    {
        // New only when an incoming record exists and there is no snapshot for its product.
        if (rmt == null)
        {
            return false;
        }
        else
        {
            if (local == null)
            {
                return true;
            }
            return false;
        }
    }

    public static bool IsRenew(SubLocalInfo local, PurchaseSubscriptData rmt)
    {
        if (local == null || rmt == null)
        {
            return false;
        }
        else
        {
            // Only a strictly later expiry counts as a renewal.
            if (local.expTime < rmt.ExpireDate.ToUtcSecond())
            {
                return true;
            }
        }
        return false;
    }

    public static bool IsDataChange(SubLocalInfo local, PurchaseSubscriptData rmt)
    {
        if (rmt == null)
        {
            return false;
        }

        if (local == null && rmt != null)
        {
            return true;
        }
        else
        {
            // A change in either the free flag or the expiry counts as changed.
            return local.isFree != rmt.IsFree || local.expTime != rmt.ExpireDate.ToUtcSecond();
        }
    }

    public static SubLocalInfo Rmt2Local(PurchaseSubscriptData rmt)
    {
        return new SubLocalInfo
        {
            id = rmt.ProductId,
            expTime = rmt.ExpireDate.ToUtcSecond(),
            isFree = rmt.IsFree
        };
    }
}
