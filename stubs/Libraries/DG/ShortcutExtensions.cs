// Stand-in for DOTween's shortcut extensions (Transform, Camera, RectTransform, CanvasGroup): only the members this project calls.
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static partial class ShortcutExtensions
    {
        static readonly System.Random s_rng = new System.Random();
        static readonly Func<Vector3, Vector3, float, Vector3> V3 = (a, b, t) => a + (b - a) * t;
        static readonly Func<float, float, float, float> F = (a, b, t) => a + (b - a) * t;

        static T On<T>(T tw, object target, Ease? ease = null) where T : Tween
        {
            tw.target = target;
            if (ease.HasValue) tw.ease = ease.Value;
            return tw;
        }
        static Tweener Do<TV>(Component c, DOGetter<TV> g, DOSetter<TV> s, TV end, float d, Func<TV, TV, float, TV> lerp) =>
            On(DOTween.Make(new Tweener(), g, s, end, d, lerp), c);
        static Vector3 Snap(Vector3 v, bool snapping) => snapping ? new Vector3(MathF.Round(v.x), MathF.Round(v.y), MathF.Round(v.z)) : v;
        static float Snap(float v, bool snapping) => snapping ? MathF.Round(v) : v;
        static Vector3 Rand() => new Vector3((float)s_rng.NextDouble() * 2f - 1f, (float)s_rng.NextDouble() * 2f - 1f, (float)s_rng.NextDouble() * 2f - 1f);

        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) => Do(t, () => t.position, v => t.position = Snap(v, snapping), endValue, duration, V3);
        public static Tweener DOMoveX(this Transform t, float endValue, float duration, bool snapping = false) => Do(t, () => t.position.x, v => { var p = t.position; p.x = Snap(v, snapping); t.position = p; }, endValue, duration, F);
        public static Tweener DOMoveY(this Transform t, float endValue, float duration, bool snapping = false) => Do(t, () => t.position.y, v => { var p = t.position; p.y = Snap(v, snapping); t.position = p; }, endValue, duration, F);
        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) => Do(t, () => t.localPosition, v => t.localPosition = Snap(v, snapping), endValue, duration, V3);
        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration, bool snapping = false) => Do(t, () => t.localPosition.x, v => { var p = t.localPosition; p.x = Snap(v, snapping); t.localPosition = p; }, endValue, duration, F);
        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration, bool snapping = false) => Do(t, () => t.localPosition.y, v => { var p = t.localPosition; p.y = Snap(v, snapping); t.localPosition = p; }, endValue, duration, F);
        public static Tweener DOLocalMoveZ(this Transform t, float endValue, float duration, bool snapping = false) => Do(t, () => t.localPosition.z, v => { var p = t.localPosition; p.z = Snap(v, snapping); t.localPosition = p; }, endValue, duration, F);

        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            Rotate(t, () => t.rotation, q => t.rotation = q, endValue, duration, mode);
        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            Rotate(t, () => t.localRotation, q => t.localRotation = q, endValue, duration, mode);
        static Tweener Rotate(Transform t, DOGetter<Quaternion> g, DOSetter<Quaternion> s, Vector3 end, float d, RotateMode mode)
        {
            if (mode == RotateMode.Fast) return Do(t, g, s, Quaternion.Euler(end), d, Quaternion.Slerp);
            // Both axis-add modes just add the end value to the current Euler angles in this stub,
            // with no split between world and local axes, unlike DOTween, whose WorldAxisAdd and
            // LocalAxisAdd rotate around world or local axes.
            return Do(t, () => g().eulerAngles, v => s(Quaternion.Euler(v)), end, d, (a, b, k) => a + (mode == RotateMode.FastBeyond360 ? b - a : b) * k);
        }

        public static Tweener DOLookAt(this Transform t, Vector3 towards, float duration, AxisConstraint axisConstraint = AxisConstraint.None, Vector3? up = null)
        {
            Quaternion from = default, to = default;
            var tw = On(DOTween.Add(new Tweener(), duration), t);
            tw.startup = () =>
            {
                from = t.rotation;
                Vector3 e = Quaternion.LookRotation(towards - t.position, up ?? Vector3.up).eulerAngles, s = from.eulerAngles;
                if (axisConstraint != AxisConstraint.None)
                    e = new Vector3((axisConstraint & AxisConstraint.X) != 0 ? e.x : s.x, (axisConstraint & AxisConstraint.Y) != 0 ? e.y : s.y, (axisConstraint & AxisConstraint.Z) != 0 ? e.z : s.z);
                to = Quaternion.Euler(e);
            };
            tw.apply = k => t.rotation = Quaternion.Slerp(from, to, k);
            return tw;
        }

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) => Do(t, () => t.localScale, v => t.localScale = v, endValue, duration, V3);
        public static Tweener DOScale(this Transform t, float endValue, float duration) => t.DOScale(new Vector3(endValue, endValue, endValue), duration);
        public static Tweener DOScaleX(this Transform t, float endValue, float duration) => Do(t, () => t.localScale.x, v => { var p = t.localScale; p.x = v; t.localScale = p; }, endValue, duration, F);
        public static Tweener DOScaleY(this Transform t, float endValue, float duration) => Do(t, () => t.localScale.y, v => { var p = t.localScale; p.y = v; t.localScale = p; }, endValue, duration, F);

        /// <summary>
        /// The punch here is a damped sine, with vibrato setting only the count of half-waves,
        /// while DOTween builds the punch from a set of discrete waypoints.
        /// </summary>
        public static Tweener DOPunchScale(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f) =>
            Wave(t, () => t.localScale, v => t.localScale = v, duration, k =>
            {
                float s = MathF.Sin(k * Math.Max(vibrato, 1) * MathF.PI) * (1f - k);
                return punch * (s < 0f ? s * elasticity : s);
            });

        public static Tweener DOShakePosition(this Transform t, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true) =>
            t.DOShakePosition(duration, new Vector3(strength, strength, strength), vibrato, randomness, snapping, fadeOut);
        public static Tweener DOShakePosition(this Transform t, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true) =>
            Wave(t, () => t.localPosition, v => t.localPosition = Snap(v, snapping), duration, k => Shake(strength, k, fadeOut));
        public static Tweener DOShakeScale(this Transform t, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool fadeOut = true) =>
            t.DOShakeScale(duration, new Vector3(strength, strength, strength), vibrato, randomness, fadeOut);
        public static Tweener DOShakeScale(this Transform t, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool fadeOut = true) =>
            Wave(t, () => t.localScale, v => t.localScale = v, duration, k => Shake(strength, k, fadeOut));
        public static Tweener DOShakePosition(this Camera c, float duration, float strength = 3f, int vibrato = 10, float randomness = 90f, bool fadeOut = true) =>
            c.DOShakePosition(duration, new Vector3(strength, strength, strength), vibrato, randomness, fadeOut);
        public static Tweener DOShakePosition(this Camera c, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool fadeOut = true) =>
            Wave(c, () => c.transform.localPosition, v => c.transform.localPosition = v, duration, k => Shake(strength, k, fadeOut));
        /// <summary>
        /// The vibrato and randomness arguments are ignored in this stub, which draws a fresh
        /// random offset each frame, while DOTween uses them to set how many shakes happen and how
        /// far each one's direction may vary.
        /// </summary>
        static Vector3 Shake(Vector3 strength, float k, bool fadeOut)
        {
            if (k >= 1f) return Vector3.zero;
            var r = Rand() * (fadeOut ? 1f - k : 1f);
            return new Vector3(r.x * strength.x, r.y * strength.y, r.z * strength.z);
        }
        static Tweener Wave(Component c, DOGetter<Vector3> g, DOSetter<Vector3> s, float duration, Func<float, Vector3> offset)
        {
            Vector3 from = default;
            var tw = On(DOTween.Add(new Tweener(), duration), c, Ease.Linear);
            tw.startup = () => from = g();
            tw.apply = k => s(from + offset(k));
            return tw;
        }

        public static Sequence DOJump(this Transform t, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false) =>
            Jump(t, () => t.position, v => t.position = Snap(v, snapping), endValue, jumpPower, numJumps, duration);
        public static Sequence DOLocalJump(this Transform t, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false) =>
            Jump(t, () => t.localPosition, v => t.localPosition = Snap(v, snapping), endValue, jumpPower, numJumps, duration);
        /// <summary>
        /// The arc here is the absolute value of a sine, with at least one jump, while DOTween
        /// builds a Sequence whose vertical tween eases out and back in quadratically on each half
        /// jump.
        /// </summary>
        static Sequence Jump(Transform t, DOGetter<Vector3> g, DOSetter<Vector3> s, Vector3 end, float power, int jumps, float duration)
        {
            Vector3 from = default;
            var sq = On(DOTween.Add(new Sequence(), duration), t, Ease.Linear);
            sq.startup = () => from = g();
            sq.apply = k => s(V3(from, end, k) + Vector3.up * (power * MathF.Abs(MathF.Sin(k * Math.Max(jumps, 1) * MathF.PI))));
            return sq;
        }

        /// <summary>
        /// The pathMode, resolution and gizmoColor arguments are ignored in this stub. On a
        /// CatmullRom path the segment fraction comes from straight-line lengths, so speed varies
        /// along the curves, while DOTween uses resolution to measure curved lengths and keep a
        /// constant speed.
        /// </summary>
        public static TweenerCore<Vector3, Path, PathOptions> DOPath(this Transform t, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            var pts = new Vector3[path.Length + 1];
            float[] len = new float[pts.Length];
            var tw = On(DOTween.Add(new TweenerCore<Vector3, Path, PathOptions>(), duration), t);
            tw.startup = () =>
            {
                pts[0] = t.position;
                Array.Copy(path, 0, pts, 1, path.Length);
                for (int i = 1; i < pts.Length; i++) len[i] = len[i - 1] + (pts[i] - pts[i - 1]).magnitude;
            };
            tw.apply = k =>
            {
                if (pts.Length < 2) return;
                float d = Math.Clamp(k, 0f, 1f) * len[len.Length - 1];
                int i = 1;
                while (i < pts.Length - 1 && len[i] < d) i++;
                float seg = len[i] - len[i - 1], u = seg > 0f ? (d - len[i - 1]) / seg : 1f;
                if (pathType == PathType.Linear) { t.position = V3(pts[i - 1], pts[i], u); return; }
                Vector3 p0 = pts[Math.Max(i - 2, 0)], p1 = pts[i - 1], p2 = pts[i], p3 = pts[Math.Min(i + 1, pts.Length - 1)];
                t.position = 0.5f * (2f * p1 + (p2 - p0) * u + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (u * u) + (3f * p1 - p0 - 3f * p2 + p3) * (u * u * u));
            };
            return tw;
        }

        public static Tweener DOFieldOfView(this Camera c, float endValue, float duration) => Do(c, () => c.fieldOfView, v => c.fieldOfView = v, endValue, duration, F);
        public static Tweener DOFade(this CanvasGroup g, float endValue, float duration) => Do(g, () => g.alpha, v => g.alpha = v, endValue, duration, F);
        public static Tweener DOSizeDelta(this RectTransform r, Vector2 endValue, float duration, bool snapping = false) =>
            Do(r, () => r.sizeDelta, v => r.sizeDelta = snapping ? new Vector2(MathF.Round(v.x), MathF.Round(v.y)) : v, endValue, duration, (a, b, k) => a + (b - a) * k);
        public static Tweener DOAnchorPos(this RectTransform r, Vector2 endValue, float duration, bool snapping = false) =>
            Do(r, () => r.anchoredPosition, v => r.anchoredPosition = snapping ? new Vector2(MathF.Round(v.x), MathF.Round(v.y)) : v, endValue, duration, (a, b, k) => a + (b - a) * k);
        public static Tweener DOAnchorPosX(this RectTransform r, float endValue, float duration, bool snapping = false) =>
            Do(r, () => r.anchoredPosition.x, v => { var p = r.anchoredPosition; p.x = Snap(v, snapping); r.anchoredPosition = p; }, endValue, duration, F);

        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);
        public static int DOPause(this Component target) => DOTween.Pause(target);
        public static int DOPlayForward(this Component target) => DOTween.PlayForward(target);
        public static int DOPlayBackwards(this Component target) => DOTween.PlayBackwards(target);
    }
}
