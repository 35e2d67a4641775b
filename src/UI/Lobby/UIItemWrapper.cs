using System;
using FairyGUI;

namespace UI.Lobby
{
    /// <summary>
    /// A list cell holding one IWrapperItem, created on demand (after a delay, for staggered
    /// entries) and released with OnRemovedWrapper when the cell goes.
    /// </summary>
    public class UIItemWrapper : GComponent
    {
        public delegate IWrapperItem calleeFetchItemInst(UIItemWrapper wrapper);

        public const string URL = "ui://37b09f24fwwrap1";

        public int index;
        public Action onItemAdded;

        private IWrapperItem _item;
        private calleeFetchItemInst _fetchItem;

        /// <summary>
        /// After sec seconds the item is fetched (once), added as child and told so.
        /// </summary>
        public void DelayWrap(float sec, calleeFetchItemInst fetchItem)
        {
            _fetchItem = fetchItem;
            Timers.inst.Remove(OnDelayWrap);
            Timers.inst.Add(sec, 1, OnDelayWrap);
        }

        public T GetItem<T>() where T : class
        {
            return _item as T;
        }

        public override void Dispose()
        {
            Timers.inst.Remove(OnDelayWrap);
            if (_item != null)
            {
                RemoveChild(_item.obj);
                _item.OnRemovedWrapper();
                _item = null;
            }
            base.Dispose();
        }

        private void OnDelayWrap(object param)
        {
            if (_item != null || _fetchItem == null) return;
            _item = _fetchItem(this);
            AddChild(_item.obj);
            _item.OnAdd2Wrapper();
            if (onItemAdded != null) onItemAdded();
        }
    }
}
