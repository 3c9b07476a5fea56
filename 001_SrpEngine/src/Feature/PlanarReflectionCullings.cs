/*
 * Keeps a list of planar reflection surfaces, each a transform with a MeshRenderer plus its world
 * bounds, and decides on each culling pass which surfaces are visible. AddPlanar registers or
 * replaces a surface. TryCulling tests every entry against the current camera frustum and stores
 * the result in the entry's active flag, which IsEnableReflection reads back. Entries whose
 * transform has been destroyed are dropped during culling.
 */
using System.Collections.Generic;
using SrpEngine.Culling;
using Unity.Mathematics;
using UnityEngine;

namespace SrpEngine.Feature
{
    /// <summary>
    /// 剔除相关信息
    /// </summary>
    public class PlanarReflectionCullings
    {
        /// <summary>
        /// 渲染器剔除相关信息
        /// </summary>
        public class PlanarReflectionInfo
        {
            public int id;                      // 唯一ID
            public Transform transform;         // 渲染器
            public float3 center;               // 中心点, 剔除使用
            public float3 extents;              // 大小, 剔除使用
            public bool active;                 // 是否激活
        }

        /// <summary>
        /// 平面反射信息数组
        /// </summary>
        private List<PlanarReflectionInfo> planarReflectionInfos = new List<PlanarReflectionInfo>();

        /// <summary>
        /// Static, so ids keep increasing across all instances and are not reused after a removal.
        /// </summary>
        private static int planarReflectionId;

        /// <summary>
        /// 添加PlanarReflection
        /// </summary>
        /// <param name="transform"></param>
        /// <param name="normalDir"></param>
        /// <param name="clipPlaneOffset"></param>
        public void AddPlanar(Transform transform, Vector3 normalDir, float clipPlaneOffset = 0.07f)
        {
            if (null == transform)
                return;

            // Objects without a MeshRenderer are ignored, since the culling bounds come from the
            // renderer.
            var renderer = transform.GetComponent<MeshRenderer>();
            if (null == renderer)
                return;

            // Removing first keeps at most one entry per transform, so a second AddPlanar for the
            // same transform replaces the old entry and its bounds.
            RemovePlanar(transform);

            Vector3 normalWS = normalDir;
            // A zero normal falls back to the transform's up axis.
            if (normalDir == Vector3.zero)
            {
                normalWS = transform.up;
            }

            var pos = transform.position;
            float d = -Vector3.Dot(normalWS, pos);


            PlanarReflectionInfo info = new PlanarReflectionInfo();
            info.id = planarReflectionId++;
            info.transform = transform;
            // Bounds are taken once, when the surface is added. If the object later moves or
            // scales, AddPlanar must be called again to refresh them.
            info.center = renderer.bounds.center;
            info.extents = renderer.bounds.extents;

            planarReflectionInfos.Add(info);
        }

        /// <summary>
        /// 删除所有PlanarReflection
        /// </summary>
        public void RemoveAllPlanars()
        {
            planarReflectionInfos.Clear();
        }

        /// <summary>
        /// 删除PlanarReflection
        /// </summary>
        /// <param name="transform"></param>
        public void RemovePlanar(Transform transform)
        {
            // Runs backwards so that RemoveAt does not skip the element after each removed one.
            for (int i = planarReflectionInfos.Count - 1; i >= 0; --i)
                if (planarReflectionInfos[i].transform == transform)
                    planarReflectionInfos.RemoveAt(i);
        }


        /// <summary>
        /// 剔除PlanarReflection
        /// </summary>
        /// <param name="pipelineContext"></param>
        /// <returns></returns>
        public void TryCulling(PipelineContext pipelineContext)
        {
            FrustumCulling(pipelineContext);
        }


        /// <summary>
        /// 获取PlanarReflection, 是否在视锥体内
        /// </summary>
        /// <param name="transform"></param>
        /// <returns></returns>
        public bool IsEnableReflection(Transform transform)
        {
            // Unregistered transforms report false. A registered one reports the result of the
            // last TryCulling, which is false before any culling because active defaults to false.
            for (int i = planarReflectionInfos.Count - 1; i >= 0; --i)
            {
                if (planarReflectionInfos[i].transform == transform)
                    return planarReflectionInfos[i].active;
            }

            return false;
        }

        private void FrustumCulling(PipelineContext pipelineContext)
        {
            for (int i = planarReflectionInfos.Count - 1; i >= 0; --i)
            {
                var info = planarReflectionInfos[i];
                // Unity's null check is true for a destroyed transform, so such entries are pruned
                // here. The backward loop stays valid while removing.
                if (info.transform == null)
                {
                    planarReflectionInfos.RemoveAt(i);
                    continue;
                }

                bool state = true;
                var float4s = Cameras.GetFrustumFloatPlanes(pipelineContext);

                // An entry ends up active only if its GameObject is active in the hierarchy and
                // its stored AABB passes TestPlanesAABB against the camera's frustum planes.
                if (!info.transform.gameObject.activeInHierarchy)
                {
                    state = false;
                }
                if (!CPUCullingUtility.TestPlanesAABB(float4s, info.center, info.extents))
                {
                    state = false;
                }

                info.active = state;
            }
        }
    }
}
