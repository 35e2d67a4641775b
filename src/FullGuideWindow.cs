/*
 * Non-modal full-screen overlay that points the player at a target object for one guide step. On
 * show, DRAG and ROTATE get a piece-operation hint and every other type gets a tip bubble, each
 * placed at the target's position converted into this window's space. A touch listener on the
 * shared root finishes the free pack guide.
 */
using DG.Tweening;
using FairyGUI;
using UnityEngine;
using UI.Lobby;

public class FullGuideWindow : WindowExtend {
    private UIFullGuideFrame _frmGuide;
    private UIGuidePopCom _comGuideBubble;
    private UIGuidePieceOp _comGuidePiece;

    private GUIDE_TYPE _type;
    private GObject _objGuidePos;

    public FullGuideWindow( GUIDE_TYPE type, GObject objGuidePos ) {
        this.useModal = false;
        this.fitType = FitScreen.FullScreen;
        this._type = type;
        this._objGuidePos = objGuidePos;
        this.closeWhenClickModal = false;
    }

    public override void Dispose() {
        GRoot.inst.root.onTouchBegin.Remove(this.OnStageTouched);
        base.Dispose();
    }

    public GUIDE_TYPE guideType {
        get { return this._type; }
    }

    protected override void OnInit () {
		base.OnInit ();
        this._frmGuide = this.contentPane as UIFullGuideFrame;
        this.InitView();
        this.InitControl();
    }

    protected override void OnShown() {
        base.OnShown();
        if (this._type == GUIDE_TYPE.DRAG || this._type == GUIDE_TYPE.ROTATE) {
            this.ShowPieceOp();
        }
        else {
            this.ShowGuideBubble();
        }
    }

    private void InitView() {
        // Removes the frame's gpPioneer child and, with true, disposes it.
        this._frmGuide.RemoveChild(this._frmGuide.gpPioneer, true);
    }

    private void InitControl() {
        // The listener goes on the shared root, so any touch anywhere finishes the free pack
        // guide. The handler is removed in Dispose.
        GRoot.inst.root.onTouchBegin.Add(this.OnStageTouched);
    }

    private void OnStageTouched(EventContext context) {
        if (this._type == GUIDE_TYPE.FREE_PACK_CLICK) {
            GuideUtil.FinishPackGuide();
        }
    }

    private void ShowGuideBubble() {
        this._comGuideBubble = UIGuidePopCom.CreateInstance();
        // The bubble uses direction 1 only for the start-jigsaw step and 0 for every other step.
        this._comGuideBubble.SetDirection(this._type == GUIDE_TYPE.START_JIGSAW_CLICK ? 1 : 0);
        this.AddChild(this._comGuideBubble);
        Vector2 vPosBubble = this.PosBubble2Local();
        this._comGuideBubble.ShowTips(vPosBubble.x, vPosBubble.y, GuideUtil.Type2Tips(this._type));
    }

    private void ShowPieceOp() {
        this._comGuidePiece = UIGuidePieceOp.CreateInstance();
        // Passes true for DRAG and false for ROTATE.
        this._comGuidePiece.SetType(this._type == GUIDE_TYPE.DRAG);
        this.AddChild(this._comGuidePiece);
        Vector2 vPosBubble = this.PosBubble2Local();
        this._comGuidePiece.ShowTips(vPosBubble.x, vPosBubble.y);
    }

    private Vector2 PosBubble2Local() {
        // Without a target, or a parent to convert from, the hint goes to the window origin.
        if ((null == this._objGuidePos) || (null == this._objGuidePos.parent)) {
            return Vector2.zero;
        }
        // xy is in the parent's coordinates, so it goes to global space through the parent and
        // then into this window's local space.
        Vector2 vPosBubble = this._objGuidePos.parent.LocalToGlobal(this._objGuidePos.xy);
        return this.GlobalToLocal(vPosBubble);
    }
}
