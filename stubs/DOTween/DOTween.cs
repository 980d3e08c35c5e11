// Stand-in for DOTween's static entry point, its eases and the settings, control and shortcut
// extension methods the scripts call. Tweens run from a hidden component updated by the frame loop.
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease
    {
        Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic,
        InQuart, OutQuart, InOutQuart, InQuint, OutQuint, InOutQuint, InExpo, OutExpo, InOutExpo, InCirc, OutCirc,
        InOutCirc, InElastic, OutElastic, InOutElastic, InBack, OutBack, InOutBack, InBounce, OutBounce, InOutBounce,
        Flash, InFlash, OutFlash, InOutFlash, INTERNAL_Zero, INTERNAL_Custom
    }

    internal static class Easing
    {
        /// <summary>
        /// Back eases always use this fixed overshoot, whereas DOTween takes the overshoot set on
        /// the tween.
        /// </summary>
        private const float Overshoot = 1.70158f;

        internal static float Evaluate(Ease ease, float t)
        {
            const float pi = Mathf.PI;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1f - Mathf.Cos(t * pi / 2f);
                case Ease.OutSine: return Mathf.Sin(t * pi / 2f);
                case Ease.InOutSine: return -(Mathf.Cos(pi * t) - 1f) / 2f;
                case Ease.InQuad: return t * t;
                // Unset always eases as OutQuad here, even after defaultEaseType is changed;
                // DOTween uses the default ease for Unset.
                case Ease.Unset:
                case Ease.OutQuad: return 1f - (1f - t) * (1f - t);
                case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : 1f - Mathf.Pow(-2f * t + 2f, 2f) / 2f;
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: return 1f - Mathf.Pow(1f - t, 3f);
                case Ease.InOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - Mathf.Pow(-2f * t + 2f, 3f) / 2f;
                case Ease.InQuart: return t * t * t * t;
                case Ease.OutQuart: return 1f - Mathf.Pow(1f - t, 4f);
                case Ease.InOutQuart: return t < 0.5f ? 8f * t * t * t * t : 1f - Mathf.Pow(-2f * t + 2f, 4f) / 2f;
                case Ease.InQuint: return t * t * t * t * t;
                case Ease.OutQuint: return 1f - Mathf.Pow(1f - t, 5f);
                case Ease.InOutQuint: return t < 0.5f ? 16f * t * t * t * t * t : 1f - Mathf.Pow(-2f * t + 2f, 5f) / 2f;
                case Ease.InExpo: return t == 0f ? 0f : Mathf.Pow(2f, 10f * t - 10f);
                case Ease.OutExpo: return t == 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
                case Ease.InOutExpo:
                    if (t == 0f || t == 1f) return t;
                    return t < 0.5f ? Mathf.Pow(2f, 20f * t - 10f) / 2f : (2f - Mathf.Pow(2f, -20f * t + 10f)) / 2f;
                case Ease.InCirc: return 1f - Mathf.Sqrt(1f - t * t);
                case Ease.OutCirc: return Mathf.Sqrt(1f - (t - 1f) * (t - 1f));
                case Ease.InOutCirc:
                    return t < 0.5f ? (1f - Mathf.Sqrt(1f - 4f * t * t)) / 2f : (Mathf.Sqrt(1f - Mathf.Pow(-2f * t + 2f, 2f)) + 1f) / 2f;
                case Ease.InBack: return (Overshoot + 1f) * t * t * t - Overshoot * t * t;
                case Ease.OutBack: return 1f + (Overshoot + 1f) * Mathf.Pow(t - 1f, 3f) + Overshoot * Mathf.Pow(t - 1f, 2f);
                case Ease.InOutBack:
                    {
                        const float c2 = Overshoot * 1.525f;
                        return t < 0.5f
                            ? (Mathf.Pow(2f * t, 2f) * ((c2 + 1f) * 2f * t - c2)) / 2f
                            : (Mathf.Pow(2f * t - 2f, 2f) * ((c2 + 1f) * (t * 2f - 2f) + c2) + 2f) / 2f;
                    }
                case Ease.InElastic:
                    if (t == 0f || t == 1f) return t;
                    return -Mathf.Pow(2f, 10f * t - 10f) * Mathf.Sin((t * 10f - 10.75f) * (2f * pi / 3f));
                case Ease.OutElastic:
                    if (t == 0f || t == 1f) return t;
                    return Mathf.Pow(2f, -10f * t) * Mathf.Sin((t * 10f - 0.75f) * (2f * pi / 3f)) + 1f;
                case Ease.InOutElastic:
                    if (t == 0f || t == 1f) return t;
                    return t < 0.5f
                        ? -(Mathf.Pow(2f, 20f * t - 10f) * Mathf.Sin((20f * t - 11.125f) * (2f * pi / 4.5f))) / 2f
                        : (Mathf.Pow(2f, -20f * t + 10f) * Mathf.Sin((20f * t - 11.125f) * (2f * pi / 4.5f))) / 2f + 1f;
                case Ease.InBounce: return 1f - OutBounce(1f - t);
                case Ease.OutBounce: return OutBounce(t);
                case Ease.InOutBounce: return t < 0.5f ? (1f - OutBounce(1f - 2f * t)) / 2f : (1f + OutBounce(2f * t - 1f)) / 2f;
                case Ease.INTERNAL_Zero: return 1f;
                // Flash, InFlash, OutFlash, InOutFlash and INTERNAL_Custom land here and run
                // linear, where DOTween flashes or follows a custom curve.
                default: return t;
            }
        }

        private static float OutBounce(float t)
        {
            const float n1 = 7.5625f, d1 = 2.75f;
            if (t < 1f / d1) return n1 * t * t;
            if (t < 2f / d1) return n1 * (t -= 1.5f / d1) * t + 0.75f;
            if (t < 2.5f / d1) return n1 * (t -= 2.25f / d1) * t + 0.9375f;
            return n1 * (t -= 2.625f / d1) * t + 0.984375f;
        }
    }

    /// <summary>Drives the running tweens from the frame loop.</summary>
    public sealed class DOTweenComponent : MonoBehaviour
    {
        private void Update()
        {
            DOTween.Update(Time.deltaTime, Time.unscaledDeltaTime);
        }
    }

    public static class DOTween
    {
        private static readonly List<Tween> _tweens = new List<Tween>();
        private static DOTweenComponent _component;

        public static float timeScale = 1f;
        public static Ease defaultEaseType = Ease.OutQuad;
        public static bool defaultAutoKill = true;
        public static LoopType defaultLoopType = LoopType.Restart;
        public static bool useSafeMode = true;
        public static LogBehaviour logBehaviour = LogBehaviour.ErrorsOnly;

        internal static void Add(Tween t)
        {
            if (t.parent != null) return;
            if (!_tweens.Contains(t)) _tweens.Add(t);
            if (!_component)
            {
                var go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                _component = go.AddComponent<DOTweenComponent>();
            }
        }

        internal static void Remove(Tween t) { _tweens.Remove(t); }

        internal static void Update(float deltaTime, float unscaledDeltaTime)
        {
            foreach (var t in _tweens.ToList())
            {
                if (t.killed || !t.playing || !_tweens.Contains(t)) continue;
                var dt = (t.independentUpdate ? unscaledDeltaTime : deltaTime) * t.timeScale * timeScale;
                // The exception is caught whatever useSafeMode holds; in DOTween, turning safe
                // mode off lets it through.
                try
                {
                    t.Advance(dt);
                }
                catch (Exception e)
                {
                    // As DOTween's safe mode: a tween whose target is gone is killed, the rest go on.
                    Debug.LogWarning("DOTween: a tween failed and was killed: " + e.Message);
                    t.Kill();
                }
            }
        }

        /// <summary>
        /// Returns null and ignores its arguments, so chaining SetCapacity on the result throws
        /// NullReferenceException; DOTween returns an object for that chain and applies the
        /// settings.
        /// </summary>
        public static IDOTweenInit Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null) { return null; }

        /// <summary>
        /// Does nothing; DOTween resizes its tween pools.
        /// </summary>
        public static void SetTweensCapacity(int tweenersCapacity, int sequencesCapacity) { }

        public static Sequence Sequence()
        {
            var s = new Sequence();
            Add(s);
            return s;
        }

        internal static TweenerCore<T> Create<T>(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration,
            Func<T, T, float, T> lerp, Func<T, T, T> add, Func<T, T, T> subtract)
        {
            var t = new TweenerCore<T>(getter, setter, endValue, duration, lerp, add, subtract);
            Add(t);
            return t;
        }

        public static TweenerCore<float> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Create(getter, setter, endValue, duration, (a, b, r) => a + (b - a) * r, (a, b) => a + b, (a, b) => a - b);
        }

        public static TweenerCore<int> To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return Create(getter, setter, endValue, duration, (a, b, r) => (int)Math.Round(a + (b - a) * (double)r), (a, b) => a + b, (a, b) => a - b);
        }

        public static TweenerCore<long> To(DOGetter<long> getter, DOSetter<long> setter, long endValue, float duration)
        {
            return Create(getter, setter, endValue, duration, (a, b, r) => (long)Math.Round(a + (b - a) * (double)r), (a, b) => a + b, (a, b) => a - b);
        }

        public static TweenerCore<double> To(DOGetter<double> getter, DOSetter<double> setter, double endValue, float duration)
        {
            return Create(getter, setter, endValue, duration, (a, b, r) => a + (b - a) * r, (a, b) => a + b, (a, b) => a - b);
        }

        public static TweenerCore<Vector2> To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
        {
            return Create(getter, setter, endValue, duration, (a, b, r) => a + (b - a) * r, (a, b) => a + b, (a, b) => a - b);
        }

        public static TweenerCore<Vector3> To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Create(getter, setter, endValue, duration, (a, b, r) => a + (b - a) * r, (a, b) => a + b, (a, b) => a - b);
        }

        public static TweenerCore<Color> To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return Create(getter, setter, endValue, duration, (a, b, r) => a + (b - a) * r, (a, b) => a + b, (a, b) => a - b);
        }

        public static int Kill(object targetOrId, bool complete = false)
        {
            var found = _tweens.Where(t => Equals(t.target, targetOrId) || Equals(t.id, targetOrId)).ToList();
            foreach (var t in found) t.Kill(complete);
            return found.Count;
        }

        public static int KillAll(bool complete = false)
        {
            var all = _tweens.ToList();
            foreach (var t in all) t.Kill(complete);
            return all.Count;
        }

        public static void Clear(bool destroy = false)
        {
            // Only forgets the tweens: none is marked killed, and destroy is ignored; DOTween
            // kills every tween and resets its pools.
            _tweens.Clear();
        }

        public static int Complete(object targetOrId)
        {
            var found = _tweens.Where(t => Equals(t.target, targetOrId) || Equals(t.id, targetOrId)).ToList();
            foreach (var t in found) t.Complete();
            return found.Count;
        }

        public static int Pause(object targetOrId)
        {
            var found = _tweens.Where(t => Equals(t.target, targetOrId) || Equals(t.id, targetOrId)).ToList();
            // Sets the flag only, so no onPause callback fires, unlike TweenExtensions.Pause here
            // and DOTween's own Pause.
            foreach (var t in found) t.playing = false;
            return found.Count;
        }

        public static int Play(object targetOrId)
        {
            var found = _tweens.Where(t => Equals(t.target, targetOrId) || Equals(t.id, targetOrId)).ToList();
            // No onPlay callback fires here, unlike DOTween's Play.
            foreach (var t in found) t.playing = true;
            return found.Count;
        }

        public static int Restart(object targetOrId)
        {
            var found = _tweens.Where(t => Equals(t.target, targetOrId) || Equals(t.id, targetOrId)).ToList();
            foreach (var t in found) t.Restart();
            return found.Count;
        }

        public static bool IsTweening(object targetOrId)
        {
            // A paused tween counts as not tweening here; DOTween's IsTweening, by default, counts
            // any active tween, playing or not.
            return _tweens.Any(t => (Equals(t.target, targetOrId) || Equals(t.id, targetOrId)) && t.playing && !t.completed);
        }

        public static int TotalPlayingTweens() { return _tweens.Count(t => t.playing && !t.completed); }

        internal static List<Tween> TweensOf(object target) { return _tweens.Where(t => Equals(t.target, target)).ToList(); }
    }

    public interface IDOTweenInit
    {
        IDOTweenInit SetCapacity(int tweenersCapacity, int sequencesCapacity);
    }
}
