using FairyGUI;
using UnityEngine;

/// <summary>
/// Tutorial progress: each guide is done once its PrefsDef.GUIDE_* key holds 1. The click guides
/// are closed (and stored) by GuideManager on LOBBY_CLOSE_GUIDE; drag and rotate are stored here.
/// </summary>
public static class GuideUtil
{
    private static bool IsDone(string key)
    {
        return PlayerPrefs.GetInt(key, 0) == 1;
    }

    public static bool guideRotateOnce
    {
        get { return IsDone(PrefsDef.GUIDE_ROTATE); }
    }

    public static bool NeedGuidePicture
    {
        get { return !IsDone(PrefsDef.GUIDE_PICTURE); }
    }

    public static void OnFinishRotateGuideOnce()
    {
        PlayerPrefs.SetInt(PrefsDef.GUIDE_ROTATE, 1);
        Message.Send(MsgType.LOBBY_CLOSE_GUIDE, GUIDE_TYPE.ROTATE);
    }

    public static void OnFinishDragGuideOnce()
    {
        if (IsDone(PrefsDef.GUIDE_DRAG))
            return;
        PlayerPrefs.SetInt(PrefsDef.GUIDE_DRAG, 1);
        Message.Send(MsgType.LOBBY_CLOSE_GUIDE, GUIDE_TYPE.DRAG);
    }

    public static void TryGuideRotate(GObject objGuidePos)
    {
        TryGuide(PrefsDef.GUIDE_ROTATE, GUIDE_TYPE.ROTATE, objGuidePos);
    }

    public static void TryGuideStart(GObject objGuidePos)
    {
        TryGuide(PrefsDef.GUIDE_START, GUIDE_TYPE.START_JIGSAW_CLICK, objGuidePos);
    }

    /// <summary>
    /// Only one guide shows at a time, and a finished guide is never opened again.
    /// </summary>
    private static void TryGuide(string key, GUIDE_TYPE type, GObject objGuidePos)
    {
        if (IsDone(key) || WindowManager.IsOpened(WindowId.FULL_GUIDE))
            return;
        WindowManager.Open(WindowId.FULL_GUIDE, type, objGuidePos);
    }

    /// <summary>
    /// The free tile asks for its guide once it is placed on the home page; the check repeats each
    /// second while the tile lives and is hidden or under a priority window (e.g. the daily free
    /// offer), so the guide points at a tile the player can see.
    /// </summary>
    public static void TryGuidePack(IGuideTgt tgt)
    {
        if (tgt.guideType == GUIDE_TYPE.FREE_PACK_CLICK && !IsDone(PrefsDef.GUIDE_PACK))
            Timers.inst.Add(1, 0, OnDelayGuidePack, tgt);
    }

    private static void OnDelayGuidePack(object param)
    {
        GObject tile = (GObject)param;
        if (IsDone(PrefsDef.GUIDE_PACK) || tile.isDisposed)
        {
            Timers.inst.Remove(OnDelayGuidePack);
            return;
        }
        for (GObject obj = tile; obj != null; obj = obj.parent)
        {
            if (!obj.visible)
                return;
        }
        if (!tile.onStage || !UIStacker.CanWinOpen(WindowId.FULL_GUIDE))
            return;
        Timers.inst.Remove(OnDelayGuidePack);
        Message.Send(MsgType.LOBBY_SHOW_GUIDE, tile);
    }

    public static void FinishPackGuide()
    {
        Message.Send(MsgType.LOBBY_CLOSE_GUIDE, GUIDE_TYPE.FREE_PACK_CLICK);
    }

    public static void FinishPictureGuide()
    {
        Message.Send(MsgType.LOBBY_CLOSE_GUIDE, GUIDE_TYPE.PICTURE_CLICK);
    }

    public static void FinishStartGuide()
    {
        Message.Send(MsgType.LOBBY_CLOSE_GUIDE, GUIDE_TYPE.START_JIGSAW_CLICK);
    }

    public static string Type2Tips(GUIDE_TYPE type)
    {
        switch (type)
        {
            case GUIDE_TYPE.FREE_PACK_CLICK:
                return GameText.TIPS_45;
            case GUIDE_TYPE.PICTURE_CLICK:
                return GameText.TIPS_46;
            case GUIDE_TYPE.START_JIGSAW_CLICK:
                return GameText.TIPS_47;
            default:
                return string.Empty;
        }
    }
}
