/// <summary>
/// Implicit values from DOWNLOAD = 0. Blank lines do not break the count, so SCNENSWITCH is 10 and
/// FLOWER_FLY is 34, and inserting an id shifts every later one.
/// </summary>
public enum WindowId
{
    DOWNLOAD,               // 下载
    SPLIT,                  // 合辑
    PRELOAD,                // 预加载
    ASK,                    // 通知
    CONFIRM,                // 确认
    Main,                   // 主体内容页面 
    SETTING,                // 设置
    LANGUE,                 // 语言切换
    STORE,                  // 商店
    SUBSCRIPTION,           // 订阅

    SCNENSWITCH,            // 游戏场景转换

    VIDEO_FARM_COIN,        // 视频获取金币
    COIN_ACHIEVE,           // 金币成就
    DAILY_PACK_UNLOCK,      // 每日一辑解锁页面
    COIN_FLY_IN,            // 金币飞入
    PICTURE_OP,             // 图片解锁选择
    BUY_COIN,               // 购买金币界面
    AUTO_POP_VIDEO_COIN,    // 拼图完成时自动弹出看视频界面
    VIDEO_ONE_MORE_TIME,    // 双倍奖励界面

    /// <summary>
    /// PACK and SPLIT share a description but are separate ids.
    /// </summary>
    PACK,                   // 合辑
    PICTURE_WALL,           // 相片墙

    FULL_LOADING,           // 全屏加载页面

    GALLERY,                // 照片查看页

    DAILY_FREE,             // 每日一辑免费领取页

    JOIN_GAME_SLT,          // 开始游戏前选择

    PICTURE_UNLOCK,         // 图片解锁

    DAILY_PACK_DATA_CVT,    // 每日一辑数据转换

    RATE_US,                // 评分

    STORY,                  // 故事页面

    FULL_GUIDE,             // 全屏引导页面

    SETTLE,                 // 拼图完成结算页面

    ROULETTE,               // 幸运抽奖

    ROULETTE_REWARD,        // 幸运抽奖奖励界面

    SETTLE_CURTAIN,         // 结算页窗帘

    FLOWER_FLY,             // 花朵飞入
}
