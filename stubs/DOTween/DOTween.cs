// Stand-in for DOTween (DG.Tweening): the tweens the game calls - scale, local move and shakes
// with ease, delay, From, callbacks and ids - really move their targets over game time, driven by
// the engine's frame loop; and the DOTweenAnimation component playing one such tween forward or back.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Unset, Linear, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, OutBack, OutElastic, OutBounce }

    public class Tween
    {
        internal object id;
        internal Transform target;
        internal float duration, delay, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal bool isFrom, started, paused, complete;
        internal Action onStart, onComplete;
        internal Func<Vector3> getter;
        internal Action<Vector3> setter;
        internal Vector3 start, end;
        internal Func<float, Vector3> shake;

        public bool IsPlaying() => started && !paused && !complete;
        public bool IsComplete() => complete;
        public void Kill() { complete = true; }
        public void Pause() { paused = true; }
        public void Play() { paused = false; }

        internal void Step(float dt)
        {
            if (paused || complete) return;
            if (target == null) { complete = true; return; }
            if (!started)
            {
                if ((delay -= dt) > 0f) return;
                started = true;
                if (!isFrom) start = getter();
                onStart?.Invoke();
            }
            else elapsed += dt;
            float t = duration <= 0f ? 1f : Mathf.Clamp01(elapsed / duration);
            setter(shake != null ? start + (t >= 1f ? Vector3.zero : shake(t)) : Vector3.LerpUnclamped(start, end, Evaluate(ease, t)));
            if (t >= 1f) { complete = true; onComplete?.Invoke(); }
        }

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InQuad: return t * t;
                case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : 1f - Mathf.Pow(-2f * t + 2f, 2f) / 2f;
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: return 1f - Mathf.Pow(1f - t, 3f);
                case Ease.OutBack: { const float c1 = 1.70158f, c3 = c1 + 1f; return 1f + c3 * Mathf.Pow(t - 1f, 3f) + c1 * Mathf.Pow(t - 1f, 2f); }
                case Ease.OutElastic:
                    if (t <= 0f || t >= 1f) return t;
                    return Mathf.Pow(2f, -10f * t) * Mathf.Sin((t * 10f - 0.75f) * (2f * Mathf.PI / 3f)) + 1f;
                case Ease.OutBounce:
                    {
                        const float n1 = 7.5625f, d1 = 2.75f;
                        if (t < 1f / d1) return n1 * t * t;
                        if (t < 2f / d1) { t -= 1.5f / d1; return n1 * t * t + 0.75f; }
                        if (t < 2.5f / d1) { t -= 2.25f / d1; return n1 * t * t + 0.9375f; }
                        t -= 2.625f / d1; return n1 * t * t + 0.984375f;
                    }
                default: return 1f - (1f - t) * (1f - t);
            }
        }
    }

    public class Tweener : Tween { }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = () => action(); return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = () => action(); return t; }
        /// <summary>The tween starts at the given value and ends at the target's current one.</summary>
        public static T From<T>(this T t) where T : Tween
        {
            if (t.shake != null) return t;
            t.isFrom = true;
            t.start = t.end;
            t.end = t.getter();
            t.setter(t.start);
            return t;
        }
    }

    public delegate void TweenCallback();

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static Driver driver;

        class Driver : MonoBehaviour
        {
            void Update()
            {
                foreach (Tween t in tweens.ToArray()) t.Step(Time.deltaTime);
                tweens.RemoveAll(t => t.complete);
            }
        }

        internal static T Add<T>(T t) where T : Tween
        {
            if (driver == null)
            {
                var go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                driver = go.AddComponent<Driver>();
            }
            tweens.Add(t);
            return t;
        }

        public static int Pause(object id) => ForId(id, t => t.Pause());
        public static int Play(object id) => ForId(id, t => t.Play());
        /// <summary>
        /// The complete argument is ignored: the tweens stop where they are, with no jump to the
        /// end value and no OnComplete call, whereas DOTween with complete set to true first
        /// completes each tween.
        /// </summary>
        public static int Kill(object id, bool complete = false) => ForId(id, t => t.Kill());
        static int ForId(object id, Action<Tween> action)
        {
            int n = 0;
            foreach (Tween t in tweens.ToArray()) if (Equals(t.id, id) || ReferenceEquals(t.target, id)) { action(t); n++; }
            return n;
        }
    }

    public static class ShortcutExtensions
    {
        static Tweener Make(Transform target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration)
            => DOTween.Add(new Tweener { target = target, getter = get, setter = set, end = end, duration = duration });

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
            => Make(t, () => t.localScale, v => t.localScale = v, endValue, duration);
        public static Tweener DOScale(this Transform t, float endValue, float duration)
            => DOScale(t, new Vector3(endValue, endValue, endValue), duration);
        /// <summary>
        /// snapping is ignored here; DOTween rounds the moved values to whole numbers when it is
        /// true.
        /// </summary>
        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration, bool snapping = false)
            => Make(t, () => t.localPosition, v => t.localPosition = v, endValue, duration);
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false)
            => Make(t, () => t.position, v => t.position = v, endValue, duration);

        /// <summary>A shake offsets the value randomly, less and less, and ends where it started.</summary>
        static Tweener Shake(Transform t, Func<Vector3> get, Action<Vector3> set, float duration, Vector3 strength, int vibrato)
        {
            Tweener tw = Make(t, get, set, Vector3.zero, duration);
            int steps = Mathf.Max(1, (int)(vibrato * duration));
            var offsets = new Vector3[steps + 1];
            for (int i = 0; i < steps; i++)
                offsets[i] = Vector3.Scale(UnityEngine.Random.insideUnitSphere, strength) * (1f - i / (float)steps);
            tw.shake = p => offsets[Mathf.Min(steps, (int)(p * steps))];
            return tw;
        }
        /// <summary>
        /// randomness and fadeOut are ignored: the offsets always shrink toward the end and each
        /// one points in a fully random direction, whereas DOTween keeps full strength when fadeOut
        /// is false and limits direction changes by randomness.
        /// </summary>
        public static Tweener DOShakePosition(this Transform t, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
            => Shake(t, () => t.localPosition, v => t.localPosition = v, duration, Vector3.one * strength, vibrato);
        public static Tweener DOShakePosition(this Transform t, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
            => Shake(t, () => t.localPosition, v => t.localPosition = v, duration, strength, vibrato);
        public static Tweener DOShakeRotation(this Transform t, float duration, float strength = 90f, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
            => Shake(t, () => t.localEulerAngles, v => t.localEulerAngles = v, duration, Vector3.one * strength, vibrato);
        public static Tweener DOShakeRotation(this Transform t, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
            => Shake(t, () => t.localEulerAngles, v => t.localEulerAngles = v, duration, strength, vibrato);
        public static Tweener DOShakeScale(this Transform t, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
            => Shake(t, () => t.localScale, v => t.localScale = v, duration, Vector3.one * strength, vibrato);
        public static Tweener DOShakeScale(this Transform t, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
            => Shake(t, () => t.localScale, v => t.localScale = v, duration, strength, vibrato);
    }

    public enum DOTweenAnimationType { None, Move, LocalMove, Scale, ShakePosition, ShakeRotation, ShakeScale }

    /// <summary>A tween set up on a component: it plays from the transform's state when first played to endValueV3.</summary>
    public class DOTweenAnimation : MonoBehaviour
    {
        /// <summary>
        /// Nothing plays on its own: DOTween's component by default creates and plays its tween
        /// when the object starts, while this stub tweens only when one of the DO methods below is
        /// called.
        /// </summary>
        public DOTweenAnimationType animationType = DOTweenAnimationType.Scale;
        public float duration = 1f;
        public float delay;
        public Ease easeType = Ease.OutQuad;
        public Vector3 endValueV3 = Vector3.one;
        public float strength = 1f;
        Tween tween;
        Vector3 origin;
        bool captured;

        Tween Create(bool backwards)
        {
            if (!captured) { captured = true; origin = Get(); }
            tween?.Kill();
            Transform t = transform;
            switch (animationType)
            {
                case DOTweenAnimationType.ShakePosition: tween = t.DOShakePosition(duration, strength); break;
                case DOTweenAnimationType.ShakeRotation: tween = t.DOShakeRotation(duration, strength); break;
                case DOTweenAnimationType.ShakeScale: tween = t.DOShakeScale(duration, strength); break;
                default:
                    tween = DOTween.Add(new Tweener { target = t, getter = Get, setter = Set, end = backwards ? origin : endValueV3, duration = duration });
                    break;
            }
            tween.ease = easeType;
            tween.delay = delay;
            return tween;
        }
        Vector3 Get() => animationType == DOTweenAnimationType.Scale ? transform.localScale : animationType == DOTweenAnimationType.Move ? transform.position : transform.localPosition;
        void Set(Vector3 v)
        {
            if (animationType == DOTweenAnimationType.Scale) transform.localScale = v;
            else if (animationType == DOTweenAnimationType.Move) transform.position = v;
            else transform.localPosition = v;
        }

        public void DOPlayForward() => Create(false);
        /// <summary>
        /// Instead of playing the existing tween in reverse as DOTween does, this builds a new
        /// tween from the current value to the value captured on the first play.
        /// </summary>
        public void DOPlayBackwards() => Create(true);
        public void DORestart(bool fromHere = false)
        {
            if (captured && !fromHere) Set(origin);
            Create(false);
        }
    }
}
