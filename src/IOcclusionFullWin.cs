/// <summary>
/// Single callback taking a bool show flag for implementers to act on.
/// </summary>
public interface IOcclusionFullWin
{
    void OnOcclusUpdate(bool show);
}
