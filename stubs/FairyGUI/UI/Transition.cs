// Stand-in for FairyGUI's Transition: no tweening, it only plays for its view duration (times and delay honoured) and then calls back.
using UnityEngine;

namespace FairyGUI
{
    public delegate void PlayCompleteCallback();

    public class Transition
    {
        readonly GComponent _owner;
        readonly float _duration;
        readonly TimerCallback _tick;
        PlayCompleteCallback _onComplete;
        float _start, _total;

        public readonly string name;
        public bool playing { get; private set; }

        internal Transition(GComponent owner, string name, float duration)
        {
            _owner = owner;
            this.name = name;
            _duration = duration;
            _tick = Tick;
        }

        public void Play() => Play(1, 0, null);
        public void Play(PlayCompleteCallback onComplete) => Play(1, 0, onComplete);

        /// <summary>Plays times times (-1 = until stopped) after delay seconds; a play in progress completes first.</summary>
        public void Play(int times, float delay, PlayCompleteCallback onComplete)
        {
            Stop(true);
            _onComplete = onComplete;
            _start = Time.time;
            _total = times < 0 ? float.MaxValue : (delay + _duration * System.Math.Max(times, 1));
            playing = true;
            Timers.inst.Add(0.001f, 0, _tick);
        }

        internal void Stop(bool processCallback)
        {
            if (!playing) return;
            playing = false;
            Timers.inst.Remove(_tick);
            PlayCompleteCallback cb = _onComplete;
            _onComplete = null;
            if (processCallback) cb?.Invoke();
        }

        /// <summary>Nothing is tweened, so a step's values are not kept.</summary>
        public void SetValue(string label, params object[] aParams) { }

        void Tick(object param)
        {
            if (_owner.isDisposed) Stop(false);
            else if (Time.time - _start >= _total) Stop(true);
        }
    }
}
