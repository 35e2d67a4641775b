using UnityEngine.SceneManagement;

public class JigsawUtil
{
    /// <summary>
    /// Records the join (daily count, the continue list, the picture's record), sets the piece total
    /// and rotation lock, then loads the puzzle scene. The illustration (and a live game's bundle)
    /// must already be in TexPool.
    /// </summary>
    public static void JoinGame(PictureInfo info, bool rotate, PIECE_CNT cnt, bool isAnm)
    {
        DailyResetModel.inst.OnJoinGameOnce();
        GameModel.inst.Save4Continue(info.id, false);
        RecordModel.inst.OnJoinGame(info.id, cnt, rotate);

        JigsawModel.inst.isAnm = isAnm;
        GlobalDef.TotalCnt = PieceCntUtil.Piece2Int(cnt);
        GlobalDef.LockOrent = !rotate;
        UIStacker.UpdateUIState(UI_STATE.GAME);
        SceneManager.LoadScene(ScenceName.JigsawPark);
    }
}
