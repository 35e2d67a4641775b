// Stand-in for FairyGUI's GComponent: children by name and index, controllers, transitions, an optional scroll pane.
using System;
using System.Collections.Generic;
using FairyGUI.Utils;

namespace FairyGUI
{
    public class GComponent : GObject
    {
        internal readonly List<GObject> _children = new List<GObject>();
        readonly List<Controller> _controllers = new List<Controller>();
        readonly List<Transition> _transitions = new List<Transition>();

        public ScrollPane scrollPane { get; internal set; }

        #region Children
        public int numChildren => _children.Count;

        public GObject[] GetChildren() => _children.ToArray();

        public GObject GetChildAt(int index) => _children[index];

        public GObject GetChild(string name) => _children.Find(c => c.name == name);

        public int GetChildIndex(GObject child) => _children.IndexOf(child);

        public void SetChildIndex(GObject child, int index)
        {
            // An object that is not a child is inserted into the list here without its parent
            // being set. FairyGUI throws an ArgumentException when the object is not a child of
            // this component.
            _children.Remove(child);
            _children.Insert(Math.Max(0, Math.Min(index, _children.Count)), child);
        }

        public GObject AddChild(GObject child) => AddChildAt(child, _children.Count);

        /// <summary>Adds (or moves) the child; onAddedToStage fires when on stage.</summary>
        public virtual GObject AddChildAt(GObject child, int index)
        {
            if (child.parent == this)
            {
                SetChildIndex(child, index);
                return child;
            }
            child.RemoveFromParent();
            _children.Insert(index, child);
            child.parent = this;
            if (onStage) child.BroadcastAdded();
            return child;
        }

        public GObject RemoveChild(GObject child, bool dispose = false)
        {
            int i = _children.IndexOf(child);
            if (i >= 0) RemoveChildAt(i, dispose);
            return child;
        }

        public virtual GObject RemoveChildAt(int index, bool dispose = false)
        {
            GObject child = _children[index];
            _children.RemoveAt(index);
            child.parent = null;
            if (dispose) child.Dispose();
            return child;
        }

        public void RemoveChildren(int beginIndex, int endIndex, bool dispose)
        {
            if (endIndex < 0 || endIndex >= _children.Count) endIndex = _children.Count - 1;
            for (int i = beginIndex; i <= endIndex; i++) RemoveChildAt(beginIndex, dispose);
        }
        #endregion

        #region Controllers and transitions
        public List<Controller> Controllers => _controllers;
        public Controller GetController(string name) => _controllers.Find(c => c.name == name);

        internal void AddController(Controller controller) => _controllers.Add(controller);

        public Transition GetTransition(string name) => _transitions.Find(t => t.name == name);
        internal void AddTransition(Transition transition) => _transitions.Add(transition);
        #endregion

        #region Construction
        /// <summary>Builds the package view, then calls ConstructFromXML.</summary>
        public override void ConstructFromResource()
        {
            if (packageItem == null) return;
            UIPackage.Build(this, packageItem.xml, packageItem);
            ConstructFromXML(packageItem.xml);
        }

        /// <summary>Generated classes bind their children here.</summary>
        public virtual void ConstructFromXML(XML xml) { }

        /// <summary>Bottom of the lowest child.</summary>
        internal float ContentHeight()
        {
            float h = 0;
            foreach (GObject c in _children) h = Math.Max(h, c.y + c.height);
            return h;
        }

        public override void Dispose()
        {
            if (isDisposed) return;
            foreach (Transition t in _transitions) t.Stop(false);
            base.Dispose();
            for (int i = _children.Count - 1; i >= 0; i--)
            {
                GObject c = _children[i];
                _children.RemoveAt(i);
                c.parent = null;
                c.Dispose();
            }
        }
        #endregion
    }
}
