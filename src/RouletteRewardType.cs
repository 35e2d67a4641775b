/// <summary>
/// Three implicit values, ADD_COIN at 0, USE_TIP at 1, BUY_GOODS at 2.
/// </summary>
public enum RouletteRewardType
{
    ADD_COIN,
    USE_TIP,
    BUY_GOODS
}
