using FairyGUI;
using FairyGUI.Utils;

namespace UI.Lobby
{
    /// <summary>
    /// Piece gesture hint from the "Lobby" package; ctrlType page 0 shows the drag hand, page 1 the
    /// rotate tap, both looping tlLoop.
    /// </summary>
    public partial class UIGuidePieceOp : GComponent
    {
        public Controller ctrlType;
        public Transition tlLoop;
        public const string URL = "ui://37b09f24msgdpce";

        public static UIGuidePieceOp CreateInstance()
        {
            return (UIGuidePieceOp)UIPackage.CreateObject("Lobby", "GuidePieceOp");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            ctrlType = GetController("ctrlType");
            tlLoop = GetTransition("tlLoop");
        }

        public void SetType(bool drag)
        {
            ctrlType.selectedIndex = drag ? 0 : 1;
        }

        public void ShowTips(float x, float y)
        {
            SetXY(x, y);
            tlLoop.Play(-1, 0, null);
        }
    }
}
