/// <summary>
/// Explicit values. NONE is 0, so an unset click names no button.
/// </summary>
public enum VIDEO_BTN_CLICK
{
    NONE = 0,
    UNLOCK = 1,
    COIN = 2,
    SETTLE = 3,
    SPIN = 4,
    SHOP_CLOSE = 5,
    ONE_MORE_TIME = 6,
}
