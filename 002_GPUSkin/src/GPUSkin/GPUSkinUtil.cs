/*
 * Shared timing constants and easing helpers; Time wraps UnityEngine.Time.time so every state time
 * uses one clock.
 */
using Unity.Mathematics;
using UnityEngine;

namespace GPUSkin
{
    public class GPUSkinUtil
    {
        //动画帧间隔
        public const float ANIM_FRAME_TIME = 0.03333334f;
        //示例动画帧数
        public const int FRAME_COUNT_PER_SECOND = 30;
        public static float Time => UnityEngine.Time.time;

        public static float EaseInOutCubic(float x)
        {
            return x < 0.5 ? 4 * x * x * x : 1 - Mathf.Pow(-2 * x + 2, 3) / 2;
        }

        /// <summary>
        /// Cubic Bezier from (0,0) to (1,1) with control points p1 and p2, returning only y. With
        /// InOutCurve's points, t=0.5 gives 0.425.
        /// </summary>
        public static float CalculateThreePowerBezierPoint(float t, Vector2 p1, Vector2 p2)
        {
            var u = 1 - t;
            var tt = t * t;
            var uu = u * u;
            var ttt = tt * t;
            return (Vector2.zero + 3 * t * uu * p1 + 3 * tt * u * p2 + ttt * Vector2.one).y;
        }

        public static float InOutCurve(float t)
        {
            return CalculateThreePowerBezierPoint(t, new Vector2(0.6f, 0.2f), new Vector2(0.2f, 0.6f));
        }
    }
}
