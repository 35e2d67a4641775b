/// <summary>
/// Explicit values NONE at 0 through SUB at 3, each fixed.
/// </summary>
public enum FREE_PICTURE_TYPE
{
    NONE = 0,
    COIN = 1,
    GUESS = 2,
    SUB = 3,
}
