/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using System.Collections.Generic;
using FairyGUI;
using FairyGUI.Utils;

namespace UI.Lobby
{
    /// <summary>
    /// List of the normal themes beside the lobby wall; the theme in view is marked, and choosing
    /// one asks the scroll probe to bring its row into view.
    /// </summary>
    public class UIThemeListFrame : GComponent
    {
        public GList lstTheme;
        public const string URL = "ui://37b09f24lbthlst";

        private List<int> _lstThemeId = new List<int>();

        public static UIThemeListFrame CreateInstance()
        {
            return (UIThemeListFrame)UIPackage.CreateObject("Lobby", "ThemeListFrame");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            lstTheme = (GList)GetChild("lstTheme");
        }

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();

            lstTheme.itemRenderer = OnThemeRender;
            lstTheme.onClickItem.Add(OnThemeClick);
            Message.AddListener(MsgType.LOBBY_THEME_SLT_CHANGE, OnThemeSltChange);
        }

        public override void Dispose()
        {
            Message.RemoveListener(MsgType.LOBBY_THEME_SLT_CHANGE, OnThemeSltChange);
            base.Dispose();
        }

        public void InitThemes()
        {
            _lstThemeId = GameModel.inst.lstNormalThemes;
            lstTheme.numItems = _lstThemeId.Count;
        }

        private void OnThemeRender(int index, GObject item)
        {
            ThemeInfo info = GameModel.inst.FetchThemeInfo(_lstThemeId[index]);
            item.text = info == null ? string.Empty : info.name;
            // Page 1 marks the theme whose row is in view.
            UIThemeIcon icon = (UIThemeIcon)(item as GComponent).GetChild("comIcon");
            icon.ctrlState.selectedIndex = _lstThemeId[index] == UILobbyScrollProbe.sltThemeId ? 1 : 0;
        }

        private void OnThemeSltChange(object obj)
        {
            lstTheme.numItems = _lstThemeId.Count;
            int idx = _lstThemeId.IndexOf(UILobbyScrollProbe.sltThemeId);
            if (idx != -1)
                lstTheme.ScrollToView(idx, true);
        }

        private void OnThemeClick(EventContext context)
        {
            int idx = lstTheme.GetChildIndex(context.data as GObject);
            if (idx < 0 || idx >= _lstThemeId.Count)
                return;
            SoundCache.Play(SoundCache.click);
            Message.Send(MsgType.LOBBY_MANUAL_SLT_THEME, _lstThemeId[idx]);
        }
    }
}
