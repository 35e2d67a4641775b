/// <summary>
/// Collects string key constants, two of them string.Format templates that need their slots filled
/// before use. Changing a value means code reading the new key no longer matches anything written
/// under the old one.
/// </summary>
public class PrefsDef
{
	public const string HAS_IAP = "has_iap";

	public const string SUBSCRIPTION_EXPIRE_TIME = "subscription_expire_time";

	public const string COIN_CNT = "coin_cnt";

	public const string INSTALLATION_UTC = "installation_utc";

	public const string HAS_BUY_NO_AD = "hasBuyNoAd";

	/// <summary>
	/// Three slots, so three arguments are needed before use, e.g. string.Format(REPLAY_INFO, a, b,
	/// c) yields "Replay_a_b_c".
	/// </summary>
	public const string REPLAY_INFO = "Replay_{0}_{1}_{2}";

	/// <summary>
	/// One slot, e.g. string.Format(JIGSAW_PROGRESS, 7) yields "Progress_7", so every distinct id
	/// gets its own key.
	/// </summary>
	public const string JIGSAW_PROGRESS = "Progress_{0}";

	public const string JIGSAW_COLLECT_STMP_CNT = "CollectStmpCnt";

	public const string JIGSAW_ON_PLAYING = "jigsaw_on_playing";

	public const string JIGSAW_DAILY = "my_daily";

	public const string GAME_RECORD = "game_record";

	public const string PACK_OP_UTC = "pack_op_utc";

	public const string FIRST_IN_GAME = "1stInGame";

	public const string HIGH_RESOLUTION = "high_resolution";

	public const string DAILY_RESET = "daily_reset";

	public const string PICTURE_LIKED = "picture_liked";

	public const string PICTURE_LIKED_CLT = "picture_liked_clt";

	public const string FREE_GUESS_CNT = "free_guess_cnt";

	public const string EDITOR_RCMD_IDX = "editor_rcmd_idx";

	public const string JIGSAW_CAREER = "jigsaw_career";

	public const string SUB_LOCAL_INFO = "sub_local_info";

	/// <summary>
	/// 成就系统积分
	/// </summary>
	public const string ACHIEVE_POINT = "achieve_point";

    /// <summary>
    /// achieve数据
    /// </summary>
    public const string ACHIEVE_DATA = "achieve_data";

    /// <summary>
    /// 成就抽奖round
    /// </summary>
    public const string ACHIEVE_LOTTERY_ROUND = "achieve_lottery_round";

	/// <summary>
	/// 成就系统乐透盘首次终极奖励
	/// </summary>
	public const string IS_FIRST_ROULETTE_REWARD = "IsFirstRouletteReward";

    public const string SYS_HD_MOD = "sys_hd_mod";

    /// <summary>
    /// The value's word order differs from the constant's name, so search by value when tracing
    /// this key.
    /// </summary>
    public const string SYS_POWER_SAVING_MOD = "sys_save_power_mod";

    public const string SYS_QUALITY_MOD = "sys_quality_mod";

    public const string UNPACK_VERSION = "sys_unpack_version";
	
	public const string IS_SCORED = "isScored";

	public const string GUIDE_PACK = "guide_pack_click";

	public const string GUIDE_PICTURE = "guide_picture_click";

	public const string GUIDE_START = "guide_start_click";

	public const string GUIDE_DRAG = "guide_drag";

	public const string GUIDE_ROTATE = "guide_rotate";
}
