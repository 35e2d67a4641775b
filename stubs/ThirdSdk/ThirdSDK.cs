// Stand-in for the platform SDK's store and analytics: fixed price strings, every purchase and restore answered unpaid, analytics events kept and printed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace ThirdSdk
{
    public enum THIRD_EVENT_TYPE
    {
        TET_IAP_PURCHASE,
        TET_IAP_PURCHASE_FAILED,
        TET_IAP_SUBSCRIPTION_UPDATE,
    }

    public class PurchaseSubscriptData
    {
        public string ProductId { get; set; }
        public DateTime ExpireDate { get; set; }
        public bool IsExpired { get; set; }
        public bool IsFree { get; set; }
        public bool IsCancelled { get; set; }
    }

    public class ThirdSDK
    {
        /// <summary>Error codes of a failed purchase: no billing on this device, or a product the store was not given.</summary>
        public const int ERR_BILLING_UNAVAILABLE = 3;
        public const int ERR_ITEM_UNAVAILABLE = 4;

        /// <summary>Display prices given out in the order the game registers its products, per kind.</summary>
        static readonly string[] ITEM_PRICES = { "$0.99", "$1.99", "$4.99", "$9.99", "$19.99", "$49.99" };
        static readonly string[] SUB_PRICES = { "$1.99", "$5.99", "$29.99" };

        static readonly ThirdSDK _inst = new ThirdSDK();
        public static ThirdSDK inst { get { return _inst; } }

        readonly Dictionary<THIRD_EVENT_TYPE, List<Action<object>>> _listeners = new Dictionary<THIRD_EVENT_TYPE, List<Action<object>>>();
        readonly Dictionary<string, string> _products = new Dictionary<string, string>();
        string _token;

        /// <summary>Every analytics event sent, each with its own copy of the parameters.</summary>
        public readonly List<KeyValuePair<string, Dictionary<string, object>>> sentEvents = new List<KeyValuePair<string, Dictionary<string, object>>>();
        /// <summary>Every product id asked for, in order (purchases; "restore" for a restore).</summary>
        public readonly List<string> storeRequests = new List<string>();

        public void InitUnityPurchase(List<string> consumables, List<string> nonConsumables, List<string> subscriptions)
        {
            foreach (var l in new[] { consumables, nonConsumables, subscriptions })
                for (int i = 0; l != null && i < l.Count; i++)
                {
                    string[] ladder = l == subscriptions ? SUB_PRICES : ITEM_PRICES;
                    _products[l[i]] = ladder[Math.Min(i, ladder.Length - 1)];
                }
        }

        public void AddListener(THIRD_EVENT_TYPE type, Action<object> callback)
        {
            if (!_listeners.TryGetValue(type, out var l)) _listeners[type] = l = new List<Action<object>>();
            l.Add(callback);
        }

        /// <summary>No payment can be made here: the store answers with a failure code.</summary>
        public void Purchase(string productId)
        {
            storeRequests.Add(productId);
            Console.WriteLine("[store] purchase " + productId + ": unpaid");
            Dispatch(THIRD_EVENT_TYPE.TET_IAP_PURCHASE_FAILED, _products.ContainsKey(productId) ? ERR_BILLING_UNAVAILABLE : ERR_ITEM_UNAVAILABLE);
        }

        public void Restore()
        {
            storeRequests.Add("restore");
            Console.WriteLine("[store] restore: unpaid");
            Dispatch(THIRD_EVENT_TYPE.TET_IAP_PURCHASE_FAILED, ERR_BILLING_UNAVAILABLE);
        }

        public string GetIapPrice(string id)
        {
            return id != null && _products.TryGetValue(id, out var p) ? p : string.Empty;
        }

        public string GetUserToken()
        {
            return _token ?? (_token = Guid.NewGuid().ToString("N"));
        }

        public void SendAnalyticsEvent(string name, Dictionary<string, object> param)
        {
            var copy = param == null ? new Dictionary<string, object>() : new Dictionary<string, object>(param);
            sentEvents.Add(new KeyValuePair<string, Dictionary<string, object>>(name, copy));
            Console.WriteLine("[analytics] " + name + " {" + string.Join(",", copy.Select(kv => kv.Key + "=" + kv.Value)) + "}");
        }

        /// <summary>Test-only: the store reports a completed purchase of this product.</summary>
        public void TestCompletePurchase(string productId)
        {
            Dispatch(THIRD_EVENT_TYPE.TET_IAP_PURCHASE, productId);
        }

        /// <summary>Test-only: the store reports the player's subscriptions.</summary>
        public void TestSendSubscriptions(List<PurchaseSubscriptData> subs)
        {
            Dispatch(THIRD_EVENT_TYPE.TET_IAP_SUBSCRIPTION_UPDATE, subs);
        }

        void Dispatch(THIRD_EVENT_TYPE type, object data)
        {
            if (_listeners.TryGetValue(type, out var l))
                foreach (var cb in l.ToArray()) cb(data);
        }
    }
}
