// Stand-in for FairyGUI's GObject: a node of the UI tree under GRoot.inst; geometry is kept, nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

namespace FairyGUI
{
    public class GObject
    {
        public string name = "";
        public PackageItem packageItem;

        float _width, _height;
        string _text = "", _icon;
        DisplayObject _displayObject;
        readonly Dictionary<string, EventListener> _listeners = new Dictionary<string, EventListener>();

        public GComponent parent { get; internal set; }
        public bool isDisposed { get; private set; }
        public bool touchable = true;
        public float alpha = 1;
        public float pivotX, pivotY;
        public bool visible { get; set; } = true;
        public float scaleX { get; set; } = 1;
        public float scaleY { get; set; } = 1;
        public BlurFilter filter;

        #region Events
        internal EventListener GetListener(string type)
        {
            _listeners.TryGetValue(type, out EventListener l);
            return l;
        }

        internal EventListener Listener(string type)
        {
            if (!_listeners.TryGetValue(type, out EventListener l)) _listeners[type] = l = new EventListener(this, type);
            return l;
        }

        public EventListener onClick => Listener("onClick");
        public EventListener onTouchBegin => Listener("onTouchBegin");
        public EventListener onTouchEnd => Listener("onTouchEnd");
        public EventListener onAddedToStage => Listener("onAddedToStage");
        public EventListener onSizeChanged => Listener("onSizeChanged");
        #endregion

        #region Geometry
        public float x { get; set; }
        public float y { get; set; }
        public Vector2 xy { get => new Vector2(x, y); set => SetXY(value.x, value.y); }
        public void SetXY(float xv, float yv) { x = xv; y = yv; }

        public float width { get => _width; set => SetSize(value, _height); }
        public float height { get => _height; set => SetSize(_width, value); }

        public void SetSize(float wv, float hv)
        {
            if (_width == wv && _height == hv) return;
            _width = wv;
            _height = hv;
            GetListener("onSizeChanged")?.Call();
            if (parent is GList list) list.OnItemSizeChanged();
        }

        public void SetScale(float sx, float sy) { scaleX = sx; scaleY = sy; }

        public void SetPivot(float xv, float yv) { pivotX = xv; pivotY = yv; }

        /// <summary>Local point to GRoot coordinates: each ancestor adds its position and subtracts its scroll.</summary>
        public Vector2 LocalToGlobal(Vector2 pt)
        {
            for (GObject o = this; o != null && !(o is GRoot); o = o.parent)
            {
                // Scale is applied about each object's top-left corner, and the pivot is ignored.
                // FairyGUI scales about the pivot, so a window scaled by WindowExtend's Tween maps
                // points differently there.
                pt = new Vector2(o.x + pt.x * o.scaleX, o.y + pt.y * o.scaleY);
                if (o.parent?.scrollPane != null) pt.y -= o.parent.scrollPane.posY;
            }
            return pt;
        }

        public Vector2 GlobalToLocal(Vector2 pt)
        {
            Vector2 origin = LocalToGlobal(Vector2.zero);
            Vector2 unit = LocalToGlobal(Vector2.one) - origin;
            return new Vector2((pt.x - origin.x) / (unit.x == 0 ? 1 : unit.x), (pt.y - origin.y) / (unit.y == 0 ? 1 : unit.y));
        }
        #endregion

        #region State
        public virtual string text { get => _text; set => _text = value ?? ""; }
        public virtual string icon { get => _icon; set => _icon = value; }

        public GRoot root => GRoot.inst;

        public bool onStage => parent != null ? parent.onStage : this == GRoot.inst;

        /// <summary>The engine object for this node, placed at its global position.</summary>
        public DisplayObject displayObject
        {
            get
            {
                if (_displayObject == null)
                {
                    _displayObject = new DisplayObject(string.IsNullOrEmpty(name) ? GetType().Name : name);
                    // The engine object is created on first use as a root object kept across scene
                    // loads, and is moved to the global position on every read. In FairyGUI it is
                    // created with the node and sits under its parent's container.
                    Object.DontDestroyOnLoad(_displayObject.gameObject);
                }
                Vector2 g = LocalToGlobal(Vector2.zero);
                _displayObject.cachedTransform.position = new Vector3(g.x, -g.y, 0);
                return _displayObject;
            }
        }

        public string resourceURL => packageItem != null ? "ui://" + packageItem.owner.id + packageItem.id : null;

        public GComponent asCom => this as GComponent;
        #endregion

        #region Lifecycle
        public virtual void ConstructFromResource() { }

        public void RemoveFromParent() { parent?.RemoveChild(this); }

        /// <summary>Removes from the parent and drops the listeners.</summary>
        public virtual void Dispose()
        {
            if (isDisposed) return;
            isDisposed = true;
            RemoveFromParent();
            _listeners.Clear();
            if (_displayObject != null)
            {
                _displayObject.Dispose();
                Object.Destroy(_displayObject.gameObject);
            }
        }

        /// <summary>Fires onAddedToStage on this node and every descendant, parents first.</summary>
        internal void BroadcastAdded()
        {
            var all = new List<GObject>();
            Collect(all);
            foreach (GObject o in all) o.GetListener("onAddedToStage")?.Call();
        }

        void Collect(List<GObject> all)
        {
            all.Add(this);
            if (this is GComponent com)
                foreach (GObject c in com.GetChildren()) c.Collect(all);
        }
        #endregion
    }
}
