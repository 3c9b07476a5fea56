// Stand-in for DOTween (DG.Tweening): only the members this project calls.
// Tweens run on a hidden DontDestroyOnLoad updater, read their start value when they start and write an eased value each frame.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);
    public delegate float EaseFunction(float time, float duration, float overshootOrAmplitude, float period);

    public enum Ease { Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic, InQuart, OutQuart, InOutQuart, InQuint, OutQuint, InOutQuint, InExpo, OutExpo, InOutExpo, InCirc, OutCirc, InOutCirc, InElastic, OutElastic, InOutElastic, InBack, OutBack, InOutBack, InBounce, OutBounce, InOutBounce }
    public enum LoopType { Restart, Yoyo, Incremental }
    public enum LogBehaviour { Default, Verbose, ErrorsOnly }
    public enum PathType { Linear, CatmullRom }
    public enum PathMode { Ignore, Full3D, TopDown2D, Sidescroller2D }
    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }
    [Flags] public enum AxisConstraint { None = 0, X = 2, Y = 4, Z = 8, W = 16 }

    public partial interface IDOTweenInit { }

    public partial class Tween
    {
        public float timeScale = 1f;
        public object id, target;
        public TweenCallback onUpdate, onComplete;
        internal float duration, delay, delayLeft, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool playing = true, backwards, unscaled, active = true, started;
        internal Action startup;
        internal Action<float> apply;

        public bool IsPlaying() => active && playing;
        public bool IsInitialized() => started;
        public bool IsActive() => active;
        public float Delay() => delay;
        public Tween Play() { playing = true; return this; }
        public Tween Pause() { playing = false; return this; }
        public void PlayForward() { backwards = false; playing = true; }
        public void PlayBackwards() { backwards = true; playing = true; }
        public void Rewind(bool includeDelay = true) { Goto(0f); playing = false; delayLeft = includeDelay ? delay : 0f; }
        public void Restart(bool includeDelay = true, float changeDelayTo = -1f)
        {
            if (changeDelayTo >= 0f) delay = changeDelayTo;
            Rewind(includeDelay);
            backwards = false;
            playing = true;
        }
        public void Goto(float to, bool andPlay = false) { elapsed = to; Render(); playing = andPlay && active; }
        public void Complete() => Complete(false);
        /// <summary>
        /// The withCallbacks argument is ignored here, while in DOTween it fires a Sequence's
        /// internal callbacks when true.
        /// </summary>
        public void Complete(bool withCallbacks) { if (active && loops >= 0) { elapsed = duration * loops; Render(); } }
        public void Kill(bool complete = false)
        {
            if (!active) return;
            if (complete) Complete();
            active = false;
            DOTween.s_tweens.Remove(this);
        }

        internal void Step(float dt)
        {
            if (!active || !playing) return;
            dt *= timeScale * DOTween.timeScale;
            if (delayLeft > 0f) { delayLeft -= dt; if (delayLeft > 0f) return; dt = -delayLeft; delayLeft = 0f; }
            elapsed += backwards ? -dt : dt;
            Render();
        }

        void Render()
        {
            if (!active) return;
            if (!started) { started = true; startup?.Invoke(); }
            float full = duration * loops;
            bool done = loops >= 0 && elapsed >= full, rewound = backwards && elapsed <= 0f;
            if (done) elapsed = full;
            if (elapsed < 0f) elapsed = 0f;
            int k = duration > 0f ? (int)(elapsed / duration) : Math.Max(loops, 1) - 1;
            float t = duration > 0f ? elapsed / duration - k : 1f;
            if (k > 0 && t <= 0f && elapsed > 0f) { k--; t = 1f; }
            if (loopType == LoopType.Yoyo && (k & 1) == 1) t = 1f - t;
            float e = EaseUtil.Eval(ease, t);
            apply?.Invoke(loopType == LoopType.Incremental ? e + k : e);
            onUpdate?.Invoke();
            if (rewound) playing = false;
            if (!done) return;
            playing = false;
            onComplete?.Invoke();
            Kill();
        }
    }

    public partial class Tweener : Tween { }
    public sealed partial class Sequence : Tween { }

    static partial class EaseUtil
    {
        const float PI = (float)Math.PI;
        internal static float Eval(Ease ease, float t)
        {
            if (ease == Ease.Linear) return t;
            if (ease == Ease.Unset) ease = Ease.OutQuad;
            int i = (int)ease - 2, kind = i / 3, mode = i % 3;
            if (mode == 0) return In(kind, t);
            if (mode == 1) return 1f - In(kind, 1f - t);
            return t < 0.5f ? In(kind, 2f * t) / 2f : 1f - In(kind, 2f - 2f * t) / 2f;
        }

        static float In(int kind, float x)
        {
            switch (kind)
            {
                case 0: return 1f - MathF.Cos(x * PI / 2f);
                case 1: return x * x;
                case 2: return x * x * x;
                case 3: return x * x * x * x;
                case 4: return x * x * x * x * x;
                case 5: return x <= 0f ? 0f : MathF.Pow(2f, 10f * x - 10f);
                case 6: return 1f - MathF.Sqrt(Math.Max(0f, 1f - x * x));
                case 7: return x <= 0f || x >= 1f ? x : -MathF.Pow(2f, 10f * x - 10f) * MathF.Sin((10f * x - 10.75f) * 2f * PI / 3f);
                case 8: return 2.70158f * x * x * x - 1.70158f * x * x;
                default: return 1f - BounceOut(1f - x);
            }
        }

        static float BounceOut(float x)
        {
            const float n = 7.5625f, d = 2.75f;
            if (x < 1f / d) return n * x * x;
            if (x < 2f / d) { x -= 1.5f / d; return n * x * x + 0.75f; }
            if (x < 2.5f / d) { x -= 2.25f / d; return n * x * x + 0.9375f; }
            x -= 2.625f / d;
            return n * x * x + 0.984375f;
        }
    }

    sealed partial class DOTweenComponent : MonoBehaviour
    {
        void Update() => DOTween.Tick(Time.deltaTime, Time.unscaledDeltaTime);
    }

    sealed partial class DOTweenInit : IDOTweenInit { }

    public static partial class DOTween
    {
        internal static readonly List<Tween> s_tweens = new List<Tween>();
        static DOTweenComponent s_host;
        public static float timeScale = 1f;
        /// <summary>
        /// Version is a fixed text in this stub, whereas DOTween reports its own release number
        /// here.
        /// </summary>
        public static readonly string Version = "stand-in";

        /// <summary>
        /// Init only creates the hidden updater in this stub and ignores all three arguments, while
        /// DOTween applies the recycling, safe mode and log behaviour they set.
        /// </summary>
        public static IDOTweenInit Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null)
        {
            EnsureHost();
            return new DOTweenInit();
        }

        static void EnsureHost()
        {
            if (s_host) return;
            var go = new GameObject("[DOTween]");
            UnityEngine.Object.DontDestroyOnLoad(go);
            s_host = go.AddComponent<DOTweenComponent>();
        }

        internal static void Tick(float dt, float unscaledDt)
        {
            foreach (var t in s_tweens.ToArray()) t.Step(t.unscaled ? unscaledDt : dt);
        }

        internal static T Add<T>(T tween, float duration) where T : Tween
        {
            EnsureHost();
            tween.duration = Math.Max(0f, duration);
            s_tweens.Add(tween);
            return tween;
        }

        internal static Tweener Make<T>(Tweener tw, DOGetter<T> getter, DOSetter<T> setter, T end, float duration, Func<T, T, float, T> lerp)
        {
            T from = default;
            tw.startup = () => from = getter();
            tw.apply = t => setter(lerp(from, end, t));
            return Add(tw, duration);
        }

        public static TweenerCore<float, float, Plugins.Options.FloatOptions> To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            var tw = new TweenerCore<float, float, Plugins.Options.FloatOptions>();
            tw.apply = t => setter(startValue + (endValue - startValue) * t);
            return Add(tw, duration);
        }
        public static TweenerCore<float, float, Plugins.Options.FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) =>
            (TweenerCore<float, float, Plugins.Options.FloatOptions>)Make(new TweenerCore<float, float, Plugins.Options.FloatOptions>(), getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t);
        public static Tweener To(DOGetter<double> getter, DOSetter<double> setter, double endValue, float duration) => Make(new Tweener(), getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t);
        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration) => Make(new Tweener(), getter, setter, endValue, duration, (a, b, t) => (int)Math.Round(a + (b - a) * (double)t));
        public static Tweener To(DOGetter<uint> getter, DOSetter<uint> setter, uint endValue, float duration) => Make(new Tweener(), getter, setter, endValue, duration, (a, b, t) => (uint)Math.Round(a + ((double)b - a) * t));
        public static Tweener To(DOGetter<long> getter, DOSetter<long> setter, long endValue, float duration) => Make(new Tweener(), getter, setter, endValue, duration, (a, b, t) => (long)Math.Round(a + (b - a) * (double)t));
        public static Tweener To(DOGetter<ulong> getter, DOSetter<ulong> setter, ulong endValue, float duration) => Make(new Tweener(), getter, setter, endValue, duration, (a, b, t) => (ulong)Math.Round(a + ((double)b - a) * t));
        public static Tweener To(DOGetter<string> getter, DOSetter<string> setter, string endValue, float duration) =>
            Make(new Tweener(), getter, setter, endValue ?? "", duration, (a, b, t) =>
            {
                a ??= "";
                int n = (int)Math.Round(b.Length * Math.Clamp(t, 0f, 1f));
                return b.Substring(0, n) + (n < a.Length ? a.Substring(n) : "");
            });
        public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration) => Make(new Tweener(), getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t);
        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration) => Make(new Tweener(), getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t);
        public static Tweener To(DOGetter<Vector4> getter, DOSetter<Vector4> setter, Vector4 endValue, float duration) => Make(new Tweener(), getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t);
        /// <summary>
        /// The Euler angles are blended one component at a time, starting from what
        /// getter().eulerAngles returns (each in 0 to 360), so the turn can go the long way round;
        /// DOTween's default rotate mode takes the shortest route.
        /// </summary>
        public static Tweener To(DOGetter<Quaternion> getter, DOSetter<Quaternion> setter, Vector3 endValue, float duration)
        {
            return Make(new Tweener(), () => getter().eulerAngles, v => setter(Quaternion.Euler(v)), endValue, duration, (a, b, t) => a + (b - a) * t);
        }
        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration) => Make(new Tweener(), getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t);
        public static Tweener To(DOGetter<Rect> getter, DOSetter<Rect> setter, Rect endValue, float duration) =>
            Make(new Tweener(), getter, setter, endValue, duration, (a, b, t) => new Rect(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.width + (b.width - a.width) * t, a.height + (b.height - a.height) * t));
        public static Tweener To(DOGetter<RectOffset> getter, DOSetter<RectOffset> setter, RectOffset endValue, float duration) =>
            Make(new Tweener(), getter, setter, endValue, duration, (a, b, t) => new RectOffset(L(a.left, b.left, t), L(a.right, b.right, t), L(a.top, b.top, t), L(a.bottom, b.bottom, t)));
        static int L(int a, int b, float t) => (int)Math.Round(a + (b - a) * t);

        public static Tweener ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration) =>
            Make(new Tweener(), () => getter().a, a => { var c = getter(); c.a = a; setter(c); }, endValue, duration, (a, b, t) => a + (b - a) * t);

        public static Sequence Sequence() => Add(new Sequence(), 0f);

        static int Each(object targetOrId, object id, Action<Tween> action)
        {
            int n = 0;
            foreach (var t in s_tweens.ToArray())
                if ((targetOrId == null || Equals(t.target, targetOrId) || Equals(t.id, targetOrId)) && (id == null || Equals(t.id, id))) { action(t); n++; }
            return n;
        }

        /// <summary>
        /// The destroy argument is ignored and the hidden updater object stays in this stub, while
        /// DOTween with destroy true also destroys its object and resets its initialization.
        /// </summary>
        public static void Clear(bool destroy = false) { foreach (var t in s_tweens) t.active = false; s_tweens.Clear(); }
        public static int Complete(object targetOrId, bool withCallbacks = false) => Each(targetOrId, null, t => t.Complete(withCallbacks));
        public static int Goto(object targetOrId, float to, bool andPlay = false) => Each(targetOrId, null, t => t.Goto(to, andPlay));
        public static int Kill(object targetOrId, bool complete = false) => Each(targetOrId, null, t => t.Kill(complete));
        public static int Pause(object targetOrId) => Each(targetOrId, null, t => t.Pause());
        public static int Play(object targetOrId) => Each(targetOrId, null, t => t.Play());
        public static int Play(object target, object id) => Each(target, id, t => t.Play());
        public static int PlayBackwards(object targetOrId) => Each(targetOrId, null, t => t.PlayBackwards());
        public static int PlayBackwards(object target, object id) => Each(target, id, t => t.PlayBackwards());
        public static int PlayForward(object targetOrId) => Each(targetOrId, null, t => t.PlayForward());
        public static int PlayForward(object target, object id) => Each(target, id, t => t.PlayForward());
        public static int Restart(object targetOrId, bool includeDelay = true, float changeDelayTo = -1f) => Each(targetOrId, null, t => t.Restart(includeDelay, changeDelayTo));
        public static int Restart(object target, object id, bool includeDelay = true, float changeDelayTo = -1f) => Each(target, id, t => t.Restart(includeDelay, changeDelayTo));
        public static int Rewind(object targetOrId, bool includeDelay = true) => Each(targetOrId, null, t => t.Rewind(includeDelay));
    }

    public static partial class TweenSettingsExtensions
    {
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops < 0 ? -1 : loops;
            t.loopType = loopType;
            return t;
        }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
    public partial class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct { }
}

namespace DG.Tweening.Plugins.Options
{
    public partial struct FloatOptions { }
    public partial struct PathOptions { }
}

namespace DG.Tweening.Plugins.Core.PathCore
{
    public partial class Path { }
}
