/*
 * Maps each window id to a class, package, frame component and default constructor arguments, all
 * filled once by the static constructor. Open picks a constructor by matching argument types
 * through reflection, sets a new frame as the contentPane, records the window and shows it. A
 * window stays recorded, in opening order, until WindowExtend.Dispose calls Forget. So the lookups
 * and Close act on the newest window of an id, and nothing stops two windows of one id from being
 * open together.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using FairyGUI;
using UnityEngine;

/// <summary>
/// Opens each window from its id: the window class built with the arguments given (or the id's
/// defaults when none are), showing the frame component named in the table.
/// </summary>
public static class WindowManager
{
    private class WinDef
    {
        public Type type;
        public string pkg;
        public string frame;
        /// <summary>
        /// Def receives an empty array, not null, when it gets no extra arguments, because params
        /// always builds one. Open then needs a constructor whose parameters are all optional, or
        /// one that has none.
        /// </summary>
        public object[] defArgs;
    }

    private static readonly Dictionary<WindowId, WinDef> _table = new Dictionary<WindowId, WinDef>();
    private static readonly List<WindowExtend> _opened = new List<WindowExtend>();

    static WindowManager()
    {
        Def(WindowId.PRELOAD, typeof(PreloadWindow), "Preload", "PreloadFrame");
        Def(WindowId.Main, typeof(MainWindow), "Lobby", "ThemeFrame");
        Def(WindowId.CONFIRM, typeof(ConfirmWindow), "Lobby", "ConfirmFrame");
        Def(WindowId.RATE_US, typeof(RateUsWindow), "Lobby", "RateUsFrame");
        Def(WindowId.STORY, typeof(StoryWindow), "Lobby", "StoryFrame");
        Def(WindowId.PACK, typeof(PackWindow), "Lobby", "PackFrame");
        Def(WindowId.FULL_LOADING, typeof(FullLoadingWindow), "Lobby", "FullLoadingFrame");
        Def(WindowId.SUBSCRIPTION, typeof(SubscriptionWindow), "Lobby", "SubscriptionFrame");
        Def(WindowId.COIN_ACHIEVE, typeof(CoinAchieveWindow), "Lobby", "AchieveCoinFrame");
        Def(WindowId.COIN_FLY_IN, typeof(CoinFlyInWindow), "Lobby", "CoinFlyInFrame");
        Def(WindowId.BUY_COIN, typeof(BuyCoinWindow), "Lobby", "BuyCoinFrame");
        Def(WindowId.AUTO_POP_VIDEO_COIN, typeof(AutoPopVideoCoinWindow), "Lobby", "AutoVideoCoinFrame");
        Def(WindowId.PICTURE_OP, typeof(PictureSltOpWindow), "Lobby", "PictureOpFrame");
        Def(WindowId.PICTURE_WALL, typeof(PictureWallWindow), "Lobby", "PictureFrame");
        // Without an argument the join window opens in its piece-count view.
        Def(WindowId.JOIN_GAME_SLT, typeof(PictureOpInfoWindow), "Lobby", "PictureOpInfoFrame", true);
        Def(WindowId.PICTURE_UNLOCK, typeof(PictureOpInfoWindow), "Lobby", "PictureOpInfoFrame", false);
        Def(WindowId.DAILY_FREE, typeof(DailyFreeWindow), "Lobby", "DailyFreeFrame");
        Def(WindowId.DAILY_PACK_UNLOCK, typeof(DailyPackUnlockWindow), "Lobby", "DailyPackUnlockFrame");
        Def(WindowId.DAILY_PACK_DATA_CVT, typeof(DailyPackDataCvtWindow), "Lobby", "DailyPackCvtFrame");
        Def(WindowId.FULL_GUIDE, typeof(FullGuideWindow), "Lobby", "FullGuideFrame");
    }

    private static void Def(WindowId id, Type type, string pkg, string frame, params object[] defArgs)
    {
        _table[id] = new WinDef { type = type, pkg = pkg, frame = frame, defArgs = defArgs };
    }

    public static void Open(WindowId id, params object[] args)
    {
        WinDef def;
        if (!_table.TryGetValue(id, out def))
        {
            Debug.LogError("No window for " + id);
            return;
        }
        // Given arguments replace the defaults entirely rather than being added after them:
        // Open(JOIN_GAME_SLT) builds with {true}, while Open(JOIN_GAME_SLT, false) builds with
        // {false}.
        if (args == null || args.Length == 0) args = def.defArgs;
        WindowExtend win = Create(def.type, args);
        if (win == null)
        {
            Debug.LogError("No constructor of " + def.type.Name + " takes the arguments given for " + id);
            return;
        }
        win.winId = id;
        win.name = id.ToString();
        GComponent frame = UIPackage.CreateObject(def.pkg, def.frame).asCom;
        frame.name = "frame";
        win.contentPane = frame;
        // The window is recorded before Show, so IsOpened and GetWindow already find it while its
        // OnInit and open hook run.
        _opened.Add(win);
        win.Show();
    }

    /// <summary>
    /// Uses the first constructor whose parameters take the arguments by type, the parameters
    /// left over filled with their defaults.
    /// </summary>
    private static WindowExtend Create(Type type, object[] args)
    {
        foreach (ConstructorInfo ctor in type.GetConstructors())
        {
            ParameterInfo[] ps = ctor.GetParameters();
            if (args.Length > ps.Length) continue;
            object[] full = new object[ps.Length];
            bool fits = true;
            for (int i = 0; i < ps.Length && fits; i++)
            {
                // Parameters past the given arguments must have defaults, or this constructor is
                // skipped. For example, for (bool a, int b = 2) and args {true}, full becomes
                // {true, 2}.
                if (i >= args.Length)
                {
                    fits = ps[i].HasDefaultValue;
                    full[i] = ps[i].DefaultValue;
                }
                else
                {
                    // A null argument fits any reference-type parameter but no value type,
                    // Nullable included. Otherwise the runtime type must be assignable, with no
                    // numeric widening, so a boxed int fits neither a long nor a float parameter.
                    fits = args[i] == null ? !ps[i].ParameterType.IsValueType : ps[i].ParameterType.IsInstanceOfType(args[i]);
                    full[i] = args[i];
                }
            }
            // The first fitting constructor in GetConstructors order wins, and that order is not
            // defined. The cast throws if the class is not a WindowExtend.
            if (fits) return (WindowExtend)ctor.Invoke(full);
        }
        return null;
    }

    /// <summary>
    /// Closes the newest window of that id; with fadeOut false it goes at once, without its fade.
    /// </summary>
    public static void Close(WindowId id, bool fadeOut = true)
    {
        WindowExtend win = GetWindow(id);
        if (win == null) return;
        // Clearing fadeOutType lasts for this window, so WindowExtend.Close hides and disposes at
        // once. If a fade-out is already running, Close returns and that fade still finishes.
        if (!fadeOut) win.fadeOutType = FadeOutType.None;
        win.Close();
    }

    public static bool IsOpened(WindowId id)
    {
        return GetWindow(id) != null;
    }

    public static WindowExtend GetWindow(WindowId id)
    {
        // FindLast scans from the end, so this returns the most recently opened window of the id,
        // or null when there is none.
        return _opened.FindLast(w => w.winId == id);
    }

    internal static void Forget(WindowExtend win)
    {
        _opened.Remove(win);
    }
}
