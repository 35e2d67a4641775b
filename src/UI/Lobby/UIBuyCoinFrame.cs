/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.Lobby
{
    /// <summary>
    /// Shop panel with six store pack cells, one free video cell, a recover button, the title bar
    /// and fade transitions. The cells are UIItemWrapper slots that get their buttons later through
    /// DelayWrap.
    /// </summary>
    public class UIBuyCoinFrame : GComponent
    {
        public UIItemWrapper btnCoin1;
        public UIItemWrapper btnCoin2;
        public UIItemWrapper btnCoin3;
        public UIItemWrapper btnCoin4;
        public UIItemWrapper btnCoin5;
        public UIItemWrapper btnCoin6;
        public UIItemWrapper btnFreeCoin;
        public GButton btnRecover;
        public UIGameTitleBar comTitleBar;
        public Transition FadeIn;
        public Transition FadeOut;
        public const string URL = "ui://37b09f24stbcfrm";

        public static UIBuyCoinFrame CreateInstance()
        {
            return (UIBuyCoinFrame)UIPackage.CreateObject("Lobby", "BuyCoinFrame");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // This cast, and the casts to UIGameTitleBar, need the package to build these children
            // as the extension classes. A child of any other type makes the cast throw, while a
            // missing child leaves the field null.
            btnCoin1 = (UIItemWrapper)GetChild("btnCoin1");
            btnCoin2 = (UIItemWrapper)GetChild("btnCoin2");
            btnCoin3 = (UIItemWrapper)GetChild("btnCoin3");
            btnCoin4 = (UIItemWrapper)GetChild("btnCoin4");
            btnCoin5 = (UIItemWrapper)GetChild("btnCoin5");
            btnCoin6 = (UIItemWrapper)GetChild("btnCoin6");
            btnFreeCoin = (UIItemWrapper)GetChild("btnFreeCoin");
            btnRecover = (GButton)GetChild("btnRecover");
            comTitleBar = (UIGameTitleBar)GetChild("comTitleBar");
            FadeIn = GetTransition("FadeIn");
            FadeOut = GetTransition("FadeOut");
        }
    }
}
