using FairyGUI;
using FairyGUI.Utils;

namespace UI.Lobby
{
    /// <summary>
    /// Full-screen guide overlay from the "Lobby" package; FullGuideWindow adds the bubble or the
    /// piece hint and removes the editor-only gpPioneer marker.
    /// </summary>
    public partial class UIFullGuideFrame : GComponent
    {
        public GGraph gpPioneer;
        public const string URL = "ui://37b09f24msfguid";

        public static UIFullGuideFrame CreateInstance()
        {
            return (UIFullGuideFrame)UIPackage.CreateObject("Lobby", "FullGuideFrame");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            gpPioneer = (GGraph)GetChild("gpPioneer");
        }
    }
}
