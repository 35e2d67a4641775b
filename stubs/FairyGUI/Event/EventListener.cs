// Stand-in for FairyGUI's events (EventListener, EventContext, InputEvent) and its Stage, reduced to the touch position.
using System.Collections.Generic;
using UnityEngine;

namespace FairyGUI
{
    public delegate void EventCallback0();
    public delegate void EventCallback1(EventContext context);

    public class EventContext
    {
        public object sender { get; internal set; }
        public object data;
        /// <summary>The touch behind the event, at Stage.inst.touchPosition when it was raised.</summary>
        public InputEvent inputEvent { get; } = new InputEvent { position = Stage.inst.touchPosition };
    }

    public class InputEvent
    {
        public Vector2 position { get; internal set; }
    }

    /// <summary>Holds the touch position that the host simulates (GRoot coordinates).</summary>
    public class Stage
    {
        public static Stage inst { get; } = new Stage();
        public Vector2 touchPosition { get; set; }
    }

    /// <summary>Callbacks of one event on one owner; BubbleCall also runs them on each parent, like a tap.</summary>
    public class EventListener
    {
        readonly List<object> _callbacks = new List<object>();
        readonly object _owner;
        readonly string _type;

        public EventListener(object owner, string type)
        {
            _owner = owner;
            _type = type;
        }

        public void Add(EventCallback0 callback) { if (callback != null && !_callbacks.Contains(callback)) _callbacks.Add(callback); }
        public void Add(EventCallback1 callback) { if (callback != null && !_callbacks.Contains(callback)) _callbacks.Add(callback); }
        public void Remove(EventCallback0 callback) { _callbacks.Remove(callback); }
        public void Remove(EventCallback1 callback) { _callbacks.Remove(callback); }

        /// <summary>Runs the callbacks with a context whose sender is the owner.</summary>
        public void Call(object data = null) { Dispatch(new EventContext { sender = _owner, data = data }); }

        public void BubbleCall()
        {
            var context = new EventContext();
            for (GObject obj = _owner as GObject; obj != null; obj = obj.parent)
            {
                context.sender = obj;
                obj.GetListener(_type)?.Dispatch(context);
            }
        }

        internal void Dispatch(EventContext context)
        {
            foreach (object cb in _callbacks.ToArray())
            {
                if (!_callbacks.Contains(cb)) continue;
                if (cb is EventCallback1 cb1) cb1(context);
                else ((EventCallback0)cb)();
            }
        }
    }
}
