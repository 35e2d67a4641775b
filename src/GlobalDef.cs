using UnityEngine;

/// <summary>
/// Game-wide settings: device kind, server choice and the current game's piece count and rotation lock.
/// </summary>
public class GlobalDef
{
    public static bool useAliyun;

    /// <summary>Pieces in the current game (JigsawUtil.JoinGame).</summary>
    public static int TotalCnt;

    /// <summary>The current game has no rotation, so the rotate guide never shows.</summary>
    public static bool LockOrent;

    /// <summary>The picture's rect on the selection page.</summary>
    public static Rect RectPictureInMiddle;

    /// <summary>Rendering over native resolution, and the notch width in native pixels.</summary>
    public static float ResolutionRatio = 1f;
    public static float ScreenCutoutSize = 0f;

    /// <summary>The pad illustration area (3:4), cut from the centre of the full picture.</summary>
    public static Vector2Int sizePadTex = new Vector2Int(1536, 2048);

    /// <summary>Pads have a screen closer to square than 3:2.</summary>
    public static bool isPad
    {
        get { return Mathf.Max(Screen.width, Screen.height) < 1.5f * Mathf.Min(Screen.width, Screen.height); }
    }
}
