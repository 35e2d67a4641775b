// Stand-in for Unity's player loop, Time and SceneManager: Engine.Step runs one frame; scenes are what the host registers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    // Stand-in entry: drives frames deterministically (Time follows Step only).
    public static class Engine
    {
        public static event Action onFrame;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> _destroyQueue = new List<Object>();
        static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();
        static string _root;

        // Folder holding Assets/: env GAME_ROOT, else the nearest parent of the working or program folder holding Assets/Resources.
        public static string rootPath
        {
            get
            {
                string env = Environment.GetEnvironmentVariable("GAME_ROOT");
                if (!string.IsNullOrEmpty(env)) return env;
                return _root ??= FindRoot(Directory.GetCurrentDirectory()) ?? FindRoot(AppContext.BaseDirectory) ?? Directory.GetCurrentDirectory();
            }
        }

        static string FindRoot(string dir)
        {
            for (var d = new DirectoryInfo(dir); d != null; d = d.Parent)
                if (Directory.Exists(Path.Combine(d.FullName, "Assets", "Resources"))) return d.FullName;
            return null;
        }

        // One frame: Time advances by dt; pending Starts; Update; coroutines; LateUpdate; onFrame; destroy queue.
        public static void Step(float dt)
        {
            Time.frameCount++;
            Time.deltaTime = dt;
            Time.time += dt;
            foreach (MonoBehaviour mb in Live())
                if (!mb._started) { mb._started = true; Call(mb, "Start"); }
            foreach (MonoBehaviour mb in Live()) if (mb._started) Call(mb, "Update");
            foreach (Coroutine co in coroutines.ToArray()) co.Tick();
            coroutines.RemoveAll(c => c.done);
            foreach (MonoBehaviour mb in Live()) if (mb._started) Call(mb, "LateUpdate");
            onFrame?.Invoke();
            while (_destroyQueue.Count > 0)
            {
                Object o = _destroyQueue[0];
                _destroyQueue.RemoveAt(0);
                DestroyNow(o);
            }
        }

        public static void Run(float seconds, float dt)
        {
            for (int n = (int)Math.Ceiling(seconds / dt - 1e-4); n > 0; n--) Step(dt);
        }

        // Registers what a scene holds: build creates its objects when the scene loads.
        public static void RegisterScene(string name, Action build) => _scenes[name] = build;

        // Calls the named method on every script of every active object (e.g. OnApplicationFocus).
        public static void Broadcast(string methodName, object value)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb && mb.gameObject.activeInHierarchy) Call(mb, methodName, value);
        }

        internal static void LoadScene(string name)
        {
            if (!_scenes.TryGetValue(name, out Action build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered");
                return;
            }
            foreach (GameObject go in objects.ToArray())
                if (go && go.transform.parent == null && !go._keep) DestroyNow(go);
            System.Console.WriteLine("[scene] " + name);
            build();
        }

        static IEnumerable<MonoBehaviour> Live()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb && mb.enabled && mb._awoken && mb.gameObject.activeInHierarchy) yield return mb;
        }

        // Puts a tree made outside the scene (a prefab copy) into it, then wakes its active scripts.
        internal static void Register(GameObject go)
        {
            Add(go);
            if (go.activeInHierarchy) Activate(go);
        }

        static void Add(GameObject g)
        {
            g._inScene = true;
            objects.Add(g);
            foreach (Component c in g._components) if (c is MonoBehaviour mb) behaviours.Add(mb);
            foreach (Transform t in g.transform) Add(t.gameObject);
        }

        // Wakes the scripts of an object that just became active, and of its active children.
        internal static void Activate(GameObject go)
        {
            foreach (Component c in go._components.ToArray()) if (c is MonoBehaviour mb && mb) mb.Wake();
            foreach (Transform t in go.transform) if (t.gameObject._active) Activate(t.gameObject);
        }

        internal static void QueueDestroy(Object o) { if (!_destroyQueue.Contains(o)) _destroyQueue.Add(o); }

        static void DestroyNow(Object o)
        {
            if (!o) return;
            if (o is GameObject go)
            {
                foreach (Transform t in go.transform) DestroyNow(t.gameObject);
                foreach (Component c in go._components)
                {
                    if (c is MonoBehaviour mb) { if (mb._awoken) Call(mb, "OnDestroy"); behaviours.Remove(mb); }
                    c._destroyed = true;
                }
                go.transform.SetParent(null);
                objects.Remove(go);
            }
            o._destroyed = true;
        }

        // Calls a method by name (any access, declared anywhere in the class chain); false when there is none.
        internal static bool Call(MonoBehaviour target, string name, object arg = null)
        {
            Type type = target.GetType();
            if (!_methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                    foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (mi.Name == name && mi.GetParameters().Length <= 1) { m = mi; break; }
                _methods[(type, name)] = m;
            }
            if (m == null) return false;
            try { m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return true;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float realtimeSinceStartup => time;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Destroys what DontDestroyOnLoad did not keep, then builds the host's objects for the scene.
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
    }
}
