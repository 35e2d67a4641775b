/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.Lobby
{
    /// <summary>
    /// Coin popup from the "Lobby" package with a coin count label, a close button and a confirm
    /// button; this class only binds the children, and their behaviour is set up elsewhere.
    /// </summary>
    public class UIAchieveCoinFrame : GComponent
    {
        public GTextField lblCoinCnt;
        public GButton btnClose;
        public GButton btnConfirm;
        public const string URL = "ui://37b09f24stacfrm";

        public static UIAchieveCoinFrame CreateInstance()
        {
            return (UIAchieveCoinFrame)UIPackage.CreateObject("Lobby", "AchieveCoinFrame");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // A missing child makes GetChild return null, so the field stays null instead of the
            // cast failing.
            lblCoinCnt = (GTextField)GetChild("lblCoinCnt");
            btnClose = (GButton)GetChild("btnClose");
            btnConfirm = (GButton)GetChild("btnConfirm");
        }
    }
}
