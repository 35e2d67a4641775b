/// <summary>
/// What the player has selected in the lobby, read by the unlock, join and analytics code.
/// </summary>
public class GameSltInfo
{
    public static ThemeInfo CurSltThemeInfo;
    public static int CurSltPackId;
    public static PictureInfo CurSltPictureInfo;
    public static int pictureIdx;
    public static int CurPictureScreenPos;
    public static string CurScreenName = string.Empty;
    public static bool IsJoinFromDaily;
    public static bool IsTry2JoinNoCached;
    public static PictureInfo LastInfoTry2JoinButNoCached;
    public static ThemeInfo NearDailyTheme;

    public static int CurSltThemeId
    {
        get { return CurSltThemeInfo == null ? 0 : CurSltThemeInfo.id; }
    }

    public static int CurSltPictureId
    {
        get { return CurSltPictureInfo == null ? -1 : CurSltPictureInfo.id; }
    }

    /// <summary>
    /// The free offer an unlock uses now: a subscriber's daily free count first, then a free guess.
    /// </summary>
    public static FREE_PICTURE_TYPE CurFreeType
    {
        get
        {
            if (StoreModel.inst.subscribed && DailyResetModel.inst.VIPFreeCnt > 0)
                return FREE_PICTURE_TYPE.SUB;
            if (GameModel.inst.freeGuessCnt > 0)
                return FREE_PICTURE_TYPE.GUESS;
            return FREE_PICTURE_TYPE.NONE;
        }
    }
}
