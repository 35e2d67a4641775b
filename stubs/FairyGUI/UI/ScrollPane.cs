// Stand-in for FairyGUI's ScrollPane: a vertical scroll position over the owner's content height; moves are immediate.
using System;

namespace FairyGUI
{
    public class ScrollPane
    {
        readonly GComponent _owner;
        float _posY;

        public ScrollPane(GComponent owner) { _owner = owner; }

        public float viewHeight => _owner.height;
        float contentHeight => _owner.ContentHeight();

        public float posY { get => _posY; set => ScrollTo(value); }
        public void SetPosY(float value, bool ani) => ScrollTo(value);
        public void ScrollTop(bool ani = false) => ScrollTo(0);

        /// <summary>Scrolls the least amount that shows the object (or puts it first with setFirst).</summary>
        public void ScrollToView(GObject obj, bool ani = false, bool setFirst = false)
        {
            float y = _posY;
            if (setFirst || obj.y < _posY) y = obj.y;
            else if (obj.y + obj.height > _posY + viewHeight) y = obj.y + obj.height - viewHeight;
            ScrollTo(y);
        }

        /// <summary>Clamps to the content.</summary>
        internal void ScrollTo(float y) { _posY = Math.Max(0, Math.Min(y, contentHeight - viewHeight)); }
    }
}
