/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace UI.Preload
{
    /// <summary>
    /// Loading screen with its loading transition.
    /// </summary>
    public class UIPreloadFrame : GComponent
    {
        public Transition tlLoading;
        public const string URL = "ui://9prl0000lbprfrm";

        public static UIPreloadFrame CreateInstance()
        {
            return (UIPreloadFrame)UIPackage.CreateObject("Preload", "PreloadFrame");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            tlLoading = GetTransition("tlLoading");
        }
    }
}
