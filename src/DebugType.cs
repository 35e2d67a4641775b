/// <summary>
/// Six implicit values, Console at 0 through Environment at 5.
/// </summary>
public enum DebugType
{
    Console,
    Memory,
    System,
    Screen,
    Quality,
    Environment,
}
