using System;
using System.Collections.Generic;
using FairyGUI;

/// <summary>
/// Delayed and repeated calls on the frame clock (FairyGUI's Timers), each with an id to cancel it.
/// </summary>
public static class TimeManager
{
    private class Entry
    {
        public uint id;
        public Action callback;
        public TimerCallback tick;
    }

    private static readonly List<Entry> _entries = new List<Entry>();
    private static uint _lastId;

    /// <summary>
    /// Calls callback after sec seconds, every sec seconds when repeat is set; param goes to the
    /// timer as its callback parameter.
    /// </summary>
    public static uint Add(float sec, Action callback, bool repeat = false, object param = null)
    {
        var entry = new Entry { id = ++_lastId, callback = callback };
        entry.tick = (p) => {
            if (!repeat) Drop(entry);
            entry.callback();
        };
        _entries.Add(entry);
        Timers.inst.Add(sec, repeat ? 0 : 1, entry.tick, param);
        return entry.id;
    }

    public static void Remove(uint id)
    {
        Entry entry = _entries.Find(e => e.id == id);
        if (entry != null) Drop(entry);
    }

    /// <summary>
    /// Removes the first pending call of callback, or all of them when all is set.
    /// </summary>
    public static void Remove(Action callback, bool all = false)
    {
        for (int i = 0; i < _entries.Count; i++)
        {
            if (_entries[i].callback != callback) continue;
            Drop(_entries[i--]);
            if (!all) return;
        }
    }

    private static void Drop(Entry entry)
    {
        _entries.Remove(entry);
        Timers.inst.Remove(entry.tick);
    }
}
