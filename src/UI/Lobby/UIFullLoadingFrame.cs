/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace UI.Lobby
{
    /// <summary>
    /// Full-screen loading cover with a looping loading animation.
    /// </summary>
    public class UIFullLoadingFrame : GComponent
    {
        public Transition tlLoading;
        public const string URL = "ui://37b09f24fwfullf";

        public static UIFullLoadingFrame CreateInstance()
        {
            return (UIFullLoadingFrame)UIPackage.CreateObject("Lobby", "FullLoadingFrame");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            tlLoading = GetTransition("tlLoading");
        }
    }
}
