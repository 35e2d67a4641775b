using System;
using System.Collections.Generic;

/// <summary>
/// Global message bus: listeners per MsgType, called in the order they were added.
/// </summary>
public static class Message
{
    private static readonly Dictionary<MsgType, List<Action<object>>> _listeners = new Dictionary<MsgType, List<Action<object>>>();

    public static void AddListener(MsgType type, Action<object> callback)
    {
        List<Action<object>> lst;
        if (!_listeners.TryGetValue(type, out lst))
        {
            lst = new List<Action<object>>();
            _listeners.Add(type, lst);
        }
        lst.Add(callback);
    }

    public static void RemoveListener(MsgType type, Action<object> callback)
    {
        List<Action<object>> lst;
        if (_listeners.TryGetValue(type, out lst)) lst.Remove(callback);
    }

    /// <summary>
    /// Walks a copy, so listeners may add or remove listeners; one removed meanwhile is skipped.
    /// </summary>
    public static void Send(MsgType type, object param = null)
    {
        List<Action<object>> lst;
        if (!_listeners.TryGetValue(type, out lst)) return;
        foreach (var callback in lst.ToArray())
        {
            if (lst.Contains(callback)) callback(param);
        }
    }
}
