using FairyGUI;
using UnityEngine;

/// <summary>
/// Flick gesture on a virtual list: a quick swipe scrolls the list by one page in its direction.
/// </summary>
public class VListFinger
{
    private const float FLICK_TIME = 0.3f;
    private const float FLICK_DIST = 60f;

    private GList _list;
    private Vector2 _posBegin;
    private float _timeBegin;

    public void InitGesture(GList list)
    {
        _list = list;
        _list.onTouchBegin.Add(OnTouchBegin);
        _list.onTouchEnd.Add(OnTouchEnd);
    }

    public void Dispose()
    {
        if (_list == null) return;
        _list.onTouchBegin.Remove(OnTouchBegin);
        _list.onTouchEnd.Remove(OnTouchEnd);
        _list = null;
    }

    private void OnTouchBegin(EventContext context)
    {
        _posBegin = context.inputEvent.position;
        _timeBegin = Time.time;
    }

    private void OnTouchEnd(EventContext context)
    {
        float dy = context.inputEvent.position.y - _posBegin.y;
        ScrollPane pane = _list.scrollPane;
        if (pane == null || Time.time - _timeBegin > FLICK_TIME || Mathf.Abs(dy) < FLICK_DIST) return;
        // Swiping up moves the content on by a page; swiping down moves it back.
        pane.SetPosY(pane.posY + (dy < 0 ? pane.viewHeight : -pane.viewHeight), true);
    }
}
