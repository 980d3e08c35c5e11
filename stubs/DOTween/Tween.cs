// Stand-in for DOTween (DG.Tweening): tweens advance with the engine's frame clock and set their
// values as they go; at the end they set the end value and fire OnComplete. A Sequence runs what was
// appended, joined and inserted in time order; SetLoops(-1) never completes; Kill stops a tween
// without completing it unless asked to.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);

    namespace Core
    {
        public delegate T DOGetter<out T>();
        public delegate void DOSetter<in T>(T pNewValue);
    }

    public enum LoopType { Restart, Yoyo, Incremental }

    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }

    public enum ScrambleMode { None, All, Uppercase, Lowercase, Numerals, Custom }

    public enum UpdateType { Normal, Late, Fixed, Manual }

    public enum AutoPlay { None, AutoPlaySequences, AutoPlayTweeners, All }

    public enum LogBehaviour { Default, Verbose, ErrorsOnly }

    public abstract class Tween
    {
        public float timeScale = 1f;
        public bool isBackwards;
        public object id;
        public string stringId;
        public int intId = -999;
        public object target;
        public TweenCallback onPlay;
        public TweenCallback onPause;
        public TweenCallback onRewind;
        public TweenCallback onUpdate;
        public TweenCallback onStepComplete;
        public TweenCallback onComplete;
        public TweenCallback onKill;

        internal float duration;
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease ease = DOTween.defaultEaseType;
        internal bool autoKill = DOTween.defaultAutoKill;
        internal bool independentUpdate;
        internal bool relative;
        internal bool playing = true;
        internal bool started;
        internal bool completed;
        internal bool killed;
        internal bool playedOnce;
        internal float delayElapsed;
        internal float elapsed;
        internal int completedLoops;
        internal Sequence parent;
        // Runs once, just before the start value is taken (shortcuts that tween one axis or the alpha).
        internal Action beforeStartup;

        public bool active { get { return !killed; } }

        internal float FullDuration { get { return loops < 0 ? float.PositiveInfinity : duration * loops; } }

        /// <summary>Moves the tween's clock by dt seconds (already scaled).</summary>
        internal void Advance(float dt)
        {
            if (killed || completed) return;
            // onPlay fires only once, at the first Advance, even while the delay is still running;
            // DOTween fires OnPlay after any delay, and again each time a paused tween resumes.
            if (!playedOnce)
            {
                playedOnce = true;
                if (onPlay != null) onPlay();
            }
            if (delayElapsed < delay)
            {
                delayElapsed += dt;
                if (delayElapsed < delay) return;
                dt = delayElapsed - delay;
            }
            Goto(elapsed + dt, true);
        }

        /// <summary>Puts the tween at time t (loops included), firing callbacks on the way.</summary>
        internal void Goto(float t, bool fireCallbacks)
        {
            if (killed) return;
            if (!started)
            {
                started = true;
                if (beforeStartup != null) beforeStartup();
                Startup();
            }
            var full = FullDuration;
            if (t >= full) t = full;
            elapsed = t;
            int loop;
            float local;
            if (duration <= 0f)
            {
                loop = loops < 0 ? 0 : loops - 1;
                local = duration;
            }
            else
            {
                loop = (int)Math.Floor(t / duration);
                local = t - loop * duration;
                if (t >= full && loops >= 0)
                {
                    loop = loops - 1;
                    local = duration;
                }
            }
            while (completedLoops < loop)
            {
                completedLoops++;
                OnLoopEnd(completedLoops);
                if (fireCallbacks && onStepComplete != null) onStepComplete();
            }
            bool reversed = loopType == LoopType.Yoyo && loop % 2 == 1;
            var position = reversed ? duration - local : local;
            ApplyAt(position, fireCallbacks);
            if (fireCallbacks && onUpdate != null) onUpdate();
            if (t >= full && !completed)
            {
                completed = true;
                if (fireCallbacks && onStepComplete != null) onStepComplete();
                if (fireCallbacks && onComplete != null) onComplete();
                if (autoKill && parent == null) Kill();
            }
        }

        internal virtual void Startup() { }

        internal virtual void OnLoopEnd(int loopsDone) { }

        internal abstract void ApplyAt(float position, bool fireCallbacks);

        internal float EasedRatio(float position)
        {
            if (duration <= 0f) return 1f;
            return Easing.Evaluate(ease, Mathf.Clamp01(position / duration));
        }

        internal void Kill(bool complete = false)
        {
            if (killed) return;
            if (complete) Complete();
            killed = true;
            playing = false;
            DOTween.Remove(this);
            if (onKill != null) onKill();
        }

        internal void Complete()
        {
            if (killed || completed) return;
            if (loops < 0)
            {
                ApplyAt(duration, true);
                return;
            }
            Goto(FullDuration, true);
        }

        internal void Restart()
        {
            if (killed) return;
            elapsed = 0f;
            delayElapsed = 0f;
            completed = false;
            completedLoops = 0;
            started = false;
            playing = true;
            Rewound();
            DOTween.Add(this);
        }

        internal virtual void Rewound() { }
    }

    public abstract class Tweener : Tween
    {
        public abstract void ChangeEndValue(object newEndValue, bool snapStartValue = false);
    }

    public sealed class TweenerCore<T> : Tweener
    {
        private readonly Core.DOGetter<T> _getter;
        private readonly Core.DOSetter<T> _setter;
        private readonly Func<T, T, float, T> _lerp;
        private readonly Func<T, T, T> _add;
        private readonly Func<T, T, T> _subtract;
        private T _endValue;
        private T _startValue;
        private T _change;
        private bool _from;

        internal TweenerCore(Core.DOGetter<T> getter, Core.DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp, Func<T, T, T> add, Func<T, T, T> subtract)
        {
            _getter = getter;
            _setter = setter;
            _endValue = endValue;
            _lerp = lerp;
            _add = add;
            _subtract = subtract;
            this.duration = duration;
        }

        public T startValue { get { return _startValue; } }
        public T endValue { get { return _endValue; } }

        internal void SetFrom()
        {
            _from = true;
        }

        internal override void Startup()
        {
            var current = _getter();
            if (_from)
            {
                _startValue = relative && _add != null ? _add(current, _endValue) : _endValue;
                _endValue = current;
                _setter(_startValue);
            }
            else
            {
                _startValue = current;
                if (relative && _add != null) _endValue = _add(current, _endValue);
            }
            if (_subtract != null) _change = _subtract(_endValue, _startValue);
        }

        internal override void OnLoopEnd(int loopsDone)
        {
            if (loopType == LoopType.Incremental && _add != null)
            {
                _startValue = _add(_startValue, _change);
                _endValue = _add(_endValue, _change);
            }
        }

        internal override void Rewound()
        {
            if (started && _from) _endValue = _startValue;
        }

        internal override void ApplyAt(float position, bool fireCallbacks)
        {
            _setter(_lerp(_startValue, _endValue, EasedRatio(position)));
        }

        public override void ChangeEndValue(object newEndValue, bool snapStartValue = false)
        {
            // The tween keeps its elapsed time and current position here, while DOTween's
            // ChangeEndValue also rewinds the tweener (without pausing it).
            _endValue = (T)newEndValue;
            if (snapStartValue) _startValue = _getter();
            if (_subtract != null) _change = _subtract(_endValue, _startValue);
        }
    }

    public sealed class Sequence : Tween
    {
        private sealed class Item
        {
            internal float time;
            internal Tween tween;
            internal TweenCallback callback;
            internal bool fired;
        }

        private readonly List<Item> _items = new List<Item>();
        private float _lastTweenStart;

        internal Sequence()
        {
            ease = Ease.Linear;
        }

        internal void AddTween(float time, Tween tween)
        {
            if (tween == null) return;
            DOTween.Remove(tween);
            tween.parent = this;
            tween.playing = false;
            _items.Add(new Item { time = time, tween = tween });
            _lastTweenStart = time;
            duration = Math.Max(duration, time + tween.delay + tween.FullDuration);
        }

        internal void AddCallback(float time, TweenCallback callback)
        {
            _items.Add(new Item { time = time, callback = callback });
            duration = Math.Max(duration, time);
        }

        internal float LastTweenStart { get { return _lastTweenStart; } }

        internal void AddInterval(float interval)
        {
            duration += interval;
        }

        internal void ShiftAll(float by)
        {
            foreach (var item in _items) item.time += by;
            duration += by;
        }

        internal override void OnLoopEnd(int loopsDone)
        {
            // The rest of the finished loop plays out before the items start over.
            foreach (var item in _items.OrderBy(i => i.time))
            {
                if (item.tween != null && !item.tween.killed) item.tween.Goto(item.tween.delay + item.tween.FullDuration, true);
                else if (item.callback != null && !item.fired)
                {
                    item.fired = true;
                    item.callback();
                }
            }
            // With Yoyo the nested tweens are not reset, so they stay completed and every later
            // loop, backward or forward, leaves them and the callbacks already fired as they are;
            // DOTween instead plays a Yoyo sequence backwards through its tweens and callbacks.
            if (loopType != LoopType.Yoyo)
            {
                foreach (var item in _items)
                {
                    item.fired = false;
                    if (item.tween != null && !item.tween.killed)
                    {
                        item.tween.completed = false;
                        item.tween.completedLoops = 0;
                        item.tween.elapsed = 0f;
                        item.tween.Goto(0f, false);
                    }
                }
            }
        }

        internal override void Rewound()
        {
            foreach (var item in _items)
            {
                item.fired = false;
                if (item.tween != null)
                {
                    item.tween.completed = false;
                    item.tween.completedLoops = 0;
                    item.tween.elapsed = 0f;
                    item.tween.delayElapsed = 0f;
                }
            }
        }

        internal override void ApplyAt(float position, bool fireCallbacks)
        {
            foreach (var item in _items.OrderBy(i => i.time).ToList())
            {
                if (killed) return;
                if (item.callback != null)
                {
                    if (!item.fired && position >= item.time)
                    {
                        item.fired = true;
                        if (fireCallbacks) item.callback();
                    }
                    continue;
                }
                var tween = item.tween;
                if (tween.killed) continue;
                var local = position - item.time - tween.delay;
                if (local < 0f)
                {
                    continue;
                }
                if (tween.completed) continue;
                tween.Goto(Math.Min(local, tween.FullDuration), fireCallbacks);
            }
        }
    }
}
