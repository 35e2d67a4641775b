/// <summary>
/// Explicit values NONE at 0 through OLD_DAILY at 7, each number fixed.
/// </summary>
public enum COIN_IN
{
    NONE = 0,
    FINISH = 1,
    COIN = 2,
    SETTLE_VIDEO = 3,
    UNLOCK_VIDEO = 4,
    SPIN = 5,
    SHOP = 6,
    OLD_DAILY = 7,
}
