/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace UI.Lobby
{
    /// <summary>
    /// Message popup with an OK button.
    /// </summary>
    public class UIConfirmFrame : GComponent
    {
        public GTextField lblMsg;
        public GButton btnConfirm;
        public const string URL = "ui://37b09f24fwcnfrm";

        public static UIConfirmFrame CreateInstance()
        {
            return (UIConfirmFrame)UIPackage.CreateObject("Lobby", "ConfirmFrame");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            lblMsg = (GTextField)GetChild("lblMsg");
            btnConfirm = (GButton)GetChild("btnConfirm");
        }
    }
}
