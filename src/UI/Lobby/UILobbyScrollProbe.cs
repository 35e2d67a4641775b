/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.Lobby
{
    /// <summary>
    /// Marker at the top of the lobby wall: the theme row under it is the selected theme, and a
    /// theme chosen in the theme list is scrolled to it.
    /// </summary>
    public class UILobbyScrollProbe : GComponent
    {
        public const string URL = "ui://37b09f24lbscprb";

        public static UILobbyScrollProbe inst { get; private set; }

        /// <summary>
        /// Theme of the row under the probe; -1 while no theme row is there.
        /// </summary>
        public static int sltThemeId = -1;

        private float _lastPosY = -1;

        public static UILobbyScrollProbe CreateInstance()
        {
            return (UILobbyScrollProbe)UIPackage.CreateObject("Lobby", "LobbyScrollProbe");
        }

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();

            inst = this;
            Message.AddListener(MsgType.LOBBY_MANUAL_SLT_THEME, OnManualSltTheme);
            Timers.inst.Add(0.2f, 0, OnCheckTicker);
        }

        public override void Dispose()
        {
            Timers.inst.Remove(OnCheckTicker);
            Message.RemoveListener(MsgType.LOBBY_MANUAL_SLT_THEME, OnManualSltTheme);
            if (inst == this)
                inst = null;
            base.Dispose();
        }

        public void ManualScroll2Top()
        {
            GList lst = FetchWall();
            lst.scrollPane.ScrollTop(true);
            _lastPosY = lst.scrollPane.posY;
            UpdateSltTheme(FetchThemeUnderProbe(lst));
        }

        private GList FetchWall()
        {
            return (parent as UIThemeFrame).comPacksWall.lstPacks;
        }

        /// <summary>
        /// The theme under the probe is looked up again only after the wall has scrolled.
        /// </summary>
        private void OnCheckTicker(object param)
        {
            GList lst = FetchWall();
            if (lst.scrollPane.posY == _lastPosY)
                return;
            _lastPosY = lst.scrollPane.posY;
            UpdateSltTheme(FetchThemeUnderProbe(lst));
        }

        private void OnManualSltTheme(object obj)
        {
            int themeId = (int)obj;
            GList lst = FetchWall();
            for (int i = 0; i < lst.numChildren; i++)
            {
                ILobbyScrollItem item = lst.GetChildAt(i) as ILobbyScrollItem;
                if (item == null || item.themeId != themeId)
                    continue;
                lst.ScrollToView(i, true, true);
                _lastPosY = lst.scrollPane.posY;
                UpdateSltTheme(themeId);
                return;
            }
        }

        private int FetchThemeUnderProbe(GList lst)
        {
            float y = LocalToGlobal(Vector2.zero).y;
            for (int i = 0; i < lst.numChildren; i++)
            {
                ILobbyScrollItem item = lst.GetChildAt(i) as ILobbyScrollItem;
                if (item == null)
                    continue;
                Rect rect = item.rectViewPort;
                if (rect.yMin <= y && rect.yMax > y)
                    return item.themeId;
            }
            return -1;
        }

        private static void UpdateSltTheme(int themeId)
        {
            if (sltThemeId == themeId)
                return;
            sltThemeId = themeId;
            Message.Send(MsgType.LOBBY_THEME_SLT_CHANGE, themeId);
        }
    }
}
