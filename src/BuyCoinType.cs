/// <summary>
/// Shop items: the coin packs in the order of IAPProductId.COIN_ID_LIST, then the free video coins.
/// </summary>
public enum BuyCoinType
{
    COIN_500 = 0,
    COIN_1000 = 1,
    COIN_5000 = 2,
    COIN_10000 = 3,
    COIN_20000 = 4,
    COIN_100000 = 5,
    FREE = 6,
}
