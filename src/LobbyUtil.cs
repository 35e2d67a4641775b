using System.IO;

public class LobbyUtil
{
    /// <summary>
    /// Starts the game with the picture, its last record's count and rotation (or the defaults).
    /// A picture whose illustration is not cached yet is downloaded first, and the join resumes
    /// through GameUtil.TryJoinAfterCached.
    /// </summary>
    public static void JoinPicture(PictureInfo info, DelegateDef.calleeVoid calleeJoined, bool bFromDaily)
    {
        GameSltInfo.CurSltPictureInfo = info;
        GameSltInfo.IsJoinFromDaily = bFromDaily;
        if (!GameModel.inst.HasFileLoaded(info.file)) {
            GameSltInfo.IsTry2JoinNoCached = true;
            GameSltInfo.LastInfoTry2JoinButNoCached = info;
            JigsawAssetUtil.DownloadFile(info.file, (bool success) => {
                if (!success) {
                    WinTool.ShowConfirm(GameText.TIPS_0);
                    return;
                }
                GameModel.inst.MarkFileLoaded(info.file);
                GameUtil.TryJoinAfterCached(info.file);
            });
            return;
        }

        GameSltInfo.IsTry2JoinNoCached = false;
        GameSltInfo.LastInfoTry2JoinButNoCached = null;
        GamePlayRecordInfo record = RecordModel.inst.FetchLastRecordInfo(info.id);
        PIECE_CNT cnt = record == null ? PieceCntUtil.defCnt : record.cnt;
        bool rotate = record != null && record.rotate;
        // Phones never start above 140 pieces, as in the piece-count view.
        if (!GlobalDef.isPad && cnt > PIECE_CNT.CNT_140)
            cnt = PIECE_CNT.CNT_140;

        JigsawAssetBroker.GenerateIllumate4Play(Path.Combine("Illustrate/", info.file), (bool success) => {
            if (!success) {
                WinTool.ShowConfirm(GameText.TIPS_0);
                return;
            }
            JigsawUtil.JoinGame(info, rotate, cnt, false);
            if (calleeJoined != null)
                calleeJoined();
        });
    }

    /// <summary>
    /// The analytics screen name: the given name, else theme and pack ids.
    /// </summary>
    public static void UpdateScreenName(int themeId, int packId, string name)
    {
        GameSltInfo.CurScreenName = string.IsNullOrEmpty(name) ? themeId + "_" + packId : name;
    }
}
