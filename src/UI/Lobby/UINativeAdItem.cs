/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using System.Collections.Generic;
using Ad;

namespace UI.Lobby
{
    /// <summary>
    /// List item that hosts a native ad. Items are pooled statically. ShowAd starts a 10-second
    /// retry timer that keeps calling InitAd until an ad unit is held. A unit either fills a
    /// custom-UI prefab through a GoWrapper or is placed natively over the adDPIFullFit rectangle.
    /// </summary>
    public class UINativeAdItem : GComponent
    {
        public Controller ctrlState;
        public GGraph adDPIFullFit;
        public GGraph adCanvs;
        public const string URL = "ui://37b09f24chpm53";

        /// <summary>
        /// One prefab shared by every instance, loaded on first use.
        /// </summary>
        private static GameObject _prefabAd;
        private GoWrapper _wrapper;
        private FBNativeAd _fbNative;
        /// <summary>
        /// Non-null once an ad unit has arrived. InitAd stops requesting while it is set.
        /// </summary>
        private INativeWrapper _nativeWrapper;

        public static UINativeAdItem CreateInstance()
        {
            return (UINativeAdItem)UIPackage.CreateObject("Lobby", "NativeAdItem");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            ctrlState = GetController("ctrlState");
            adDPIFullFit = (GGraph)GetChild("adDPIFullFit");
            adCanvs = (GGraph)GetChild("adCanvs");
        }

        #region static
        /// <summary>
        /// Detached items waiting for reuse. FetchItem takes from the front and PeelItems appends.
        /// </summary>
        static List<UINativeAdItem> _lstItemPool = new List<UINativeAdItem>();
        static public UINativeAdItem FetchItem()
        {
            UINativeAdItem ins;
            if (_lstItemPool.Count > 0)
            {
                ins = _lstItemPool[0];
                _lstItemPool.RemoveAt(0);
                return ins;
            }

            ins = CreateInstance();
            return ins;
        }

        static public void PeelItems(GComponent holder)
        {
            // Walk backwards, because RemoveChildAt shifts the indices of later children.
            for (int i = holder.numChildren - 1; i >= 0; i--)
            {
                GObject item = holder.GetChildAt(i);
                if (!(item is UINativeAdItem))
                    continue;
                UINativeAdItem ui = item as UINativeAdItem;
                // The retry timer is stopped and a natively placed ad released; a custom UI ad
                // stays attached so a pooled item can reappear with it.
                ui.Reuse();
                holder.RemoveChildAt(i);
                // Pooled items are removed from the holder but not disposed.
                _lstItemPool.Add(ui);
            }

        }

        static public void RecycleItem(UINativeAdItem item)
        {
            // Recycling disposes the item instead of pooling it.
            item.Dispose();
            item = null;
        }
        #endregion

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();

        }

        public override void Dispose()
        {
            Timers.inst.Remove(OnNativeCheckTicker);
            CloseAd();
            base.Dispose();
        }

        public void Reuse()
        {
            Timers.inst.Remove(OnNativeCheckTicker);
            // Only natively placed ads are released. A custom-UI ad is kept.
            if (_nativeWrapper != null && !_nativeWrapper.UseCustomUI())
                CloseAd();
        }

        public void ShowAd(bool inPictureList = true)
        {
            // Page 2 is selected only in the picture list. Otherwise the controller is left as it
            // is.
            if (inPictureList)
                ctrlState.selectedIndex = 2;

            // Repeat 0 makes the timer fire every 10 seconds until it is removed. Each tick calls
            // InitAd, which returns at once after a unit arrives.
            Timers.inst.Add(10f, 0, OnNativeCheckTicker);
            // Make the first attempt now rather than waiting for the first tick.
            InitAd();
        }

        public void CloseAd()
        {
            Timers.inst.Remove(OnNativeCheckTicker);
            if (_nativeWrapper != null)
            {
                _nativeWrapper.Dispose();
                _nativeWrapper = null;
            }
            _fbNative = null;
            if (_wrapper != null)
            {
                _wrapper.Dispose();
                _wrapper = null;
            }
        }

        private void InitAd()
        {
            if (_nativeWrapper != null)
                return;

            // If no ad is ready, request a load and let the next tick try again.
            if (!ADTrader.inst.IsAvaiable(AdSceneName.SCN_NATIVE_CAMOUFLAGE))
            {
                ADTrader.inst.Load(AdSceneName.SCN_NATIVE_CAMOUFLAGE);
                return;
            }
            ADTrader.inst.ShowNative(AdSceneName.SCN_NATIVE_CAMOUFLAGE, OnShowNative);
        }

        private void OnShowNative(INativeWrapper unit)
        {
            // A null unit is ignored. The ticker keeps retrying.
            if (unit == null)
                return;

            // Stored before branching, because both display paths read _nativeWrapper.
            _nativeWrapper = unit;
            if (unit.UseCustomUI())
                ShowFBNative();
            else
                AdaptNativeWrapper();
        }

        private void ShowFBNative()
        {
            GameObject go = GenAdItem();
            if (go == null)
            {
                Debug.Log("create ad panel fail");
                return;
            }

            _fbNative = go.GetComponentInChildren<FBNativeAd>();
            // The wrapper is created once and then kept until CloseAd.
            if (_wrapper == null)
            {
                _wrapper = new GoWrapper(go);
                adCanvs.SetNativeObject(_wrapper);
            }

            _fbNative.Show(_nativeWrapper);
        }

        private void AdaptNativeWrapper()
        {
            // Convert the placeholder's position to native DP. World position goes to screen, then
            // to native screen coordinates, is divided by ResolutionRatio and shifted right by
            // ScreenCutoutSize. With ratio 2 and cutout 0, (400, 800) becomes (200, 400).
            Vector3 pos = AdCamera.CvtPos2Screen(adDPIFullFit.displayObject.cachedTransform.position);
            pos = UnitCvtUtil.UnityScreenPos2Native(pos);
            pos /= GlobalDef.ResolutionRatio;
            pos.x += GlobalDef.ScreenCutoutSize;
            // The size includes this item's scale and goes through the same pixel, ratio and DP
            // conversion as the position.
            Vector2 wh = UnitCvtUtil.FairyGUISize2ActualPix(new Vector2(adDPIFullFit.width * scaleX, adDPIFullFit.height * scaleY));
            wh /= GlobalDef.ResolutionRatio;
            Vector2Int posDP = UnitCvtUtil.Size2DP(pos);
            Vector2Int sizeDP = UnitCvtUtil.Size2DP(wh);
            _nativeWrapper.Show(posDP.x, posDP.y, sizeDP.x, sizeDP.y, NATIVE_STYLE.SMALL);
        }

        private void OnNativeCheckTicker(object param)
        {
            InitAd();
        }

        private static GameObject GenAdItem()
        {
            if (_prefabAd == null)
                _prefabAd = Resources.Load<GameObject>("Prefabs/NativeAdItem");
            return GameObject.Instantiate(_prefabAd);
        }
    }
}
