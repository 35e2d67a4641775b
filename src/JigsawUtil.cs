using UnityEngine.SceneManagement;

public class JigsawUtil
{
    /// <summary>
    /// Records the join (daily count, the continue list, the picture's record), sets up the game
    /// model and the piece total, then loads the puzzle scene. The illustration must already be in
    /// TexPool, and for a live game the live bundle too.
    /// </summary>
    public static void JoinGame(PictureInfo info, bool rotate, PIECE_CNT cnt, bool isAnm)
    {
        DailyResetModel.inst.OnJoinGameOnce();
        GameModel.inst.Save4Continue(info.id, false);
        RecordModel.inst.OnJoinGame(info.id, cnt, rotate);

        JigsawModel model = JigsawModel.inst;
        model.info = info;
        model.cnt = cnt;
        model.rotate = rotate;
        model.isAnm = isAnm;

        GlobalDef.TotalCnt = PieceCntUtil.Piece2Int(cnt);
        GlobalDef.LockOrent = !rotate;
        UIStacker.UpdateUIState(UI_STATE.GAME);
        SceneManager.LoadScene(ScenceName.JigsawPark);
    }
}
