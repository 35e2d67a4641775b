using FairyGUI;
using FairyGUI.Utils;

namespace UI.Lobby
{
    /// <summary>
    /// Guide text bubble from the "Lobby" package; ctrlDir page 0 shows the bubble below its target,
    /// page 1 above it.
    /// </summary>
    public partial class UIGuidePopCom : GComponent
    {
        public Controller ctrlDir;
        public GTextField lblTips;
        public Transition tlShow;
        public const string URL = "ui://37b09f24msgdpop";

        public static UIGuidePopCom CreateInstance()
        {
            return (UIGuidePopCom)UIPackage.CreateObject("Lobby", "GuidePopCom");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            ctrlDir = GetController("ctrlDir");
            lblTips = (GTextField)GetChild("lblTips");
            tlShow = GetTransition("tlShow");
        }

        public void SetDirection(int dir)
        {
            ctrlDir.selectedIndex = dir;
        }

        /// <summary>
        /// Centres the bubble on the target point, below it or (page 1) above it, and plays it in.
        /// </summary>
        public void ShowTips(float x, float y, string text)
        {
            lblTips.text = text;
            SetXY(x - width / 2, ctrlDir.selectedIndex == 1 ? y - height : y);
            tlShow.Play();
        }
    }
}
