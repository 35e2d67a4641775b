/// <summary>
/// Explicit values NONE at 0 through SUB at 5, so each number stays fixed even if members are
/// reordered.
/// </summary>
public enum ACHIEVE_TYPE
{
    NONE = 0,
    INIT = 1,
    DAILY = 2,
    FREE = 3,
    COIN = 4,
    SUB = 5,
}
