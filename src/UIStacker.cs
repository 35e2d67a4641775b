using System.Collections.Generic;

/// <summary>
/// Keeps the open windows in opening order (through WindowExtend's hooks) and the UI state. A
/// full-screen window (IOcclusionFullWin) hides the full-screen windows under it, and the new top
/// one is shown again when the one above closes.
/// </summary>
public static class UIStacker
{
    private static readonly List<WindowExtend> _stack = new List<WindowExtend>();
    private static UI_STATE _state = UI_STATE.NONE;

    public static bool InGameUI
    {
        get { return _state == UI_STATE.GAME; }
    }

    public static void UpdateUIState(UI_STATE state)
    {
        _state = state;
    }

    public static void OnWindowOpen(WindowExtend win)
    {
        if (!_stack.Contains(win)) _stack.Add(win);
        OcclusionFullWinUpdate(false);
    }

    public static void OnWindowClose(WindowExtend win)
    {
        _stack.Remove(win);
        OcclusionFullWinUpdate(false);
    }

    /// <summary>
    /// Only the topmost full-screen window stays visible. A window is told when its visibility
    /// changes, or every time when force is set.
    /// </summary>
    public static void OcclusionFullWinUpdate(bool force)
    {
        bool covered = false;
        WindowExtend[] wins = _stack.ToArray();
        for (int i = wins.Length - 1; i >= 0; i--)
        {
            var occ = wins[i] as IOcclusionFullWin;
            if (occ == null) continue;
            if (force || wins[i].visible == covered) occ.OnOcclusUpdate(!covered);
            covered = true;
        }
    }

    /// <summary>
    /// A prompt may open when it is not already open and no priority window (IWinPriority) is up.
    /// </summary>
    public static bool CanWinOpen(WindowId id)
    {
        if (WindowManager.IsOpened(id)) return false;
        foreach (var win in _stack)
        {
            if (win is IWinPriority) return false;
        }
        return true;
    }
}
