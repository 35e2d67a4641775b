/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.Lobby
{
    /// <summary>
    /// The discount badge on a subscription plan button.
    /// </summary>
    public class UIVIPOffSub : GComponent
    {
        public const string URL = "ui://37b09f24stvipof";

        public static UIVIPOffSub CreateInstance()
        {
            return (UIVIPOffSub)UIPackage.CreateObject("Lobby", "VIPOffSub");
        }
    }
}
