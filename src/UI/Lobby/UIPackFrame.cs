/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.Lobby
{
    /// <summary>
    /// Frame that groups a background, a pack list, a title bar and fade-in and fade-out
    /// transitions. It has no logic of its own.
    /// </summary>
    public class UIPackFrame : GComponent
    {
        public GComponent imgBg;
        public UIPackList comPackList;
        public UIGameTitleBar comTitleBar;
        public Transition tlFadeIn;
        public Transition tlFadeOut;
        public const string URL = "ui://37b09f24ijwfwfb";

        public static UIPackFrame CreateInstance()
        {
            return (UIPackFrame)UIPackage.CreateObject("Lobby", "PackFrame");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            imgBg = (GComponent)GetChild("imgBg");
            comPackList = (UIPackList)GetChild("comPackList");
            comTitleBar = (UIGameTitleBar)GetChild("comTitleBar");
            // Transitions are found by name and are null if the package lacks them.
            tlFadeIn = GetTransition("tlFadeIn");
            tlFadeOut = GetTransition("tlFadeOut");
        }
    }
}
