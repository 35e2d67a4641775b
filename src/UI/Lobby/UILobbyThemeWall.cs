/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace UI.Lobby
{
    /// <summary>
    /// The home page wall: collection tiles, pack tiles and theme rows in the order the home page lists them.
    /// </summary>
    public class UILobbyThemeWall : GComponent
    {
        public GList lstPacks;
        public const string URL = "ui://37b09f24lbwall0";

        public static UILobbyThemeWall CreateInstance()
        {
            return (UILobbyThemeWall)UIPackage.CreateObject("Lobby", "LobbyThemeWall");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            lstPacks = (GList)GetChild("lstPacks");
        }

        public void Init()
        {
            if (GameModel.inst.lstHomePageItems != null)
                OnHomePageCached(true);
            else
                AsyncGameDataUtil.AsyncCacheHomePage(OnHomePageCached);
        }

        /// <summary>
        /// A failed fetch, or one that returns after the wall is gone, leaves the wall as it is; with
        /// no home page cached either, the player is told that the data failed to load.
        /// </summary>
        private void OnHomePageCached(bool cached)
        {
            if (!isDisposed && GameModel.inst.lstHomePageItems == null)
                WinTool.ShowConfirm(GameText.TIPS_4);
            if (!cached || isDisposed || GameModel.inst.lstHomePageItems == null)
                return;

            lstPacks.RemoveChildren(0, -1, true);
            int idxMine = 0;
            foreach (HomePageLstItem item in GameModel.inst.lstHomePageItems)
            {
                if (item.type == HOME_ITEM_TYPE.MINE)
                {
                    MINE_THEME_ITEM type = (MINE_THEME_ITEM)item.id;
                    if (!ShowMine(type))
                        continue;
                    UIMineItem tile = UIMineItem.CreateInstance();
                    tile.idx = idxMine++;
                    tile.Init(type);
                    lstPacks.AddChild(tile);
                }
                else if (item.type == HOME_ITEM_TYPE.PACK && GameModel.inst.FetchPackageInfo(item.id) != null)
                {
                    UIPackItem tile = UIPackItem.CreateInstance();
                    tile.comProbe.InHomePage = true;
                    lstPacks.AddChild(tile);
                    tile.InitPackInfo(item.id, 0, lstPacks.numChildren - 1, lstPacks.numChildren - 1);
                }
                else if (item.type == HOME_ITEM_TYPE.THEME && GameModel.inst.FetchThemeInfo(item.id) != null)
                {
                    UIThemeDetailItem row = UIThemeDetailItem.CreateInstance();
                    lstPacks.AddChild(row);
                    row.UpdateTheme(item.id);
                }
            }
            UIPictureScreenProbe.SortProbes();
        }

        /// <summary>
        /// The in-progress tile needs a picture in progress; the subscription tile is for
        /// non-subscribers and the billboard, fetched for subscribers only, for subscribers.
        /// </summary>
        private static bool ShowMine(MINE_THEME_ITEM type)
        {
            switch (type)
            {
                case MINE_THEME_ITEM.GOING:
                    return GameModel.inst.HasPictureInGoing();
                case MINE_THEME_ITEM.VIP:
                    return !StoreModel.inst.subscribed;
                case MINE_THEME_ITEM.BILLBOARD:
                    return StoreModel.inst.subscribed && RmtCfg.inst.UseBillboard;
                default:
                    return type != MINE_THEME_ITEM.NONE;
            }
        }
    }
}
