/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.Lobby
{
    /// <summary>
    /// Holder of the pack GList; items are filled by its users.
    /// </summary>
    public class UIPackList : GComponent
    {
        public GList lstPack;
        public const string URL = "ui://37b09f24ijwfwfe";

        public static UIPackList CreateInstance()
        {
            return (UIPackList)UIPackage.CreateObject("Lobby", "PackList");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            lstPack = (GList)GetChild("lstPack");
        }
    }
}
