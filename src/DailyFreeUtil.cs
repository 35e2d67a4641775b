/// <summary>
/// The daily free picture: one of the server's dailyFreeId the player does not own, offered
/// once a day.
/// </summary>
public class DailyFreeUtil
{
    /// <summary>
    /// Keeps today's pick; otherwise picks anew, starting at the login day so the offer changes
    /// daily.
    /// </summary>
    public static void UpdatePicture4Today()
    {
        var daily = DailyResetModel.inst;
        var model = GameModel.inst;
        var ids = model.arrDailyFreeId;
        if (daily.DailyFreePictureId != -1 || ids == null || ids.Length == 0)
            return;

        for (int i = 0; i < ids.Length; i++) {
            int id = ids[(daily.LoginDay + i) % ids.Length];
            if (!model.InMyPictures(id) && model.FetchPictureInfo(id) != null) {
                daily.SaveDailyFreePictureId(id);
                return;
            }
        }
    }

    public static void TryPopDailyFree()
    {
        var daily = DailyResetModel.inst;
        if (daily.DailyFreePopCnt > 0)
            return;
        int id = daily.DailyFreePictureId;
        var info = GameModel.inst.FetchPictureInfo(id);
        if (info == null || GameModel.inst.InMyPictures(id))
            return;
        if (!UIStacker.CanWinOpen(WindowId.DAILY_FREE))
            return;

        daily.OnDailyFreePopOnce();
        WindowManager.Open(WindowId.DAILY_FREE, info);
    }
}
