/// <summary>
/// Window shortcuts.
/// </summary>
public static class WinTool
{
    public static void ShowConfirm(string msg)
    {
        WindowManager.Open(WindowId.CONFIRM, msg);
    }
}
