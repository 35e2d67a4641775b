/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.Lobby
{
    /// <summary>
    /// Badge whose page depends on a pack id. Page 1 marks NEW or new packages, and page 0 is used
    /// for everything else.
    /// </summary>
    public class UIPackItemMark : GComponent
    {
        public Controller ctrlState;
        public const string URL = "ui://37b09f24g4lawgv";

        private int _packId;

        public static UIPackItemMark CreateInstance()
        {
            return (UIPackItemMark)UIPackage.CreateObject("Lobby", "PackItemMark");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            ctrlState = GetController("ctrlState");
        }

        public void InitInfo(int packId)
        {
            _packId = packId;
            RefreshInfo();
        }

        private void RefreshInfo()
        {
            // This is checked before the zero-or-negative test below, which would otherwise send
            // -101 to page 0.
            if (_packId == -101) // NEW
            {
                ctrlState.selectedIndex = 1;
                return;
            }

            // Other zero or negative ids are never looked up and always get page 0.
            if (_packId <= 0)
            {
                ctrlState.selectedIndex = 0;
                return;
            }

            PackageInfo info = GameModel.inst.FetchPackageInfo(_packId);
            if (info == null)
            {
                ctrlState.selectedIndex = 0;
                return;
            }

            // A found package with isNew set selects page 1. For example, pack 7 flagged new shows
            // page 1, and unflagged it shows page 0.
            if (info.isNew)
            {
                ctrlState.selectedIndex = 1;
                return;
            }

            ctrlState.selectedIndex = 0;
        }
    }
}
