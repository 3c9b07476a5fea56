/*
 * Owns a set of instanced draw entries keyed by an increasing integer handle and draws them all in
 * the forward pass for the main or edit-mode camera. AddInstancing fills a pooled GPUInstancing
 * entry with mesh, material, matrices and lightmap data and returns its handle, and
 * RemoveInstancing hands the entry back to the pool. Each Draw first lets dirty entries build
 * their buffers and light-probe data against the scene lightmaps, then records every entry into
 * one command buffer and executes it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

namespace SrpEngine.Modules
{
    public class GPUInstances
    {
        /// <summary>
        /// The pool is given an action that calls Clear on an entry, which resets the entry's dirty
        /// flag, property block, scale-offset list and compute buffer.
        /// </summary>
        ObjectPool<GPUInstancing> pool = new ObjectPool<GPUInstancing>((l) => 
        {
            l.Clear();
            return;
        });

        Dictionary<int, GPUInstancing> instancingInfoDic = new Dictionary<int, GPUInstancing>();
        /// <summary>
        /// Handles start at 1 and are not reused, because the counter only grows.
        /// </summary>
        int incKey = 0;
        LightmapData[] lightmaps = null;
        ComputeBuffer lightmapSTBuffer;

        static GPUInstances impl = null;
        public static GPUInstances Instance
        {
            get
            {
                if (null == impl)
                {
                    impl = new GPUInstances();
                    impl.Initialize();
                }

                return impl;
            }
        }
        private bool isInitialized = false;

        public void Initialize()
        {
            if (isInitialized)
            {
                return;
            }
            isInitialized = true;

        }
        public void Dispose()
        {
            if (!isInitialized)
            {
                return;
            }
            isInitialized = false;
        }

        public int AddInstancing(Mesh mesh, Material material, Matrix4x4[] matrices, bool oddNegativeScaling = false, int lightmapIndex = -1, List<Vector4> lightmapScaleOffsets = null)
        {
            GPUInstancing info = pool.Get();
            info.mesh                           = mesh;
            info.material                       = material;
            // The matrices array and scale-offset list are stored by reference, so the caller's
            // objects back the draws.
            info.matrices                       = matrices;
            info.oddNegativeScaling             = oddNegativeScaling;
            info.lightmapIndex                  = lightmapIndex;
            info.lightmapScaleOffset            = lightmapScaleOffsets;

            incKey++;
            instancingInfoDic.Add(incKey, info);
            return incKey;
        }
        public void RemoveInstancing(int key)
        {
            // Unknown handles are ignored.
            if(instancingInfoDic.TryGetValue(key, out GPUInstancing info))
            {
                pool.Release(info);                
                instancingInfoDic.Remove(key);
            }
        }

        public void TryUpdate(PipelineContext pipelineContext)
        {
            // The lightmap array is read on the first update and kept for later updates.
            if (null == lightmaps)
            {
                lightmaps = LightmapSettings.lightmaps;
            }

            foreach (var pair in instancingInfoDic)
            {
                pair.Value.TryUpdate(lightmaps);
            }
        }


        public void Draw(PipelineContext pipelineContext)
        {
            // Nothing is recorded when the platform reports no instancing support.
            if (!SystemInfos.IsSupportsInstancing()) { return; }

            if (pipelineContext.isMainCamera || pipelineContext.isEditModeCamera)
            {
                TryUpdate(pipelineContext);
                DrawForwardPass(pipelineContext);
            }
        }

        void DrawForwardPass(PipelineContext pipelineContext)
        {
            CommandBuffer cmd = CommandBufferPool.Get("GPUInstances");

            foreach (var pair in instancingInfoDic)
            {
                pair.Value.DrawForwardPass(pipelineContext, cmd);
            }

            // Entries toggle LIGHTMAP_ON per draw; switching it off after the last one keeps their
            // state from carrying over into later rendering.
            cmd.DisableShaderKeyword("LIGHTMAP_ON");

            pipelineContext.context.ExecuteCommandBuffer(cmd);
            CommandBufferPool.Release(cmd);
        }
    }
}
