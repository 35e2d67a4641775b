/// <summary>
/// NONE at 0, then COIN_1 to COIN_6 numbered 1 to 6, each matching its suffix.
/// </summary>
public enum IAP_COIN_TYPE
{
    NONE = 0,
    COIN_1 = 1,
    COIN_2 = 2,
    COIN_3 = 3,
    COIN_4 = 4,
    COIN_5 = 5,
    COIN_6 = 6
}
