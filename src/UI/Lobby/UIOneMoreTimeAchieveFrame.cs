/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.Lobby
{
    /// <summary>
    /// Panel made of a background, reward, coin and unlock-tip texts, and close and confirm
    /// buttons. It has no behaviour of its own, so any code that fills the text or handles the
    /// buttons works through these public fields.
    /// </summary>
    public class UIOneMoreTimeAchieveFrame : GComponent
    {
        public UIWindowBgImg bgCommon;
        public GButton btnClose;
        public GTextField lblReward;
        public GTextField lblCoinCnt;
        public GTextField lblUnlockTips;
        public GButton btnConfirm;
        public const string URL = "ui://37b09f24p334wdc";

        public static UIOneMoreTimeAchieveFrame CreateInstance()
        {
            return (UIOneMoreTimeAchieveFrame)UIPackage.CreateObject("Lobby", "OneMoreTimeAchieveFrame");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Children are found by name. A missing name leaves its field null, and a child of
            // another type makes the cast throw.
            bgCommon = (UIWindowBgImg)GetChild("bgCommon");
            btnClose = (GButton)GetChild("btnClose");
            lblReward = (GTextField)GetChild("lblReward");
            lblCoinCnt = (GTextField)GetChild("lblCoinCnt");
            lblUnlockTips = (GTextField)GetChild("lblUnlockTips");
            btnConfirm = (GButton)GetChild("btnConfirm");
        }
    }
}
