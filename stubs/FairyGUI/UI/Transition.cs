// Stand-in for FairyGUI's Transition: no tweening, it only plays for its view duration (times and delay honoured) and then calls back.
using System.Collections.Generic;
using UnityEngine;

namespace FairyGUI
{
    public delegate void PlayCompleteCallback();

    public class Transition
    {
        readonly Dictionary<string, object[]> _values = new Dictionary<string, object[]>();
        readonly TimerCallback _tick;
        PlayCompleteCallback _onComplete;
        float _start, _total;

        public string name;
        public float duration;
        public GComponent owner { get; }
        public bool playing { get; private set; }

        public Transition(GComponent owner, string name, float duration)
        {
            this.owner = owner;
            this.name = name;
            this.duration = duration;
            _tick = Tick;
        }

        public void Play() => Play(1, 0, null);
        public void Play(PlayCompleteCallback onComplete) => Play(1, 0, onComplete);

        /// <summary>Plays times times (-1 = until stopped) after delay seconds; a play in progress is completed first.</summary>
        public void Play(int times, float delay, PlayCompleteCallback onComplete)
        {
            Stop(true, true);
            _onComplete = onComplete;
            _start = Time.time;
            _total = times < 0 ? float.MaxValue : (delay + duration * System.Math.Max(times, 1));
            playing = true;
            Timers.inst.Add(0.001f, 0, _tick);
        }

        public void Stop() => Stop(true, false);

        public void Stop(bool setToComplete, bool processCallback)
        {
            if (!playing) return;
            playing = false;
            Timers.inst.Remove(_tick);
            PlayCompleteCallback cb = _onComplete;
            _onComplete = null;
            if (processCallback) cb?.Invoke();
        }

        /// <summary>Keeps the values of the labelled step (nothing is tweened with them).</summary>
        public void SetValue(string label, params object[] aParams) { _values[label] = aParams; }

        void Tick(object param)
        {
            if (owner != null && owner.isDisposed) { Stop(false, false); return; }
            if (Time.time - _start >= _total) Stop(true, true);
        }
    }
}
