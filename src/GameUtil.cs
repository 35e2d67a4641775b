/*
 * Small game-wide helpers for background music, resuming a deferred picture join, and the rate-us
 * prompt.
 */
using UnityEngine;

public class GameUtil
{
    static string[] BG_MUSIC_LIST = { "bg_01", "bg_02", "bg_03", "bg_05", "bg_06", "bg_07", "bg_08", "bg_10", "bg_11" };

    public static void RandomPlayBgSound()
    {
        // Plays Sound/bg_06; BG_MUSIC_LIST is not read here.
        SoundTool .inst .PlayBGM("Sound/" + "bg_06", 1f, true);
    }

    /// <summary>
    /// Called with a cached file name. The pending join recorded in GameSltInfo resumes only if a
    /// join was flagged as waiting for its file and that file is the one that just arrived.
    /// </summary>
    public static void TryJoinAfterCached(string fileName)
    {
        if (GameSltInfo.IsTry2JoinNoCached == false)
        {
            return;
        }

        if (GameSltInfo.LastInfoTry2JoinButNoCached  == null )
        {
            return;
        }

        if (fileName != GameSltInfo.LastInfoTry2JoinButNoCached.file)
        {
            return;
        }

        PictureInfo pictureInfo = GameSltInfo.LastInfoTry2JoinButNoCached;
        bool bFromDaily = GameSltInfo.IsJoinFromDaily;

        // The daily flag stored at the first attempt is passed through so the join keeps its
        // origin.
        LobbyUtil.JoinPicture(pictureInfo, null, bFromDaily);
    }

    public static void OnGameBack2Main()
    {
    }

    /// <summary>
    /// Try 2 pop rate us window
    /// </summary> 
    public static bool Try2PopRate()
    {
        // 已经评分了
        if (PlayerPrefs.GetInt("isScored", 0) == 1)
        {
            return false;
        }

        // Shows the prompt only if the player has not rated yet, UIStacker allows the window, and
        // at least two puzzles are complete. Returns true only when the window was opened.
        if ( !UIStacker.CanWinOpen(WindowId.RATE_US))
        {
            return false;
        }

        if( MyCareerModel .inst .CompletCnt  < 2 )
        {
            return false;
        }

        WindowManager.Open(WindowId.RATE_US);
        return true;
    }
}
