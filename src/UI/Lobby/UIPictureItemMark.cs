/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using System;
using FairyGUI;
using FairyGUI.Utils;

namespace UI.Lobby
{
    /// <summary>
    /// Badge of a picture tile: page 1 for a picture of the new pack, 2 for an editor's pick, 0
    /// for none. A wall of new or editor pictures ignores its own badge.
    /// </summary>
    public class UIPictureItemMark : GComponent
    {
        public Controller ctrlState;
        public const string URL = "ui://37b09f24lbpcmrk";

        private bool _ignoreNew;
        private bool _ignoreEditor;

        public static UIPictureItemMark CreateInstance()
        {
            return (UIPictureItemMark)UIPackage.CreateObject("Lobby", "PictureItemMark");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            ctrlState = GetController("ctrlState");
        }

        public void InitUIIgnore(bool ignoreNew, bool ignoreEditor)
        {
            _ignoreNew = ignoreNew;
            _ignoreEditor = ignoreEditor;
        }

        public void InitInfo(int pictureId)
        {
            if (!_ignoreNew && InVirtualPack(-101, pictureId))
                ctrlState.selectedIndex = 1;
            else if (!_ignoreEditor && InVirtualPack(-102, pictureId))
                ctrlState.selectedIndex = 2;
            else
                ctrlState.selectedIndex = 0;
        }

        private static bool InVirtualPack(int packId, int pictureId)
        {
            PackageInfo info = GameModel.inst.FetchPackageInfo(packId);
            return info != null && info.arrPictureId != null && Array.IndexOf(info.arrPictureId, pictureId) != -1;
        }
    }
}
