/// <summary>
/// Explicit values from NONE = 0 to INIT_SALE = 7.
/// </summary>
public enum SALE_TYPE
{
    NONE = 0,         // 无
    UNSALE = 1,       // 收藏
    SALE = 2,         // 出售
    FREE = 3,         // 免费
    INIT = 4,         // 固有
    EDITOR_FREE = 5,  // 编辑免费
    SUB_FREE = 6,     // 订阅免费
    INIT_SALE = 7,    // 折扣固定
}
