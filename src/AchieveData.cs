/// <summary>
/// One saved achievement entry; progress builds up in checkCnt until it reaches the template's
/// required count.
/// </summary>
public class Achieve
{
    public uint id;
    /// <summary>
    /// Holds an ACH_STATE value; AddCheckCnt compares with &lt;, so the order NONE &lt; ACCEPTED
    /// &lt; COMPLETE &lt; AWARDED matters.
    /// </summary>
    public int state;
    public int checkCnt;
    /// <summary>
    /// UTC seconds, set when the achievement is accepted.
    /// </summary>
    public uint acceptTime;
}

/// <summary>
/// 成就状态类型
/// </summary>
public class ACH_STATE
{
    /// <summary>
    /// 无状态
    /// </summary>
    public const int NONE = 0;
    /// <summary>
    /// 已接收
    /// </summary>
    public const int ACCEPTED = 1;
    /// <summary>
    /// 已达成
    /// </summary>
    public const int COMPLETE = 2;
    /// <summary>
    /// 领取奖励
    /// </summary>
    public const int AWARDED = 3;
}

/// <summary>
/// 成就类型
/// </summary>
public class ACH_TYPE
{
    /// <summary>
    /// 无
    /// </summary>
    public const int NONE = 0;
    /// <summary>
    /// 重复可达成
    /// </summary>
    public const int REPEAT = 1;
    /// <summary>
    /// 特殊类型
    /// </summary>
    public const int SPECIAL = 2;
    /// <summary>
    /// 一次性可达成
    /// </summary>
    public const int ONCE = 3;
    /// <summary>
    /// 轮回重置
    /// </summary>
    public const int CYCLE = 4;
}

/// <summary>
/// 成就验证类型
/// </summary>
public class ACH_CHECK_TYPE
{
    /// <summary>
    /// 完成新拼图持续时长（秒）
    /// </summary>
    public const int FINISH_NEW_JIGSAW = 1;
    /// <summary>
    /// 观看获取福利视频次数
    /// </summary>
    public const int WATCH_REWARD_VIDEO = 2;
    /// <summary>
    /// 购买拼图包
    /// </summary>
    public const int BUY_JIGSAW_PACKAGE = 3;
    /// <summary>
    /// 完成指定难度拼图
    /// </summary>
    public const int FINISH_DIFFICULTY_JIGSAW = 4;
    /// <summary>
    /// 不看预览完成拼图次数
    /// </summary>
    public const int FINISH_WITHOUT_PREVIEW = 5;
    /// <summary>
    /// 分享游戏次数
    /// </summary>
    public const int SHARE_GAME = 6;
    /// <summary>
    /// 完成每日拼图
    /// </summary>
    public const int FINISH_DAILY_JIGSAW = 7;
}
