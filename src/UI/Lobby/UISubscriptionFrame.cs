/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.Lobby
{
    /// <summary>
    /// Subscription page: page 0 of ctrlState offers the three plans, page 1 shows an active subscription.
    /// </summary>
    public class UISubscriptionFrame : GComponent
    {
        public Controller ctrlState;
        public UISubscprtionBtn btnWeek;
        public UISubscprtionBtn btnMonth;
        public UISubscprtionBtn btnYear;
        public UISubscriptionDecCom comDec;
        public GTextField lblVipTitle;
        public GTextField lblExpire;
        public GButton btnClose;
        public const string URL = "ui://37b09f24stsbfrm";

        public static UISubscriptionFrame CreateInstance()
        {
            return (UISubscriptionFrame)UIPackage.CreateObject("Lobby", "SubscriptionFrame");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            ctrlState = GetController("ctrlState");
            btnWeek = (UISubscprtionBtn)GetChild("btnWeek");
            btnMonth = (UISubscprtionBtn)GetChild("btnMonth");
            btnYear = (UISubscprtionBtn)GetChild("btnYear");
            comDec = (UISubscriptionDecCom)GetChild("comDec");
            lblVipTitle = (GTextField)GetChild("lblVipTitle");
            lblExpire = (GTextField)GetChild("lblExpire");
            btnClose = (GButton)GetChild("btnClose");
        }
    }
}
