/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using System.Collections.Generic;

namespace UI.Lobby
{
    /// <summary>
    /// Lobby tile for one of the player's own collection entries. Init sets the kind in _type,
    /// RefreshInfo draws the icon and label for that kind, and a click opens a window chosen by the
    /// kind. Through IGuideTgt the tile also serves as a guide target.
    /// </summary>
    public class UIMineItem : GComponent, IGuideTgt
    {
        /// <summary>
        /// Page 0 is the default look. RefreshInfo switches to page 1 only for VIP.
        /// </summary>
        public Controller ctrlState;
        public GGraph pgGuidePos;
        public GComponent comPackIcon;
        public GImage imgMask;
        public GTextField lblPackName;
        public UIEditorIcon iconEditor;
        public UIPackItemMark comMark;
        public UIPictureScreenProbe comProbe;
        public const string URL = "ui://37b09f24ijwfwfl";

        /// <summary>
        /// Set by Init. It picks the branch in RefreshInfo and OnItemClick, decides guideType, and
        /// filters icon refresh messages.
        /// </summary>
        private MINE_THEME_ITEM _type;
        /// <summary>
        /// Not set here. On click it is passed to analytics twice, as the index and as the screen
        /// position.
        /// </summary>
        public int idx;

        public static UIMineItem CreateInstance()
        {
            return (UIMineItem)UIPackage.CreateObject("Lobby", "MineItem");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            ctrlState = GetController("ctrlState");
            pgGuidePos = (GGraph)GetChild("pgGuidePos");
            comPackIcon = (GComponent)GetChild("comPackIcon");
            imgMask = (GImage)GetChild("imgMask");
            lblPackName = (GTextField)GetChild("lblPackName");
            iconEditor = (UIEditorIcon)GetChild("iconEditor");
            comMark = (UIPackItemMark)GetChild("comMark");
            comProbe = (UIPictureScreenProbe)GetChild("comProbe");
        }

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();

            // The message listener added below is paired with the RemoveListener in Dispose, so a
            // disposed tile is no longer refreshed.
            onClick.Add(OnItemClick);
            comProbe.InHomePage = true;
            comProbe.ResetMine();
            Message.AddListener(MsgType.LOBBY_BRIEF_ICON_REFRESH, OnIconRefresh);
        }

        public override void Dispose()
        {
            Message.RemoveListener(MsgType.LOBBY_BRIEF_ICON_REFRESH, OnIconRefresh);
            base.Dispose();
        }

        public GObject objGuidePos
        {
            get { return pgGuidePos; }
        }

        public GUIDE_TYPE guideType
        {
            get
            {
                // Only FREE tiles report the free-pack click guide. Every other kind reports NONE.
                if (_type == MINE_THEME_ITEM.FREE)
                    return GUIDE_TYPE.FREE_PACK_CLICK;
                else
                    return GUIDE_TYPE.NONE;
            }
        }

        private void OnIconRefresh(object obj)
        {
            // The message payload is cast to MINE_THEME_ITEM. Only a message for this tile's own
            // kind redraws it, so a FREE refresh leaves a GOING tile untouched.
            MINE_THEME_ITEM type = (MINE_THEME_ITEM)obj;
            if (_type != type)
                return;
            RefreshInfo();
        }

        internal void Init(MINE_THEME_ITEM type)
        {
            _type = type;
            RefreshInfo();
            // The guide is tried after _type is set, so guideType already reflects the new kind.
            GuideUtil.TryGuidePack(this);
        }

        private void RefreshInfo()
        {
            // Reset the mark, the editor badge and the controller before the switch. A tile can be
            // redrawn, and each case overrides only what it needs, so EDITOR is the only kind that
            // ends with iconEditor visible.
            comMark.ctrlState.selectedIndex = 0;
            iconEditor.visible = false;
            ctrlState.SetSelectedIndex(0);

            switch (_type)
            {
                case MINE_THEME_ITEM.GOING:
                    comPackIcon.icon = FetchLastGoingIcon();
                    lblPackName.text = GameText.TIPS_25;
                    break;
                case MINE_THEME_ITEM.FREE:
                    comPackIcon.icon = FetchFreeIcon();
                    lblPackName.text = GameText.TIPS_26;
                    // FREE sets mark page 3 directly instead of going through InitInfo.
                    comMark.ctrlState.selectedIndex = 3;
                    break;
                case MINE_THEME_ITEM.NEW:
                    // NEW draws a random picture from virtual package -101 and falls back to the
                    // configured newIcon. InitInfo(-101) selects mark page 1.
                    comPackIcon.icon = FetchVirtualIcon(-101, GameModel.inst.CfgJsw.newIcon);
                    comMark.InitInfo(-101);
                    lblPackName.text = GameText.TIPS_27;
                    break;
                case MINE_THEME_ITEM.EDITOR:
                    // EDITOR uses virtual package -102, with rcmdIcon as the fallback.
                    comPackIcon.icon = FetchVirtualIcon(-102, GameModel.inst.CfgJsw.rcmdIcon);
                    iconEditor.visible = true;
                    lblPackName.text = GameText.TIPS_28;
                    break;
                case MINE_THEME_ITEM.FINISHED:
                    comPackIcon.icon = FetchFinishedIcon();
                    lblPackName.text = GameText.TIPS_29;
                    break;
                case MINE_THEME_ITEM.VIP:
                    // VIP sets no icon here. It only switches to controller page 1 and sets the
                    // label.
                    ctrlState.SetSelectedIndex(1);
                    lblPackName.text = GameText.TIPS_32;
                    break;
                case MINE_THEME_ITEM.BILLBOARD:
                    comPackIcon.icon = BillboardUtil.RdmFetchBillboardIcon();
                    lblPackName.text = BillboardUtil.FetchBillboardTitleName();
                    break;
            }
        }

        private void OnItemClick(EventContext context)
        {
            // 清理上次选择的主题信息
            GameSltInfo.CurSltThemeInfo = null;
            SoundCache.Play(SoundCache.click);

            // Each non-early-return case stores a negative virtual pack id in CurSltPackId before
            // opening its window. The analytics call at the end reads that id.
            switch (_type)
            {
                case MINE_THEME_ITEM.FREE:
                    GameSltInfo.CurSltPackId = -105;
                    WindowManager.Open(WindowId.PICTURE_OP, GameModel.inst.lstFreeInitPictures, lblPackName.text);
                    break;
                case MINE_THEME_ITEM.GOING:
                    GameSltInfo.CurSltPackId = -104;
                    WindowManager.Open(WindowId.PICTURE_WALL, _type);
                    break;
                case MINE_THEME_ITEM.FINISHED:
                    GameSltInfo.CurSltPackId = -106;
                    WindowManager.Open(WindowId.PICTURE_WALL, _type);
                    break;
                case MINE_THEME_ITEM.NEW:
                    GameSltInfo.CurSltPackId = -101;
                    WindowManager.Open(WindowId.PICTURE_WALL, _type);
                    break;
                case MINE_THEME_ITEM.EDITOR:
                    GameSltInfo.CurSltPackId = -102;
                    WindowManager.Open(WindowId.PICTURE_WALL, _type);
                    break;
                case MINE_THEME_ITEM.VIP:
                    // VIP, BILLBOARD and unknown kinds return, so they skip the analytics call
                    // below.
                    WindowManager.Open(WindowId.SUBSCRIPTION, SUB_OP_TYPE.MINE);
                    return;
                case MINE_THEME_ITEM.BILLBOARD:
                    // This sets the billboard's theme info after the reset at the top of the
                    // method, so it survives.
                    GameSltInfo.CurSltThemeInfo = BillboardUtil.FetchBillboard1stThemeInfo;
                    GameSltInfo.CurSltPackId = BillboardUtil.FetchBillboard1stPackId;
                    WindowManager.Open(WindowId.PICTURE_OP, BillboardUtil.FetchBillboardPictures(), lblPackName.text);
                    return;
                default:
                    return;
            }

            // Reached only for FREE, GOING, FINISHED, NEW and EDITOR.
            AnalysticsUtil.CollectPackSlt(GameSltInfo.CurSltPackId, 0, idx, GameSltInfo.CurScreenName, idx);
        }

        private static string FetchFreeIcon()
        {
            GameModel model = GameModel.inst;
            // A null or empty free list logs a code exception and yields an empty icon string.
            if (model.lstFreeInitPictures == null || model.lstFreeInitPictures.Count < 1)
            {
                AnalysticsUtil.OnCodeException("FetchFreeIcon while the lst count is 0");
                return string.Empty;
            }

            // The integer Random.Range excludes its upper bound, so Count 5 picks an index from 0
            // to 4.
            int sltIdx = Random.Range(0, model.lstFreeInitPictures.Count);

            int pictureId = model.lstFreeInitPictures[sltIdx];
            PictureInfo info = model.FetchPictureInfo(pictureId);
            return GameDataUtil.IconPicker(info, false);
        }

        private static string FetchLastGoingIcon()
        {
            GameModel model = GameModel.inst;
            List<int> lst = model.FetchGoingPictures();
            // With a null or empty going list, the id stays -1 and is still looked up.
            int pictureId = -1;
            if (lst != null && lst.Count > 0)
                pictureId = lst[0];
            PictureInfo info = model.FetchPictureInfo(pictureId);
            return GameDataUtil.IconPicker(info, false);
        }

        /// <summary>
        /// Picks a random picture of the virtual package. It returns defValue when the package is
        /// missing, has no pictures, or the picked picture has no info.
        /// </summary>
        private static string FetchVirtualIcon(int virtualId, string defValue)
        {
            GameModel model = GameModel.inst;
            PackageInfo info = model.FetchPackageInfo(virtualId);
            PictureInfo picInfo = null;

            if (info != null && info.arrPictureId != null && info.arrPictureId.Length > 0)
            {
                int picId = info.arrPictureId[Random.Range(0, info.arrPictureId.Length)];
                picInfo = model.FetchPictureInfo(picId);
            }

            if (picInfo == null)
                return defValue;
            return GameDataUtil.IconPicker(picInfo, false);
        }

        private static string FetchFinishedIcon()
        {
            RecordModel rm = RecordModel.inst;
            // Returns the icon field of the first passed id that has picture info. It returns null
            // when the list is null or empty or no id resolves.
            List<int> lst = rm.FetchPassList();
            if (lst == null || lst.Count == 0)
                return null;

            foreach (int id in lst)
            {
                PictureInfo info = GameModel.inst.FetchPictureInfo(id);
                if (info == null)
                    continue;
                return info.icon;
            }

            return null;
        }
    }
}
