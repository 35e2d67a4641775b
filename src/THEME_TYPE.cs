public enum THEME_TYPE
{
    NORMAL = 0,       // 普通每日一辑
    BILLBOARD,       // 限时折扣
    ACHIEVE,         // 成就
    LIVE,             // 活动
    DAILY,            // 每日一辑
    RECOMMEND,        // 底部广告推荐
    /// <summary>
    /// Only NORMAL is set explicitly and the rest follow on, so MAX is 6, the count of real types.
    /// </summary>
    MAX
}
