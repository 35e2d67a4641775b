/// <summary>
/// Explicit values NONE at 0 through DAILY at 3, each fixed.
/// </summary>
public enum LobbyType
{
    NONE = 0,
    HOME = 1,
    MORE = 2,
    DAILY = 3,
}
