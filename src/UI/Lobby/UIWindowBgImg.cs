/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace UI.Lobby
{
    /// <summary>
    /// Common window background.
    /// </summary>
    public class UIWindowBgImg : GComponent
    {
        public const string URL = "ui://37b09f24fwbgimg";

        public static UIWindowBgImg CreateInstance()
        {
            return (UIWindowBgImg)UIPackage.CreateObject("Lobby", "WindowBgImg");
        }
    }
}
