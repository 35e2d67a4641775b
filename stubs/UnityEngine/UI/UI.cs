// Stand-in for Unity's uGUI (Button, Text) and the EventSystems namespace: plain components, no drawing.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            readonly List<Action> _calls = new List<Action>();
            public void AddListener(Action call) => _calls.Add(call);
            public void Invoke() { foreach (Action a in _calls.ToArray()) a(); }
        }
    }

    public class Text : Behaviour
    {
        public string text { get; set; } = "";
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour { }
}
