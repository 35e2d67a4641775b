// Stand-in for FairyGUI's GList: items made from defaultItem (pooled), laid out in a column, row or flow; a virtual list creates every item.
using System;
using System.Collections.Generic;

namespace FairyGUI
{
    public delegate void ListItemRenderer(int index, GObject item);

    public enum ListLayoutType { SingleColumn, SingleRow, FlowHorizontal }

    public class GList : GComponent
    {
        readonly List<GObject> _pool = new List<GObject>();
        int _selectedIndex = -1;
        bool _layoutSuspended;

        public string defaultItem;
        public ListItemRenderer itemRenderer;
        public ListLayoutType layout = ListLayoutType.SingleColumn;
        public int lineGap, columnGap;

        public GList()
        {
            // Every list gets a scroll pane in this stub. In FairyGUI, scrollPane is null unless
            // the list's overflow is set to scroll, so the null check in VListFinger never applies
            // here.
            scrollPane = new ScrollPane(this);
        }

        /// <summary>An item was clicked; context.data is the item.</summary>
        public EventListener onClickItem => Listener("onClickItem");

        /// <summary>Every item is still created, so item and child indexes stay equal.</summary>
        public void SetVirtual() { }

        #region Items
        /// <summary>Adds or pools items until there are value of them, then renders each.</summary>
        public int numItems
        {
            get => _children.Count;
            set
            {
                _layoutSuspended = true;
                try
                {
                    for (int i = _children.Count; i < value; i++) AddItemFromPool();
                    if (value < _children.Count) RemoveChildrenToPool(value);
                    if (itemRenderer != null)
                        for (int i = 0; i < value; i++) itemRenderer(i, _children[i]);
                }
                finally { _layoutSuspended = false; }
                Layout();
            }
        }

        /// <summary>Adds a defaultItem, reusing a pooled one.</summary>
        public GObject AddItemFromPool()
        {
            GObject obj = _pool.FindLast(o => o.resourceURL == defaultItem && !o.isDisposed);
            if (obj == null) obj = UIPackage.CreateObjectFromURL(defaultItem);
            else _pool.Remove(obj);
            return AddChild(obj);
        }

        /// <summary>Removes the items from index on, pooling them.</summary>
        public void RemoveChildrenToPool(int beginIndex = 0)
        {
            while (_children.Count > beginIndex)
            {
                GObject child = RemoveChildAt(beginIndex);
                if (child.resourceURL != null) _pool.Add(child);
            }
        }

        public override GObject AddChildAt(GObject child, int index)
        {
            base.AddChildAt(child, index);
            if (child is GButton button) button.selected = false;
            child.onClick.Add(OnClickItem);
            Layout();
            return child;
        }

        public override GObject RemoveChildAt(int index, bool dispose = false)
        {
            GObject child = _children[index];
            child.GetListener("onClick")?.Remove(OnClickItem);
            if (index == _selectedIndex) _selectedIndex = -1;
            else if (index < _selectedIndex) _selectedIndex--;
            base.RemoveChildAt(index, dispose);
            Layout();
            return child;
        }

        public override void Dispose()
        {
            foreach (GObject obj in _pool) obj.Dispose();
            _pool.Clear();
            base.Dispose();
        }
        #endregion

        #region Selection
        public int selectedIndex
        {
            get => _selectedIndex;
            set
            {
                _selectedIndex = value >= 0 && value < _children.Count ? value : -1;
                for (int i = 0; i < _children.Count; i++)
                    if (_children[i] is GButton b) b.selected = i == _selectedIndex;
            }
        }

        void OnClickItem(EventContext context)
        {
            GObject item = context.sender as GObject;
            if (item == null || item.parent != this) return;
            selectedIndex = GetChildIndex(item);
            onClickItem.Call(item);
        }
        #endregion

        #region Layout
        /// <summary>Sets the list's height (width for a row) to show the first itemCount items.</summary>
        public void ResizeToFit(int itemCount)
        {
            Layout();
            bool row = layout == ListLayoutType.SingleRow;
            float size = 0;
            for (int i = 0; i < itemCount && i < _children.Count; i++)
                size = Math.Max(size, row ? _children[i].x + _children[i].width : _children[i].y + _children[i].height);
            if (row) width = size;
            else height = size;
        }

        public void ScrollToView(int index, bool ani = false, bool setFirst = false)
        {
            scrollPane.ScrollToView(_children[index], ani, setFirst);
        }

        internal void OnItemSizeChanged() => Layout();

        void Layout()
        {
            if (_layoutSuspended) return;
            float cx = 0, cy = 0, lineSize = 0;
            int inLine = 0;
            foreach (GObject c in _children)
            {
                switch (layout)
                {
                    case ListLayoutType.SingleColumn:
                        c.SetXY(c.x, cy);
                        cy += c.height + lineGap;
                        break;
                    case ListLayoutType.SingleRow:
                        c.SetXY(cx, c.y);
                        cx += c.width + columnGap;
                        break;
                    default:
                        if (inLine > 0 && cx + c.width > width)
                        {
                            cx = 0; cy += lineSize + lineGap; lineSize = 0; inLine = 0;
                        }
                        c.SetXY(cx, cy);
                        cx += c.width + columnGap;
                        lineSize = Math.Max(lineSize, c.height);
                        inLine++;
                        break;
                }
            }
            scrollPane.ScrollTo(scrollPane.posY);
        }
        #endregion
    }
}
