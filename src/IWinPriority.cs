/// <summary>
/// A window that takes priority: while one is open, UIStacker.CanWinOpen keeps prompts away.
/// </summary>
public interface IWinPriority
{
}
