/// <summary>
/// NONE is 0 and the rest follow by position, so FLIP is 9.
/// </summary>
public enum UI_STATE
{
    NONE,
    PRELOAD,    // 开始游戏页面
    HOME,       // 主页
    SETTING,    // 设置
    DAILY,      // 每日一辑页
    STATIC,     // 静态作品页
    GAME,       // 拼图游戏
    PACK,       // 合辑
    PICTURE,    // 图片页面
    FLIP        // 更多
}
