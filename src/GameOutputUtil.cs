/// <summary>
/// Coin amounts the shop hands out.
/// </summary>
public static class GameOutputUtil
{
    /// <summary>
    /// Index 0 is the rewarded-video amount; 1 to 6 follow IAPProductId.COIN_1 to COIN_6.
    /// </summary>
    public static readonly int[] BUY_COIN_VALUE = { 30, 500, 1000, 5000, 10000, 20000, 100000 };
}
