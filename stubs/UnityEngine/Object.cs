// Stand-in for Unity's Object/GameObject/Component/Transform/MonoBehaviour: an in-memory object tree whose lifecycle Engine drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool _destroyed;
        public virtual string name { get; set; }

        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o._destroyed;
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (!a && !b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object u ? this == u : o == null && !this;
        public override int GetHashCode() => base.GetHashCode();

        internal Object Clone() => (Object)MemberwiseClone();

        // Copies a GameObject tree (what src/ instantiates) into the scene and wakes it.
        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject can be copied here, while Unity also accepts a component (copying
            // its object) or other assets.
            if (!(original is GameObject src) || !src) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject go = GameObject.CloneTree(src, null);
            go.name = src.name + "(Clone)";
            Engine.Register(go);
            return (T)(Object)go;
        }

        public static void Destroy(Object obj) { if (obj) Engine.QueueDestroy(obj); }

        /// <summary>
        /// A component passed here is ignored, while Unity keeps the component's object.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { if (target is GameObject go && go) go.transform.root.gameObject._keep = true; }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

        public static Object FindObjectOfType(Type type) => LiveObjects().FirstOrDefault(type.IsInstanceOfType);

        // Active scene objects and their components, in creation order.
        internal static IEnumerable<Object> LiveObjects()
        {
            foreach (GameObject go in Engine.objects.ToArray())
                if (go && go.activeInHierarchy)
                {
                    yield return go;
                    foreach (Component c in go._components.ToArray()) yield return c;
                }
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _active = true, _inScene, _keep;
        public Transform transform { get; }

        public GameObject(string name) : this(name, true) { }
        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            _components.Add(transform);
            _inScene = inScene;
            if (inScene) Engine.objects.Add(this);
        }

        public static GameObject Find(string name) => LiveObjects().OfType<GameObject>().FirstOrDefault(g => g.name == name);
        public bool activeSelf => _active;
        public bool activeInHierarchy => _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (_active == value) return;
            bool was = activeInHierarchy;
            _active = value;
            // Only Awake runs on activation; OnEnable and OnDisable are never called here, unlike
            // Unity, where they also run when enabled changes.
            if (_inScene && !was && activeInHierarchy) Engine.Activate(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            _components.Add(c);
            if (_inScene && c is MonoBehaviour mb)
            {
                Engine.behaviours.Add(mb);
                if (activeInHierarchy) mb.Wake();
            }
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => _components.Find(c => type.IsInstanceOfType(c));

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        // Active objects only, this one first.
        public T[] GetComponentsInChildren<T>()
        {
            var list = new List<T>();
            Collect(this, list);
            return list.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> list)
        {
            if (!go._active) return;
            list.AddRange(go._components.OfType<T>());
            foreach (Transform child in go.transform) Collect(child.gameObject, list);
        }

        // Calls the named method (any access, none or one parameter) on every MonoBehaviour of this object.
        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy) return;
            bool found = false;
            foreach (Component c in _components.ToArray())
                if (c is MonoBehaviour mb && c) found |= Engine.Call(mb, methodName, value);
            if (!found) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        internal static GameObject CloneTree(GameObject src, Transform parent)
        {
            var go = new GameObject(src.name, false) { _active = src._active };
            go.transform.position = src.transform.position;
            go.transform.localScale = src.transform.localScale;
            foreach (Component c in src._components)
            {
                if (c is Transform) continue;
                // This is a memberwise copy, so lists, arrays and references to objects in the
                // tree stay shared with the original. Unity copies serialized fields and remaps
                // references inside the copied tree.
                var copy = (Component)c.Clone();
                copy.gameObject = go;
                if (copy is MonoBehaviour mb) mb.ResetState();
                go._components.Add(copy);
            }
            go.transform.SetParent(parent);
            foreach (Transform child in src.transform) CloneTree(child.gameObject, go.transform);
            return go;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject?.transform;
        public override string name { get => gameObject?.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    public class Transform : Component, IEnumerable
    {
        readonly List<Transform> _children = new List<Transform>();
        Transform _parent;
        // The world position, kept as set (no caller moves a parent).
        public Vector3 position { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Transform parent { get => _parent; set => SetParent(value); }
        public Transform root => _parent == null ? this : _parent.root;
        public Transform GetChild(int index) => _children[index];
        public IEnumerator GetEnumerator() => _children.ToArray().GetEnumerator();

        internal void SetParent(Transform p)
        {
            _parent?._children.Remove(this);
            _parent = p;
            p?._children.Add(this);
        }

        // A direct child by name.
        public Transform Find(string n) => _children.Find(c => c.name == n);
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool _awoken, _started;

        internal void ResetState() { _awoken = _started = false; _destroyed = false; }

        internal void Wake()
        {
            if (_awoken) return;
            _awoken = true;
            Engine.Call(this, "Awake");
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine(this, routine);
            Engine.coroutines.Add(co);
            co.Advance();
            return co;
        }

    }

    // A running IEnumerator, advanced at start and then once a frame (web requests are done at once).
    public sealed class Coroutine
    {
        readonly MonoBehaviour _owner;
        readonly IEnumerator _routine;
        int _frame;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { _owner = owner; _routine = routine; }

        internal void Tick()
        {
            if (!_owner || !_owner.gameObject.activeInHierarchy) done = true;
            // Whatever the routine yields is ignored, so each yield waits exactly one frame, and
            // waiting for seconds or for a nested coroutine takes no longer. In Unity, these waits
            // last as long as asked.
            if (!done && Time.frameCount > _frame) Advance();
        }

        internal void Advance()
        {
            _frame = Time.frameCount;
            try { done = !_routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); done = true; }
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public class UnityException : Exception { }
}
