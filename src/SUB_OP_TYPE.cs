/// <summary>
/// Explicit values from NONE = 0 to SETTLE = 5.
/// </summary>
public enum SUB_OP_TYPE
{
    NONE = 0,
    ICON = 1,        // 每日一辑的广告按钮
    MINE = 2,        // 设置页逻辑的按钮
    FREE = 3,        // 订阅免费
    BACK = 4,        // 返回
    SETTLE = 5,      // 结算页弱订阅
}
