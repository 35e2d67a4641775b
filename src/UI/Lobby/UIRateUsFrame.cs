/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace UI.Lobby
{
    /// <summary>
    /// Rating prompt: five star buttons (ctrlStar page = stars chosen), rate and later buttons.
    /// </summary>
    public class UIRateUsFrame : GComponent
    {
        public Controller ctrlStar;
        public GButton btnStar1;
        public GButton btnStar2;
        public GButton btnStar3;
        public GButton btnStar4;
        public GButton btnStar5;
        public GButton btnRate;
        public GButton btnLater;
        public const string URL = "ui://37b09f24fwratef";

        public static UIRateUsFrame CreateInstance()
        {
            return (UIRateUsFrame)UIPackage.CreateObject("Lobby", "RateUsFrame");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            ctrlStar = GetController("ctrlStar");
            btnStar1 = (GButton)GetChild("btnStar1");
            btnStar2 = (GButton)GetChild("btnStar2");
            btnStar3 = (GButton)GetChild("btnStar3");
            btnStar4 = (GButton)GetChild("btnStar4");
            btnStar5 = (GButton)GetChild("btnStar5");
            btnRate = (GButton)GetChild("btnRate");
            btnLater = (GButton)GetChild("btnLater");
        }
    }
}
