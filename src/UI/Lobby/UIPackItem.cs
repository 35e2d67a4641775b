/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.Lobby
{
    /// <summary>
    /// Tile for one real package. InitPackInfo loads its info and draws it, and a click logs
    /// analytics and opens that package's picture window.
    /// </summary>
    public class UIPackItem : GComponent
    {
        public GComponent comPackIcon;
        public GImage imgMask;
        public GTextField lblPackName;
        public UIPackItemMark comMark;
        public UIPictureScreenProbe comProbe;
        public const string URL = "ui://37b09f24sb22wez";

        /// <summary>
        /// Null until InitPackInfo finds the package. RefreshInfo and the click handler do nothing
        /// while it is null.
        /// </summary>
        private PackageInfo _info;

        private int _themeId;
        private int _idx;
        private int _posScreen;

        public static UIPackItem CreateInstance()
        {
            return (UIPackItem)UIPackage.CreateObject("Lobby", "PackItem");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            comPackIcon = (GComponent)GetChild("comPackIcon");
            imgMask = (GImage)GetChild("imgMask");
            lblPackName = (GTextField)GetChild("lblPackName");
            comMark = (UIPackItemMark)GetChild("comMark");
            comProbe = (UIPictureScreenProbe)GetChild("comProbe");
        }

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();

            onClick.Add(OnItemClick);
        }

        public override void Dispose()
        {
            _info = null;
            base.Dispose();
        }

        internal void InitPackInfo(int packId, int theme, int idx, int pos)
        {
            // Re-initialising with the same pack id returns early, so the theme, index and
            // position are not updated then.
            if (_info != null && _info.id == packId)
                return;

            // If the lookup returns null, the other fields are still stored and RefreshInfo
            // returns without drawing.
            _info = GameModel.inst.FetchPackageInfo(packId);
            _themeId = theme;
            _idx = idx;
            _posScreen = pos;
            RefreshInfo();
        }

        private void RefreshInfo()
        {
            if (_info == null)
                return;
            comPackIcon.icon = _info.icon;
            lblPackName.text = _info.name;
            comMark.InitInfo(_info.id);
            // The probe receives the theme, index and screen position used for screen tracking.
            comProbe.ResetPack(_info.id, _themeId, _idx, _posScreen);
        }

        private void OnItemClick(EventContext context)
        {
            // The click sound plays even when no package is loaded.
            SoundCache.Play(SoundCache.click);

            if (_info == null)
                return;

            AnalysticsUtil.CollectPackSlt(_info.id, _themeId, _idx, GameSltInfo.CurScreenName,
                comProbe.InHomePage ? comProbe.ScreenPos : _idx);

            // The selection is stored before the window opens.
            GameSltInfo.CurSltPackId = _info.id;
            WindowManager.Open(WindowId.PICTURE_OP, _info.id);
        }
    }
}
