/*
 * Each model instance keeps its own listener table, and only subclasses can raise events, through
 * SendEvent.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Base of the models: events keyed by any enum value, sent to the listeners of that value.
/// </summary>
public class ModelBase
{
    /// <summary>
    /// Enum keys compare by type and value, so two different enums with the same number never share
    /// listeners.
    /// </summary>
    private readonly Dictionary<Enum, List<Action<object>>> _listeners = new Dictionary<Enum, List<Action<object>>>();

    public void AddEventListener(Enum evt, Action<object> callback)
    {
        List<Action<object>> lst;
        if (!_listeners.TryGetValue(evt, out lst))
        {
            lst = new List<Action<object>>();
            _listeners.Add(evt, lst);
        }
        // Adding the same callback twice means it is called twice, and each Remove drops just one
        // copy.
        lst.Add(callback);
    }

    public void RemoveEventListener(Enum evt, Action<object> callback)
    {
        List<Action<object>> lst;
        if (_listeners.TryGetValue(evt, out lst)) lst.Remove(callback);
    }

    protected void SendEvent(Enum evt, object param = null)
    {
        List<Action<object>> lst;
        if (!_listeners.TryGetValue(evt, out lst)) return;
        // The list is walked as a copy, so a listener may change the list while the event is being
        // sent.
        foreach (var callback in lst.ToArray())
        {
            if (lst.Contains(callback)) callback(param);
        }
    }
}
