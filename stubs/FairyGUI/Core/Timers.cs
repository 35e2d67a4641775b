// Stand-in for FairyGUI's Timers: interval callbacks driven by the engine stand-in's frames (Engine.onFrame, Time.deltaTime).
using System.Collections.Generic;
using UnityEngine;

namespace FairyGUI
{
    public delegate void TimerCallback(object param);

    public class Timers
    {
        class Anymous_T
        {
            public float interval;
            public int repeat;
            public TimerCallback callback;
            public object param;
            public float elapsed;
            public bool deleted;
        }

        static readonly Timers _inst = new Timers();
        public static Timers inst => _inst;

        readonly Dictionary<TimerCallback, Anymous_T> _items = new Dictionary<TimerCallback, Anymous_T>();

        Timers() { Engine.onFrame += Update; }

        /// <summary>Calls back every interval seconds, repeat times (0 = until removed); adding again restarts.</summary>
        public void Add(float interval, int repeat, TimerCallback callback, object callbackParam = null)
        {
            if (callback == null) return;
            if (_items.TryGetValue(callback, out Anymous_T t)) t.deleted = true;
            _items[callback] = new Anymous_T { interval = interval, repeat = repeat, callback = callback, param = callbackParam };
        }

        public void Remove(TimerCallback callback)
        {
            if (callback == null || !_items.TryGetValue(callback, out Anymous_T t)) return;
            t.deleted = true;
            _items.Remove(callback);
        }

        void Update()
        {
            float dt = Time.deltaTime;
            foreach (Anymous_T t in new List<Anymous_T>(_items.Values))
            {
                if (t.deleted) continue;
                t.elapsed += dt;
                if (t.elapsed < t.interval) continue;
                t.elapsed -= t.interval;
                if (t.elapsed < 0 || t.elapsed > 0.03f) t.elapsed = 0;
                if (t.repeat > 0 && --t.repeat == 0) Remove(t.callback);
                try { t.callback(t.param); }
                catch (System.Exception e) { Debug.LogException(e); }
            }
        }
    }
}
