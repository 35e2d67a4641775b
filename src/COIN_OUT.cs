/// <summary>
/// Three explicit values, NONE at 0, UNLOCK at 1, DAILY at 2.
/// </summary>
public enum COIN_OUT
{
    NONE = 0,
    UNLOCK = 1,
    DAILY = 2,
}
