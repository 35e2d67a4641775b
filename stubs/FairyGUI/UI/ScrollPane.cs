// Stand-in for FairyGUI's ScrollPane: a scroll position over the owner's content bounds; moves are immediate.
using System;

namespace FairyGUI
{
    public class ScrollPane
    {
        readonly GComponent _owner;
        float _posX, _posY;

        public ScrollPane(GComponent owner)
        {
            _owner = owner;
            onScroll = new EventListener(owner, "onScroll");
        }

        public EventListener onScroll { get; }

        public float viewHeight => _owner.height;
        public float contentHeight => _owner.ContentHeight();

        public float posX { get => _posX; set => ScrollTo(value, _posY); }
        public float posY { get => _posY; set => ScrollTo(_posX, value); }
        public void SetPosY(float value, bool ani) => ScrollTo(_posX, value);

        public float percY
        {
            get => contentHeight > viewHeight ? _posY / (contentHeight - viewHeight) : 0;
            set => SetPercY(value, false);
        }

        public void SetPercY(float value, bool ani) => ScrollTo(_posX, value * Math.Max(0, contentHeight - viewHeight));
        public void ScrollTop(bool ani = false) => SetPercY(0, ani);
        public void ScrollBottom(bool ani = false) => SetPercY(1, ani);

        /// <summary>Scrolls the least amount that shows the object (or puts it first with setFirst).</summary>
        public void ScrollToView(GObject obj, bool ani = false, bool setFirst = false)
        {
            float y = _posY;
            if (setFirst || obj.y < _posY) y = obj.y;
            else if (obj.y + obj.height > _posY + viewHeight) y = obj.y + obj.height - viewHeight;
            ScrollTo(_posX, y);
        }

        /// <summary>Clamps to the content and fires onScroll when the position changed.</summary>
        internal void ScrollTo(float x, float y)
        {
            x = Math.Max(0, Math.Min(x, _owner.ContentWidth() - _owner.width));
            y = Math.Max(0, Math.Min(y, contentHeight - viewHeight));
            if (x == _posX && y == _posY) return;
            _posX = x;
            _posY = y;
            onScroll.Call();
        }
    }
}
