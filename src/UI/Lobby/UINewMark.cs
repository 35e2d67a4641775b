/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.Lobby
{
    /// <summary>
    /// Badge whose controller page shows whether something is new.
    /// </summary>
    public class UINewMark : GComponent
    {
        public Controller ctrlState;
        public GTextField lblTips;
        public const string URL = "ui://37b09f24dxcl83";

        public static UINewMark CreateInstance()
        {
            return (UINewMark)UIPackage.CreateObject("Lobby", "NewMark");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            ctrlState = GetController("ctrlState");
            lblTips = (GTextField)GetChild("lblTips");
        }

        public bool isNew
        {
            // Write-only: true selects page 1, false selects page 0.
            set { ctrlState.SetSelectedIndex(value ? 1 : 0); }
        }
    }
}
