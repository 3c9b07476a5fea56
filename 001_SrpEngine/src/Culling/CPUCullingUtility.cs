/*
 * Provides static CPU-side tests that decide whether a bounding box given as center and
 * half-extents should be drawn: a frustum test against six planes, and two screen-size tests. One
 * size test projects the eight box corners through a view-projection matrix; the other estimates
 * size from camera distance and field of view. CalcBoundsWS turns an object-space box into a
 * world-space center and extent, which is the form the other tests take. Nothing is shared between
 * calls except one static list of corner signs.
 */
using System.Collections.Generic;
using Unity.Collections;
using Unity.Mathematics;
using UnityEngine;
using UnityEngine.Rendering;

namespace SrpEngine.Culling
{
    public class CPUCullingUtility
    {
        /// <summary>
        /// Eight sign combinations, one per box corner, used to scale the extents.
        /// </summary>
        static List<float3> AggressiveExtentArray = new List<float3>()
        {
            new float3(1, 1, 1),
            new float3(1, 1, -1),
            new float3(1, -1, 1),
            new float3(1, -1, -1),
            new float3(-1, 1, 1),
            new float3(-1, 1, -1),
            new float3(-1, -1, 1),
            new float3(-1, -1, -1),
        };

        // sizeTest 视锥 -> [-1, +1] NDC空间 最后算出来结果面积是一个百分比
        public static bool SizeTest(float3 center, float3 extents, float4x4 vpMatrix, float minScreenSizePercent)
        {
            // Width and height come back as fractions of the screen in 0..1, and the larger one
            // decides, so a thin but long box is kept.
            float2 screenSizePercent = CalcBoundsScreenSizePercent(center, extents, vpMatrix);
            float screenSize = math.max(0, math.max(screenSizePercent.x, screenSizePercent.y));
            // A box exactly at the threshold counts as culled. Example: corners spanning NDC x
            // -0.2..0.2 map to 0.4..0.6, a width of 0.2, which passes a 0.01 threshold.
            if (screenSize <= minScreenSizePercent)
            {
                return false;
            }
            return true;
        }
        public static bool SizeTestInEvalute(float3 cameraPos, float fov, float3 center, float3 extents, float minScreenSizePercent)
        {
            // The largest half-extent stands in for a radius, so a box with extents (1, 2, 0.5)
            // counts as radius 2.
            float radius = math.max(math.max(extents.x, extents.y), extents.z);
            
            float distFactor = math.distance(cameraPos, center);
            float halfFov = math.tan(math.radians(fov) * 0.5f);
            // Distance times tan(fov/2) is the half-height of the view at the box's distance.
            // Example: 10 units away with a 90 degree fov gives 10, so radius 2 yields 0.2.
            float objWorldSize = distFactor * halfFov;
            // At zero distance the division yields infinity or NaN, and neither satisfies this
            // comparison, so the box is kept.
            if (radius / objWorldSize <= minScreenSizePercent)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the same radius-to-view-half-height ratio that SizeTestInEvalute compares,
        /// without applying a threshold.
        /// </summary>
        public static float CalcEvaluteSize(float3 cameraPos, float fov, float3 center, float3 extents)
        {
            float radius = math.max(math.max(extents.x, extents.y), extents.z);

            float distFactor = math.distance(cameraPos, center);
            float halfFov = math.tan(math.radians(fov) * 0.5f);
            float objWorldSize = distFactor * halfFov;
            return radius / objWorldSize;
        }

        // 根据包围圈顶点在裁剪空间上的r返回它们最大的矩形屏幕空间
        // 利用了 i.screenPos.z = 1 与 i.screenPos.z = -1 永远不相交, 且在裁剪空间 裁剪面平行于 x，y平面
        // 故以下面算法能快速求出max ， min
        public static float2 CalcBoundsScreenSizePercent(float3 center, float3 extent, float4x4 vpMatrix)
        {
            // Min and max start inverted so the first projected corner replaces both; because they
            // start at ±1, the running min never exceeds 1 and the max never drops below -1.
            float2 _max = new float2(-1f, -1f);
            float2 _min = new float2(1, 1);
            // Each corner is projected to clip space and divided by w to get its NDC x and y, then
            // folded into the min/max rectangle.
            float4 clipPos = math.mul(vpMatrix, new float4(center + extent * new float3(1, 1, 1), 1));
            _min = math.min(clipPos.xy / clipPos.w, _min);
            _max = math.max(clipPos.xy / clipPos.w, _max);
            clipPos = math.mul(vpMatrix, new float4(center + extent * new float3(1, 1, -1), 1));
            _min = math.min(clipPos.xy / clipPos.w, _min);
            _max = math.max(clipPos.xy / clipPos.w, _max);
            clipPos = math.mul(vpMatrix, new float4(center + extent * new float3(1f, -1, 1), 1));
            _min = math.min(clipPos.xy / clipPos.w, _min);
            _max = math.max(clipPos.xy / clipPos.w, _max);
            clipPos = math.mul(vpMatrix, new float4(center + extent * new float3(1f, -1, -1), 1));
            _min = math.min(clipPos.xy / clipPos.w, _min);
            _max = math.max(clipPos.xy / clipPos.w, _max);
            clipPos = math.mul(vpMatrix, new float4(center + extent * new float3(-1, 1f, 1), 1));
            _min = math.min(clipPos.xy / clipPos.w, _min);
            _max = math.max(clipPos.xy / clipPos.w, _max);
            clipPos = math.mul(vpMatrix, new float4(center + extent * new float3(-1f, 1, 1), 1));
            _min = math.min(clipPos.xy / clipPos.w, _min);
            _max = math.max(clipPos.xy / clipPos.w, _max);
            clipPos = math.mul(vpMatrix, new float4(center + extent * new float3(-1, 1, -1), 1));
            _min = math.min(clipPos.xy / clipPos.w, _min);
            _max = math.max(clipPos.xy / clipPos.w, _max);
            clipPos = math.mul(vpMatrix, new float4(center + extent * new float3(-1f, -1, 1), 1));
            _min = math.min(clipPos.xy / clipPos.w, _min);
            _max = math.max(clipPos.xy / clipPos.w, _max);
            clipPos = math.mul(vpMatrix, new float4(center + extent * new float3(-1, -1, -1), 1));
            _min = math.min(clipPos.xy / clipPos.w, _min);
            _max = math.max(clipPos.xy / clipPos.w, _max);

            float4 percentScreenSizeNDS = new float4(_min, _max);
            // transform nds to NDC
            float halfScale = 0.5f;

            // Maps NDC -1..1 to 0..1 and clamps, so parts off screen do not count; zw - xy is then
            // the on-screen width and height fraction.
            percentScreenSizeNDS = math.saturate(percentScreenSizeNDS * halfScale + halfScale);
            return percentScreenSizeNDS.zw - percentScreenSizeNDS.xy;
        }
        // Test Frustum Planes vs Bounds
        public static bool TestPlanesAABB(float4[] frustumPlanes, float3 center, float3 extent)
        {
            // Expects at least six planes, each with the normal in xyz and the offset in w; inside
            // points give dot(n, p) + w >= 0.
            for (int i = 0; i < 6; ++i)
            {
                float4 plane = frustumPlanes[i];
                
                float3 planeNormal = plane.xyz;
                float planeDistance = plane.w;
                float distance = math.dot(planeNormal, center) + planeDistance;
                // d is the box's half-size along the plane normal, so distance + d is the signed
                // distance of the corner furthest inside. Example: normal (0,1,0), w 0, center y
                // -3 and extent y 2 give -3 + 2 = -1, so the box is rejected.
                float d = math.dot(extent, math.abs(planeNormal));
                if (distance + d < 0)
                {
                    return false;
                }
            }
            // The test is conservative: a box outside the frustum near an edge or corner can still
            // pass all six planes and return true.
            return true;
        }

        /// <summary>
        /// Same test as the array overload, but the planes are read from a NativeArray.
        /// </summary>
        public static bool TestPlanesAABB(NativeArray<float4> frustumPlanes, float3 center, float3 extent)
        {
            for (int i = 0; i < 6; ++i)
            {
                float4 plane = frustumPlanes[i];

                float3 planeNormal = plane.xyz;
                float planeDistance = plane.w;
                float distance = math.dot(planeNormal, center) + planeDistance;
                float d = math.dot(extent, math.abs(planeNormal));
                if (distance + d < 0)
                {
                    return false;
                }
            }
            return true;
        }
        
        /// <summary>
        /// Sums the absolute linear part of the matrix times the extents, so the result encloses
        /// the box under rotation, scale and translation.
        /// </summary>
        public static void CalcBoundsWS(float3 centerOS, float3 extentsOS, float4x4 localToWorldMatrix, out float3 posWS, out float3 extentsWS)
        {
            // The center goes through the full matrix, including translation.
            posWS = math.mul(localToWorldMatrix, new float4(centerOS, 1)).xyz;
            float3 minOS = centerOS - extentsOS;
            float3 maxOS = centerOS + extentsOS;
            float3 minWS = math.mul(localToWorldMatrix, new float4(minOS, 1.0f)).xyz;
            float3 maxWS = math.mul(localToWorldMatrix, new float4(maxOS, 1.0f)).xyz;
            // Each matrix column is the world direction of one local axis. Scaling their absolute
            // values by the extents and summing gives the world half-size. Example: a 90 degree Y
            // rotation maps extents (2, 1, 3) to (3, 1, 2).
            extentsWS = math.abs(localToWorldMatrix.c0.xyz) * extentsOS.x + math.abs(localToWorldMatrix.c1.xyz) * extentsOS.y + math.abs(localToWorldMatrix.c2.xyz) * extentsOS.z;
        }
    }
}
