// Stand-in for FairyGUI's event system (EventListener, EventContext, InputEvent, the callbacks) and for its Stage, reduced to the touch position.
using System.Collections.Generic;
using UnityEngine;

namespace FairyGUI
{
    public delegate void EventCallback0();
    public delegate void EventCallback1(EventContext context);

    public class EventContext
    {
        public object sender { get; internal set; }
        public string type { get; internal set; }
        public object data;
        /// <summary>The touch behind the event, at Stage.inst.touchPosition when it was raised.</summary>
        public InputEvent inputEvent { get; } = new InputEvent { position = Stage.inst.touchPosition };
        internal bool _stopsPropagation;

        public void StopPropagation() { _stopsPropagation = true; }
    }

    public class InputEvent
    {
        public Vector2 position { get; internal set; }
    }

    /// <summary>Stand-in stage: holds the touch position that the host simulates (GRoot coordinates).</summary>
    public class Stage
    {
        public static Stage inst { get; } = new Stage();
        public Vector2 touchPosition { get; set; }
    }

    /// <summary>
    /// Callbacks of one event type on one owner. Call runs them on the owner only; BubbleCall then
    /// runs the same event on each parent up to the root, like a real tap.
    /// </summary>
    public class EventListener
    {
        readonly List<object> _callbacks = new List<object>();

        public object owner { get; }
        public string type { get; }

        public EventListener(object owner, string type)
        {
            this.owner = owner;
            this.type = type;
        }

        public bool isEmpty => _callbacks.Count == 0;

        public void Add(EventCallback0 callback) { if (callback != null && !_callbacks.Contains(callback)) _callbacks.Add(callback); }
        public void Add(EventCallback1 callback) { if (callback != null && !_callbacks.Contains(callback)) _callbacks.Add(callback); }
        public void Remove(EventCallback0 callback) { _callbacks.Remove(callback); }
        public void Remove(EventCallback1 callback) { _callbacks.Remove(callback); }

        public void Clear() { _callbacks.Clear(); }

        public bool Call() => Call(null);

        /// <summary>Runs the callbacks with a context whose sender is the owner; true when propagation was stopped.</summary>
        public bool Call(object data)
        {
            var context = new EventContext { sender = owner, type = type, data = data };
            Dispatch(context);
            return context._stopsPropagation;
        }

        public bool BubbleCall() => BubbleCall(null);

        public bool BubbleCall(object data)
        {
            var context = new EventContext { type = type, data = data };
            for (GObject obj = owner as GObject; obj != null && !context._stopsPropagation; obj = obj.parent)
            {
                context.sender = obj;
                obj.GetListener(type)?.Dispatch(context);
            }
            return context._stopsPropagation;
        }

        internal void Dispatch(EventContext context)
        {
            if (_callbacks.Count == 0) return;
            foreach (object cb in _callbacks.ToArray())
            {
                if (!_callbacks.Contains(cb)) continue;
                if (cb is EventCallback1 cb1) cb1(context);
                else ((EventCallback0)cb)();
            }
        }
    }
}
