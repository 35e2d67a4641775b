/// <summary>
/// Explicit values numbered from NONE = 0 to MORE = 4.
/// </summary>
public enum HOME_ITEM_TYPE
{
    NONE = 0,
    THEME = 1,        // 每日一辑
    PACK = 2,            // 合集
    MINE = 3,            // 我的作品
    MORE = 4             // 更多
}
