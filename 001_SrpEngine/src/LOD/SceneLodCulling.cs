/*
 * Shared base for scene LOD culling. It rebuilds the list of scene renderers from serialized
 * child-index paths under a root object, and it offers per-renderer helpers that subclasses call
 * with culling results. Each helper changes one thing: visibility, shadow casting, shader LOD bits
 * or the mesh LOD. Each returns true only when that state really changed, and the GPU subclass
 * adds those results into a per-frame budget. Mesh swaps go through SetSharedMesh, which adds the
 * lightmap offset for the chosen level; lower LOD meshes come from the shared mesh pool, which is
 * asked to load any level it cannot yet supply.
 */
using System.Collections.Generic;
using Unity.Mathematics;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace SrpEngine.LOD
{
    public class SceneLodCulling : ILODCulling
    {
        /// <summary>
        /// 场景运行时下数据
        /// </summary>
        public GameObject cullingRoot;

        /// <summary>
        /// 场景序列化数据
        /// </summary>
        public SceneLODsData data;

        public bool useEvalute = true;
        protected SceneLodMeshPool meshPool;
        
        /// <summary>
        /// 标记是否脏数据
        /// </summary>
        protected bool isDirty = true;
        
        /// <summary>
        /// Entry k is the lightmap index offset for mesh LOD k+1. SetSharedMesh reads it for every
        /// level above 0, so it must be assigned before such a level is applied.
        /// </summary>
        protected List<int> lightMapIndexOffsetMap;

        /// <summary>
        /// World-space centre and half-size of a renderer's bounds. They are captured once at
        /// gather time and are not refreshed if the object later moves.
        /// </summary>
        public struct CullingBounds
        {
            public float3 center;
            public float3 extent;
        }

        public SceneLodCulling(GameObject cullingRoot, SceneLODsData sceneLODsData, SceneLodMeshPool meshPool)
        {
            this.cullingRoot = cullingRoot;
            this.data = sceneLODsData;
            this.meshPool = meshPool;
        }

        public void SetDirty()
        {
            isDirty = true;
        }
        
        public virtual void Culling(PipelineContext pipelineContext)
        {
        }

        public virtual void Dispose()
        {
        }

        /// <summary>
        /// Walks each serialized transform path from the root, taking one child index per step, and
        /// builds a LODRenderer and its bounds for the node it reaches. rendererList and boundsList
        /// grow together, so index i matches in both lists and equals the entry's data index.
        /// Example: path [2, 0] picks the root's third child, then that child's first child. The
        /// method returns false at the first broken path, missing component or missing lightmap
        /// entry, and the entries gathered up to that point stay in both lists.
        /// </summary>
        public bool GatherRendererInfos(List<LODRenderer> rendererList, List<CullingBounds> boundsList)
        {
            List<TransformPath> transformPaths = data.transformPaths;
            for (int i = 0; i < transformPaths.Count; i++)
            {
                TransformPath transformPath = transformPaths[i];
                Transform rootTrans = cullingRoot.transform;
                for (int j = 0; j < transformPath.Count; j++)
                {
                    int index = transformPath[j];
                    // A step beyond the current node's child count means the hierarchy no longer
                    // matches the baked paths, so gathering stops.
                    if (index >= rootTrans.childCount)
                    {
                        LogError("[SceneLOD] Transform结点数量对不上！请点击构建数据！");
                        return false;
                    }
                    rootTrans = rootTrans.GetChild(index);
                }

                MeshRenderer renderer = rootTrans.GetComponent<MeshRenderer>();
                if (null == renderer)
                {
                    LogError($"[SceneLOD] MeshRenderer组件丢失！请点击构建数据！{rootTrans.name}");
                    return false;
                }

                MeshFilter filter = rootTrans.GetComponent<MeshFilter>();
                if (null == filter)
                {
                    LogError($"[SceneLOD] MeshFilter组件丢失！请点击构建数据！");
                    return false;
                }

                // Lightmap data is looked up by the same index i, so the serialized lightmap list
                // needs at least as many entries as there are paths.
                if (i >= (data.lightMapInfos.Count))
                {
                    LogError($"[SceneLOD] LightMapInfos数量对不上！请点击构建数据！");
                    return false;
                }

                // The mask and mesh present now become the originals that the visibility and LOD
                // reverts restore.
                var item = new LODRenderer()
                {
                    index = i,
                    filter = filter,
                    renderer = renderer,
                    originalLayerMask = renderer.renderingLayerMask,
                    originalMesh = filter.sharedMesh,
                    sceneLightMapInfos = data.lightMapInfos[i],
                };

                var bounds = renderer.bounds;
                var cullingBounds = new CullingBounds() { center = bounds.center, extent = bounds.extents };
                boundsList.Add(cullingBounds);
                rendererList.Add(item);
            }
            return true;
        }
        
        /// <summary>
        /// 恢复默认LOD
        /// </summary>
        /// <param name="renderers"></param>
        protected void RevertAllLodRendererVisibility(List<LODRenderer> renderers)
        {
            // Shows every renderer again. Null, invalid and already active renderers are skipped
            // inside UpdateLodRendererVisibility.
            if (renderers == null)
                return;
            foreach (var renderer in renderers)
            {
                UpdateLodRendererVisibility(renderer, true);
            }
        }
        
        /// <summary>
        /// 将渲染重新设置为LOD0
        /// </summary>
        /// <returns></returns>
        protected void RevertAllLodRendererMeshLod(List<LODRenderer> renderers)
        {
            if (renderers == null)
                return;
            // Puts each valid renderer back on its original mesh at level 0, which gets no
            // lightmap offset.
            foreach (var renderer in renderers)
            {
                if (renderer.IsInValid())
                {
                    continue;
                }
                SetSharedMesh(renderer, renderer.originalMesh, 0);
            }
        }
        
        /// <summary>
        /// Returns false without touching the renderer when it is null, invalid or already in the
        /// requested state, so true means visibility really flipped. isForceUpdateRendering only
        /// matters when hiding; see LODRenderer.SetActive.
        /// </summary>
        protected bool UpdateLodRendererVisibility(LODRenderer renderer, bool active, bool isForceUpdateRendering = false)
        {
            if (null == renderer || renderer.IsInValid() || renderer.IsActive() == active)
                return false;
            renderer.SetActive(active, isForceUpdateRendering);
            return true;
        }
        
        protected bool UpdateShadowCaster(LODRenderer renderer, bool isShadowCaster)
        {
            if (null == renderer || renderer.IsInValid())
                return false;
            
            // Renderers whose original mask lacked bit 4 are left alone. Shadow casting is only
            // ever removed from, or given back to, objects that started with it.
            if ((renderer.originalLayerMask & 4u) == 0)
                return false;

            // A hidden renderer always keeps bit 4 set, whatever value was requested.
            if (!renderer.IsActive())
            {
                isShadowCaster = true;
            }
            
            uint shadowLayer = renderer.renderer.renderingLayerMask;
            var layer = shadowLayer;
            if (isShadowCaster)
            {
                //power of 2, pass to camrea system
                shadowLayer |= 4u; 
            }
            else
            {
                shadowLayer &= ~4u;
            }

            renderer.renderer.renderingLayerMask = shadowLayer;
            // True only when bit 4 actually flipped. For example, setting it when it is already
            // set returns false.
            return layer != shadowLayer;
        }
        
        protected bool UpdateLodRendererShaderLod(LODRenderer renderer, int lodLevel)
        {
            // Hidden renderers are skipped, so their reduced mask stays untouched until they are
            // shown again.
            if (null == renderer || renderer.IsInValid() || !renderer.IsActive())
                return false;

            uint shadowLayer = renderer.renderer.renderingLayerMask;
            uint layer = shadowLayer;
            // Level 0 sets bit 1 and clears bit 8, and level 1 does the opposite. Any other level
            // writes the mask back unchanged and returns false.
            if (lodLevel == 0)
            {
                shadowLayer &= ~8u;
                shadowLayer |= 1u;
            }else if (lodLevel == 1)
            {
                shadowLayer &= ~1u;
                shadowLayer |= 8u;
            }

            renderer.renderer.renderingLayerMask = shadowLayer;
            return layer != shadowLayer;
        }

        protected bool UpdateLodRendererMeshLod(LODRenderer renderer, int lodLevel)
        {
            if (null == renderer || renderer.IsInValid() || !renderer.IsActive())
            {
                return false;
            }
            
            var sharedMesh = renderer.GetSharedMesh();
            // This compares against the recorded level, not the mesh. A fallback to level 0 while
            // a mesh loads records 0, so later calls for the wanted level try again.
            if (renderer.GetLodLevel() == lodLevel)
            {
                return false;
            }

            // Level 0 always uses the original mesh and never touches the pool.
            if (lodLevel == 0)
            {
                SetSharedMesh(renderer, renderer.originalMesh, lodLevel);
                return sharedMesh != renderer.GetSharedMesh();
            }

            var meshInfo = data.GetMeshInfo(renderer.index);
            // On a pool miss, the requested level is queued for loading and the renderer falls
            // back to its original mesh at level 0 until the pool can serve it.
            if (!meshPool.TryGetMesh(meshInfo.key, lodLevel, out var replaceMesh, out var loadedLod))
            {
                meshPool.LoadMesh(ref meshInfo, lodLevel, true);
                SetSharedMesh(renderer, renderer.originalMesh, 0);
                return sharedMesh != renderer.GetSharedMesh();
            }

            // The pool can hand back a different loaded level. That mesh is shown and its level
            // recorded, and the wanted level is still queued. Example: asking for 2 and getting 1
            // shows LOD 1 and requests LOD 2.
            SetSharedMesh(renderer, replaceMesh, loadedLod);
            if (loadedLod != lodLevel)
            {
                meshPool.LoadMesh(ref meshInfo, lodLevel, true);
            }
            return sharedMesh != renderer.GetSharedMesh();
        }

        public void SetLightMapIndexOffsetMap(List<int> lightMapIndexOffsetMap)
        {
            this.lightMapIndexOffsetMap = lightMapIndexOffsetMap;
        }
        
        protected void SetSharedMesh(LODRenderer renderer, Mesh mesh, int lodLevel)
        {
            int lightMapIndexOffset = 0;
            // Example: with a map of [4, 9], level 1 adds 4 to the lightmap index and level 2 adds
            // 9. Level 0, or a level above the map's size, adds 0.
            if (lodLevel > 0 && lodLevel <= lightMapIndexOffsetMap.Count)
            {
                lightMapIndexOffset = lightMapIndexOffsetMap[lodLevel - 1];
            }
            renderer.SetSharedMesh(mesh, lodLevel, lightMapIndexOffset);
        }
        
        /// <summary>
        /// Prefixes the active scene's name, so each error shows which scene was active when it was
        /// logged.
        /// </summary>
        protected void LogError(string log)
        {
            var sceneName = string.Empty;
            sceneName = SceneManager.GetActiveScene().name;
            Debug.LogErrorFormat("{0} {1}", sceneName, log);
        }
    }
}
