/*
 * Singleton that drives the full guide window from message events. Init registers four listeners
 * once. Show requests open the full guide window, and close requests close it, for click steps
 * only when the open guide matches the requested type. Piece events from gameplay mark the drag
 * and rotate steps done or start the rotate guide. Finished click steps are stored as preference
 * flags set to 1.
 */
using UnityEngine;
using UI.GamePlay;

public class GuideManager {

    private static readonly GuideManager _inst;

    private bool hasInit = false;

    /// <summary>
    /// The static constructor creates the single instance the first time the type is used.
    /// </summary>
    static GuideManager() {
        _inst = new GuideManager();
    }
    private GuideManager() { }

    public static GuideManager inst {
        get { return _inst; }
    }

    public void Init() {
        // Repeat calls return here, so the listeners are registered only once.
        if (this.hasInit) {
            return;
        }
        this.hasInit = true;
        this.InitControl();
    }


    private void InitControl() {
        Message.AddListener(MsgType.LOBBY_SHOW_GUIDE, this.OnShowGuide);
        Message.AddListener(MsgType.LOBBY_CLOSE_GUIDE, this.OnCloseGuide);
        Message.AddListener(MsgType.GAME_PIECE_DROPED, this.OnGamePieceDroped);
        Message.AddListener(MsgType.GAME_PIECE_CLICK_ROTATE, this.OnGamePieceClickRotated);
    }

    private void OnGamePieceClickRotated( object obj ) {
        // Nothing to do when orientation is locked or the rotate guide has already been done once.
        if (GlobalDef.LockOrent || GuideUtil.guideRotateOnce) {
            return;
        }
        FullGuideWindow vFrmGuide = WindowManager.GetWindow(WindowId.FULL_GUIDE) as FullGuideWindow;
        // A rotate tap only counts while the open full guide is the rotate guide.
        if (null != vFrmGuide && vFrmGuide.guideType == GUIDE_TYPE.ROTATE) {
            GuideUtil.OnFinishRotateGuideOnce();
        }
    }

    private void OnGamePieceDroped( object obj ) {
        // The payload must be a JigsawPiece; a piece still in the list is ignored.
        JigsawPiece vPiece = obj as JigsawPiece;
        if (vPiece.InList) {
            return;
        }
        // Any drop outside the list finishes the drag guide, before the rotation checks run.
        GuideUtil.OnFinishDragGuideOnce();
        if (GlobalDef.LockOrent || GuideUtil.guideRotateOnce) {
            return;
        }
        // A piece dropped in any orientation other than NORMAL starts the rotate guide at the play
        // bar's guide position.
        if (vPiece._curOrient != JigsawOrientaion.NORMAL) {
            GuideUtil.TryGuideRotate(UIPlayOpBar.objGuidePos);
        }
    }

    private void OnShowGuide(object obj) {
        IGuideTgt vTgt = obj as IGuideTgt;
        // Payloads that do not implement IGuideTgt are ignored.
        if (null == vTgt) {
            return;
        }
        WindowManager.Open(WindowId.FULL_GUIDE, vTgt.guideType, vTgt.objGuidePos);
    }

    private void OnCloseGuide( object obj ) {
        // The payload is unboxed as GUIDE_TYPE, so it must be that enum.
        GUIDE_TYPE vGuideType = (GUIDE_TYPE)obj;
        switch (vGuideType) {
            case GUIDE_TYPE.NONE:
                // NONE closes whatever full guide is open, without checking its type.
                WindowManager.Close(WindowId.FULL_GUIDE, false);
                break;
            case GUIDE_TYPE.FREE_PACK_CLICK:
                FullGuideWindow vFrmGuide = WindowManager.GetWindow(WindowId.FULL_GUIDE) as FullGuideWindow;
                if (null != vFrmGuide && vFrmGuide.guideType == vGuideType) {
                    // The flag is written only when the open guide is this step, so a close
                    // request for another step changes nothing.
                    PlayerPrefs.SetInt("guide_pack_click", 1);
                    WindowManager.Close(WindowId.FULL_GUIDE, false);
                }
                break;
            case GUIDE_TYPE.PICTURE_CLICK:
                vFrmGuide = WindowManager.GetWindow(WindowId.FULL_GUIDE) as FullGuideWindow;
                if (null != vFrmGuide && vFrmGuide.guideType == vGuideType) {
                    PlayerPrefs.SetInt("guide_picture_click", 1);
                    WindowManager.Close(WindowId.FULL_GUIDE, false);
                }
                break;
            case GUIDE_TYPE.START_JIGSAW_CLICK:
                vFrmGuide = WindowManager.GetWindow(WindowId.FULL_GUIDE) as FullGuideWindow;
                if (null != vFrmGuide && vFrmGuide.guideType == vGuideType) {
                    PlayerPrefs.SetInt("guide_start_click", 1);
                    WindowManager.Close(WindowId.FULL_GUIDE, false);
                }
                break;
            case GUIDE_TYPE.DRAG:
            // Drag and rotate close on a match but store no flag here.
            case GUIDE_TYPE.ROTATE:
                vFrmGuide = WindowManager.GetWindow(WindowId.FULL_GUIDE) as FullGuideWindow;
                if (null != vFrmGuide && vFrmGuide.guideType == vGuideType) {
                    WindowManager.Close(WindowId.FULL_GUIDE, false);
                }
                break;
            default:
                break;
        }
    }
}
