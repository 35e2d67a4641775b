/// <summary>
/// Two implicit values, STAGE at 0 and UI at 1, so the default is STAGE.
/// </summary>
public enum PIECE_STATE
{
    STAGE,
    UI
}
