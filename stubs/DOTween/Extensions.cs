// Stand-in for DOTween's settings, control and shortcut extension methods.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }

        /// <summary>
        /// overshoot is ignored: Back eases keep the fixed overshoot in Easing, while DOTween
        /// applies this value.
        /// </summary>
        public static T SetEase<T>(this T t, Ease ease, float overshoot) where T : Tween { t.ease = ease; return t; }

        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops == 0 ? 1 : loops; return t; }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }

        public static T SetAutoKill<T>(this T t) where T : Tween { t.autoKill = true; return t; }

        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween { t.autoKill = autoKillOnCompletion; return t; }

        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.independentUpdate = isIndependentUpdate; return t; }

        /// <summary>
        /// updateType is ignored: every tween advances in Update, where DOTween can use fixed, late
        /// or manual updates.
        /// </summary>
        public static T SetUpdate<T>(this T t, UpdateType updateType, bool isIndependentUpdate = false) where T : Tween { t.independentUpdate = isIndependentUpdate; return t; }

        public static T SetRelative<T>(this T t) where T : Tween { t.relative = true; return t; }

        public static T SetRelative<T>(this T t, bool isRelative) where T : Tween { t.relative = isRelative; return t; }

        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }

        public static T SetTarget<T>(this T t, object target) where T : Tween { t.target = target; return t; }

        public static T SetRecyclable<T>(this T t, bool recyclable = true) where T : Tween { return t; }

        /// <summary>
        /// Does nothing, so duration stays in seconds; in DOTween a speed-based tween reads it as
        /// units per second.
        /// </summary>
        public static T SetSpeedBased<T>(this T t, bool isSpeedBased = true) where T : Tween { return t; }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }

        /// <summary>
        /// OnStart and OnPlay share one callback slot here, so each replaces the other; DOTween
        /// keeps them apart and calls OnStart only once, on the first start.
        /// </summary>
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onPlay = action; return t; }

        public static T OnPlay<T>(this T t, TweenCallback action) where T : Tween { t.onPlay = action; return t; }

        public static T OnPause<T>(this T t, TweenCallback action) where T : Tween { t.onPause = action; return t; }

        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween { t.onKill = action; return t; }

        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween { t.onStepComplete = action; return t; }

        public static T OnRewind<T>(this T t, TweenCallback action) where T : Tween { t.onRewind = action; return t; }

        public static TweenerCore<TValue> From<TValue>(this TweenerCore<TValue> t) { t.SetFrom(); return t; }

        public static TweenerCore<TValue> From<TValue>(this TweenerCore<TValue> t, bool isRelative)
        {
            t.relative = isRelative;
            t.SetFrom();
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t)
        {
            s.AddTween(s.duration, t);
            return s;
        }

        public static Sequence Prepend(this Sequence s, Tween t)
        {
            var length = t == null ? 0f : t.delay + t.FullDuration;
            s.ShiftAll(length);
            s.AddTween(0f, t);
            return s;
        }

        public static Sequence Join(this Sequence s, Tween t)
        {
            s.AddTween(s.LastTweenStart, t);
            return s;
        }

        public static Sequence Insert(this Sequence s, float atPosition, Tween t)
        {
            s.AddTween(atPosition, t);
            return s;
        }

        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            s.AddInterval(interval);
            return s;
        }

        public static Sequence PrependInterval(this Sequence s, float interval)
        {
            s.ShiftAll(interval);
            return s;
        }

        public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
        {
            s.AddCallback(s.duration, callback);
            return s;
        }

        public static Sequence InsertCallback(this Sequence s, float atPosition, TweenCallback callback)
        {
            s.AddCallback(atPosition, callback);
            return s;
        }

        public static Sequence PrependCallback(this Sequence s, TweenCallback callback)
        {
            s.AddCallback(0f, callback);
            return s;
        }
    }

    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : Tween
        {
            if (t.killed) return t;
            t.playing = true;
            DOTween.Add(t);
            return t;
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            if (t.playing && t.onPause != null) t.onPause();
            t.playing = false;
            return t;
        }

        public static void TogglePause(this Tween t) { t.playing = !t.playing; }

        public static void PlayForward(this Tween t) { t.Play(); }

        public static void Kill(this Tween t, bool complete = false) { t.Kill(complete); }

        public static void Complete(this Tween t) { t.Complete(); }

        /// <summary>
        /// withCallbacks is ignored, unlike DOTween, where false skips the callbacks.
        /// </summary>
        public static void Complete(this Tween t, bool withCallbacks) { t.Complete(); }

        /// <summary>
        /// includeDelay is ignored; DOTween skips the delay when it is false.
        /// </summary>
        public static void Restart(this Tween t, bool includeDelay = true, float changeDelayTo = -1f)
        {
            if (changeDelayTo >= 0f) t.delay = changeDelayTo;
            t.Restart();
        }

        /// <summary>
        /// includeDelay is ignored, as in Restart.
        /// </summary>
        public static void Rewind(this Tween t, bool includeDelay = true)
        {
            if (t.killed) return;
            if (t.started) t.Goto(0f, false);
            t.elapsed = 0f;
            t.delayElapsed = 0f;
            t.completed = false;
            t.completedLoops = 0;
            t.playing = false;
            if (t.onRewind != null) t.onRewind();
        }

        public static void Goto(this Tween t, float to, bool andPlay = false)
        {
            t.Goto(to, false);
            t.playing = andPlay;
        }

        public static bool IsActive(this Tween t) { return t != null && !t.killed; }

        public static bool IsPlaying(this Tween t) { return t != null && !t.killed && t.playing && !t.completed; }

        public static bool IsComplete(this Tween t) { return t.completed; }

        public static float Duration(this Tween t, bool includeLoops = true) { return includeLoops ? t.FullDuration : t.duration; }

        public static float Elapsed(this Tween t, bool includeLoops = true) { return includeLoops ? t.elapsed : (t.duration <= 0f ? 0f : t.elapsed % t.duration); }

        public static float ElapsedPercentage(this Tween t, bool includeLoops = true)
        {
            var d = t.Duration(includeLoops);
            return d <= 0f || float.IsInfinity(d) ? 0f : t.Elapsed(includeLoops) / d;
        }

        public static int CompletedLoops(this Tween t) { return t.completedLoops; }
    }

    public static class ShortcutExtensions
    {
        private static TweenerCore<Vector3> V3(object target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration)
        {
            var t = DOTween.To(() => get(), v => set(v), end, duration);
            t.target = target;
            return t;
        }

        private static TweenerCore<float> F(object target, Func<float> get, Action<float> set, float end, float duration)
        {
            var t = DOTween.To(() => get(), v => set(v), end, duration);
            t.target = target;
            return t;
        }

        private static TweenerCore<Color> C(object target, Func<Color> get, Action<Color> set, Color end, float duration)
        {
            var t = DOTween.To(() => get(), v => set(v), end, duration);
            t.target = target;
            return t;
        }

        private static Color WithAlpha(Color c, float a) { return new Color(c.r, c.g, c.b, a); }

        // ---- Transform ----

        public static TweenerCore<Vector3> DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false)
        {
            // snapping is ignored in every shortcut here: values are not rounded to whole numbers,
            // as DOTween does when it is true.
            return V3(t, () => t.position, v => t.position = v, endValue, duration);
        }

        public static TweenerCore<Vector3> DOMoveX(this Transform t, float endValue, float duration, bool snapping = false)
        {
            return V3(t, () => t.position, v => t.position = new Vector3(v.x, t.position.y, t.position.z), new Vector3(endValue, 0, 0), duration).Axis(t, 0);
        }

        public static TweenerCore<Vector3> DOMoveY(this Transform t, float endValue, float duration, bool snapping = false)
        {
            return V3(t, () => t.position, v => t.position = new Vector3(t.position.x, v.y, t.position.z), new Vector3(0, endValue, 0), duration).Axis(t, 1);
        }

        public static TweenerCore<Vector3> DOLocalMove(this Transform t, Vector3 endValue, float duration, bool snapping = false)
        {
            return V3(t, () => t.localPosition, v => t.localPosition = v, endValue, duration);
        }

        public static TweenerCore<Vector3> DOLocalMoveX(this Transform t, float endValue, float duration, bool snapping = false)
        {
            return V3(t, () => t.localPosition, v => t.localPosition = new Vector3(v.x, t.localPosition.y, t.localPosition.z), new Vector3(endValue, 0, 0), duration).LocalAxis(t, 0);
        }

        public static TweenerCore<Vector3> DOLocalMoveY(this Transform t, float endValue, float duration, bool snapping = false)
        {
            return V3(t, () => t.localPosition, v => t.localPosition = new Vector3(t.localPosition.x, v.y, t.localPosition.z), new Vector3(0, endValue, 0), duration).LocalAxis(t, 1);
        }

        // A single-axis move keeps the other axes where they are when the tween starts.
        private static TweenerCore<Vector3> Axis(this TweenerCore<Vector3> tween, Transform t, int axis)
        {
            var end = tween.endValue[axis];
            tween.beforeStartup = () =>
            {
                var p = t.position;
                p[axis] = end;
                tween.ChangeEndValue(p, false);
            };
            return tween;
        }

        private static TweenerCore<Vector3> LocalAxis(this TweenerCore<Vector3> tween, Transform t, int axis)
        {
            var end = tween.endValue[axis];
            tween.beforeStartup = () =>
            {
                var p = t.localPosition;
                p[axis] = end;
                tween.ChangeEndValue(p, false);
            };
            return tween;
        }

        public static TweenerCore<Vector3> DOScale(this Transform t, Vector3 endValue, float duration)
        {
            return V3(t, () => t.localScale, v => t.localScale = v, endValue, duration);
        }

        public static TweenerCore<Vector3> DOScale(this Transform t, float endValue, float duration)
        {
            return V3(t, () => t.localScale, v => t.localScale = v, new Vector3(endValue, endValue, endValue), duration);
        }

        public static TweenerCore<float> DOScaleX(this Transform t, float endValue, float duration)
        {
            return F(t, () => t.localScale.x, v => t.localScale = new Vector3(v, t.localScale.y, t.localScale.z), endValue, duration);
        }

        public static TweenerCore<float> DOScaleY(this Transform t, float endValue, float duration)
        {
            return F(t, () => t.localScale.y, v => t.localScale = new Vector3(t.localScale.x, v, t.localScale.z), endValue, duration);
        }

        /// <summary>
        /// mode is ignored and each Euler angle is lerped on its own: from 350 to 10 degrees the
        /// tween turns 340 degrees through 180, where DOTween's Fast mode turns the short 20.
        /// </summary>
        public static TweenerCore<Vector3> DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return V3(t, () => t.eulerAngles, v => t.eulerAngles = v, endValue, duration);
        }

        public static TweenerCore<Vector3> DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return V3(t, () => t.localEulerAngles, v => t.localEulerAngles = v, endValue, duration);
        }

        public static Tweener DOPunchScale(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            var start = t.localScale;
            // vibrato and elasticity are ignored: the scale goes out and back in one sine hump
            // damped by (1 - r), e.g. at r = 0.5 it is start + punch × 0.5, and it ends at start;
            // DOTween vibrates vibrato times.
            var tween = F(t, () => 0f, r => t.localScale = start + punch * Mathf.Sin(r * Mathf.PI) * (1f - r), 1f, duration);
            tween.ease = Ease.Linear;
            return tween;
        }

        public static Tweener DOPunchPosition(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f, bool snapping = false)
        {
            var start = t.localPosition;
            var tween = F(t, () => 0f, r => t.localPosition = start + punch * Mathf.Sin(r * Mathf.PI) * (1f - r), 1f, duration);
            tween.ease = Ease.Linear;
            return tween;
        }

        public static Tweener DOShakePosition(this Transform t, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
        {
            var start = t.localPosition;
            // vibrato, randomness and fadeOut are ignored: a new random offset, shrinking with (1
            // - r), is set on every update, and the last one at r = 1 puts the object back at
            // start.
            var tween = F(t, () => 0f, r => t.localPosition = r >= 1f ? start : start + (Vector3)UnityEngine.Random.insideUnitCircle * strength * (1f - r), 1f, duration);
            tween.ease = Ease.Linear;
            return tween;
        }

        public static Tweener DOShakeScale(this Transform t, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
        {
            var start = t.localScale;
            var tween = F(t, () => 0f, r => t.localScale = r >= 1f ? start : start + Vector3.one * (UnityEngine.Random.value - 0.5f) * strength * (1f - r), 1f, duration);
            tween.ease = Ease.Linear;
            return tween;
        }

        public static Tweener DOShakeRotation(this Transform t, float duration, float strength = 90f, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
        {
            var start = t.localEulerAngles;
            var tween = F(t, () => 0f, r => t.localEulerAngles = r >= 1f ? start : start + new Vector3(0, 0, (UnityEngine.Random.value - 0.5f) * strength * (1f - r)), 1f, duration);
            tween.ease = Ease.Linear;
            return tween;
        }

        public static Sequence DOJump(this Transform t, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            var s = DOTween.Sequence();
            s.target = t;
            var start = Vector3.zero;
            var move = F(t, () => 0f, r =>
            {
                var p = Vector3.Lerp(start, endValue, r);
                p.y += jumpPower * Mathf.Abs(Mathf.Sin(r * Mathf.PI * Mathf.Max(1, numJumps)));
                t.position = p;
            }, 1f, duration);
            move.ease = Ease.Linear;
            move.beforeStartup = () => start = t.position;
            s.Append(move);
            return s;
        }

        // ---- RectTransform ----

        public static TweenerCore<Vector2> DOAnchorPos(this RectTransform t, Vector2 endValue, float duration, bool snapping = false)
        {
            var tween = DOTween.To(() => t.anchoredPosition, v => t.anchoredPosition = v, endValue, duration);
            tween.target = t;
            return tween;
        }

        public static TweenerCore<Vector2> DOAnchorPosX(this RectTransform t, float endValue, float duration, bool snapping = false)
        {
            var tween = DOTween.To(() => t.anchoredPosition, v => t.anchoredPosition = new Vector2(v.x, t.anchoredPosition.y), new Vector2(endValue, 0), duration);
            tween.target = t;
            return tween;
        }

        public static TweenerCore<Vector2> DOAnchorPosY(this RectTransform t, float endValue, float duration, bool snapping = false)
        {
            var tween = DOTween.To(() => t.anchoredPosition, v => t.anchoredPosition = new Vector2(t.anchoredPosition.x, v.y), new Vector2(0, endValue), duration);
            tween.target = t;
            return tween;
        }

        public static TweenerCore<Vector2> DOSizeDelta(this RectTransform t, Vector2 endValue, float duration, bool snapping = false)
        {
            var tween = DOTween.To(() => t.sizeDelta, v => t.sizeDelta = v, endValue, duration);
            tween.target = t;
            return tween;
        }

        // ---- colours and fades ----

        public static TweenerCore<Color> DOColor(this Graphic g, Color endValue, float duration)
        {
            return C(g, () => g.color, v => g.color = v, endValue, duration);
        }

        public static TweenerCore<Color> DOFade(this Graphic g, float endValue, float duration)
        {
            return C(g, () => g.color, v => g.color = v, WithAlpha(g.color, endValue), duration).FadeOnly(() => g.color);
        }

        public static TweenerCore<Color> DOColor(this SpriteRenderer r, Color endValue, float duration)
        {
            return C(r, () => r.color, v => r.color = v, endValue, duration);
        }

        public static TweenerCore<Color> DOFade(this SpriteRenderer r, float endValue, float duration)
        {
            return C(r, () => r.color, v => r.color = v, WithAlpha(r.color, endValue), duration).FadeOnly(() => r.color);
        }

        public static TweenerCore<Color> DOColor(this Material m, Color endValue, float duration)
        {
            return C(m, () => m.color, v => m.color = v, endValue, duration);
        }

        public static TweenerCore<Color> DOFade(this Material m, float endValue, float duration)
        {
            return C(m, () => m.color, v => m.color = v, WithAlpha(m.color, endValue), duration).FadeOnly(() => m.color);
        }

        // A fade changes only the alpha: the colour the target has when it starts is kept.
        private static TweenerCore<Color> FadeOnly(this TweenerCore<Color> tween, Func<Color> current)
        {
            var alpha = tween.endValue.a;
            tween.beforeStartup = () => tween.ChangeEndValue(WithAlpha(current(), alpha), false);
            return tween;
        }

        public static TweenerCore<float> DOFade(this CanvasGroup g, float endValue, float duration)
        {
            return F(g, () => g.alpha, v => g.alpha = v, endValue, duration);
        }

        /// <summary>Reveals the end text character by character.</summary>
        public static TweenerCore<float> DOText(this Text text, string endValue, float duration, bool richTextEnabled = true, ScrambleMode scrambleMode = ScrambleMode.None, string scrambleChars = null)
        {
            endValue = endValue ?? "";
            // richTextEnabled and scramble are ignored, and the text starts empty rather than from
            // the current text as in DOTween; the length shown is round(length × r), e.g. "Hello"
            // at r = 0.5 gives round(2.5) = 2, "He", since Math.Round rounds halves to even.
            var tween = F(text, () => 0f, r => text.text = endValue.Substring(0, Math.Min(endValue.Length, (int)Math.Round(endValue.Length * r))), 1f, duration);
            return tween;
        }

        // ---- control by target ----

        public static int DOKill(this Component target, bool complete = false) { return DOTween.Kill(target, complete); }

        public static int DOKill(this Material target, bool complete = false) { return DOTween.Kill(target, complete); }

        public static int DOComplete(this Component target) { return DOTween.Complete(target); }

        public static int DOPause(this Component target) { return DOTween.Pause(target); }

        public static int DOPlay(this Component target) { return DOTween.Play(target); }

        /// <summary>
        /// includeDelay is ignored here, as in TweenExtensions.Restart.
        /// </summary>
        public static int DORestart(this Component target, bool includeDelay = true) { return DOTween.Restart(target); }

        public static int DORewind(this Component target, bool includeDelay = true)
        {
            var tweens = DOTween.TweensOf(target);
            foreach (var t in tweens) t.Rewind(includeDelay);
            return tweens.Count;
        }
    }
}
