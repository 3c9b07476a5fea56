/*
 * Runs LOD culling on the GPU. Each gathered renderer gets one bounds-and-thresholds record for a
 * compute kernel, the kernel writes one packed result per renderer, and those results are applied
 * to the renderers over later frames. Culling first applies the last results within a budget, then
 * takes any pending blocking readback in edit mode, rebuilds the buffers when dirty, and
 * dispatches when nothing is in flight. A three-state flag allows one dispatch at a time; it is
 * released by the async readback callback in play mode or by the next frame's blocking read in
 * edit mode. Dispose stops dispatching and restores every renderer.
 */
using System;
using System.Collections.Generic;
using Unity.Collections;
using Unity.Mathematics;
using UnityEngine;
using UnityEngine.Profiling;
using UnityEngine.Rendering;
using SrpEngine.Culling;

namespace SrpEngine.LOD
{
    public class SceneLODCullingGPU : SceneLodCulling
    {
        public SceneLODCullingGPU(GameObject cullingRoot, SceneLODsData sceneLODsData, SceneLodMeshPool meshPool) :
            base(cullingRoot, sceneLODsData, meshPool)
        {
        }

        /// <summary>
        /// //单帧渲染数据体
        /// </summary>
        List<LODRenderer> rendererList = new List<LODRenderer>();
        /// <summary>
        /// Parallel to rendererList: entry i holds the bounds of renderer i and becomes record i of
        /// the culling buffer.
        /// </summary>
        List<CullingBounds> boundsList = new List<CullingBounds>();

        /// <summary>
        /// GPUDriven 缓冲
        /// </summary>
        private ComputeBuffer cullingObjectDataBuffer;
        /// <summary>
        /// CPU copy of the per-renderer input records. Its count sizes both compute buffers.
        /// </summary>
        List<CullingObjectDataCS> cullingObjectDataList = new List<CullingObjectDataCS>();
        private ComputeBuffer visibleObjectDataBuffer;
        /// <summary>
        /// Latest culling results, one per renderer in the same order. UpdateRenderers reads them
        /// and runs only while this count equals rendererList's count.
        /// </summary>
        List<VisibleObjectDataCS> visibleObjectDataList = new List<VisibleObjectDataCS>();

        private enum CullingState
        {
            WaitCulling,//等待下一次CS计算
            InCullingAndWaitReadback,//正在计算并且等待CS结束
            StopCulling,//停止计算
        }

        /// <summary>
        /// Starts at WaitCulling, so the first allowed frame dispatches. Dispose sets StopCulling,
        /// and nothing in this class moves the state out of it again.
        /// </summary>
        private CullingState cullingState = CullingState.WaitCulling; 

        /// <summary>
        /// 一次剔除的数据结构
        /// </summary>
        public struct CullingObjectDataCS
        {
            /// <summary>
            /// The buffer stride is this struct's unmanaged size, so reordering or retyping fields
            /// changes the layout the kernel reads.
            /// </summary>
            public int id;//对象id
            public float cullingSize;//剔除模式到达得最小size大小的10
            public float3 center;//包围盒中心
            public float3 extent;//包围盒extent
            public float3 lodScreenSize;//3级lod在标准屏幕下的大小
            public float shaderLodScreenSize;//低于多大后开始会lod到低规格shader层级
            public float shadowCasterScreenSize;//低于多大后开始关闭阴影提供渲染效率
            
            public uint originalMask;//原始的渲染mask 这里是因为里面包含了mesh lod层级纹理
        }
        
        /// <summary>
        /// 一次剔除的结果数据结构
        /// </summary>
        public struct VisibleObjectDataCS
        {
            /// <summary>
            /// 个位数为1表示可见，十位数表示mesh lod等级，百位数表示shader lod等级，千位数为1表示开启shadow投射
            /// </summary>
            public int lodLevel;
        }

        /// <summary>
        /// 判定每帧的剔除是否可以开始
        /// </summary>
        /// <param name="pipelineContext"></param>
        /// <returns></returns>
        private bool IsCanExecuteCulling(PipelineContext pipelineContext)
        {
            // Only the main camera or an edit-mode camera drives culling, so other cameras never
            // rebuild buffers or dispatch.
            if (!pipelineContext.isMainCamera && !pipelineContext.isEditModeCamera)
                return false;

            var lodSetting = pipelineContext.lodSetting;
            if (lodSetting.analyze.off)
                return false;

            if (cullingState == CullingState.StopCulling)
                return false;

            return true;
        }

        /// <summary>
        /// 创建实例数据存储buffer
        /// </summary>
        /// <param name="pipelineContext"></param>
        private void TryUpdateBuffer(PipelineContext pipelineContext)
        {
            // The rebuild runs only when the object is marked dirty. Culling clears the flag right
            // after this call, whether or not the rebuild succeeded.
            if (!isDirty)
                return;
            
            // Old renderers are shown again and put back on LOD 0 before the lists are cleared.
            // Without this, objects hidden or reduced by earlier results would stay that way.
            RevertAllLodRendererVisibility(rendererList);
            RevertAllLodRendererMeshLod(rendererList);
            ClearCpBuffers();
            rendererList.Clear();
            boundsList.Clear();
            // The buffers are built even when gathering failed, from the partial lists, and are
            // then released again by Dispose.
            var isSuccess = GatherRendererInfos(rendererList, boundsList);
            UpdateCullingObjectDataBuffer(pipelineContext);
            UpdateVisibleObjectDataBuffer();
            if (!isSuccess)
            {
                Debug.LogErrorFormat($"[SceneLODCullingGPU] TryUpdateBuffer Fail");
                Dispose();
            }
        }

        unsafe private void UpdateCullingObjectDataBuffer(PipelineContext pipelineContext)
        {
            cullingObjectDataList.Clear();
            // Screen-size thresholds are turned into pixels using the larger camera dimension.
            var width = math.max(Cameras.cameraWidth, Cameras.camerHeight);
            var gpuCullingSetting = pipelineContext.lodSetting.gpuCullingSetting;
            for (int i = 0; i < boundsList.Count; i++)
            {
                var meshInfo = data.GetMeshInfo(i);
                var dataCS = new CullingObjectDataCS();
                dataCS.id = i;
                dataCS.center = boundsList[i].center;
                dataCS.extent = boundsList[i].extent;

                // Unlike the thresholds below, cullingSize is not scaled by the screen width.
                dataCS.cullingSize = meshInfo.cullScreenSize * gpuCullingSetting.cullMulFactor;

                for (int j = 0; j < meshInfo.lodCount; j++)
                {
                    // meshInfo.lods must hold lodCount + 1 entries, since entry 0 is skipped and
                    // slot j takes entry j + 1.
                    var lodInfo = meshInfo.lods[j + 1]; //lod0's data ignored
                    // Only the first 3 slots exist in a float3, so LODs beyond the third are
                    // skipped.
                    if (j < LODCore.MaxLodLevel && j < 3)
                    {
                        // Example: screenSize 0.1, screenSizeMulFactor 1 and width 1920 give 192.
                        // The int cast drops any fraction before the value is stored in the float
                        // slot.
                        dataCS.lodScreenSize[j] =
                            (int)(lodInfo.screenSize * gpuCullingSetting.screenSizeMulFactor * width);
                    }
                }

                dataCS.shaderLodScreenSize =
                    (int)(meshInfo.cullScreenSize * gpuCullingSetting.shaderMidLodScreenSizeMulFactor * width);
                dataCS.shadowCasterScreenSize =
                    (int)(meshInfo.cullScreenSize * gpuCullingSetting.shadowCasterScreenSizeMulFactor * width);
                dataCS.originalMask = rendererList[i].renderer.renderingLayerMask;
                cullingObjectDataList.Add(dataCS);
            }

            // The stride is taken from the struct's unmanaged size, which is why these methods are
            // unsafe.
            cullingObjectDataBuffer =
                new ComputeBuffer(cullingObjectDataList.Count, sizeof(CullingObjectDataCS));
            cullingObjectDataBuffer.SetData(cullingObjectDataList);
        }

        unsafe private void UpdateVisibleObjectDataBuffer()
        {
            var visibleObjectDataMax = cullingObjectDataList.Count;
            // The output buffer holds one result per input record. The CPU list is filled with
            // zeroed entries so its count matches rendererList; a zero decodes as hidden, mesh LOD
            // 0 and no shadow until real results replace it.
            visibleObjectDataBuffer = new ComputeBuffer(visibleObjectDataMax, sizeof(VisibleObjectDataCS));
            visibleObjectDataList.Clear();
            for (int i = 0; i < cullingObjectDataList.Count; i++)
            {
                visibleObjectDataList.Add(new VisibleObjectDataCS());
            }
        }

        public override void Culling(PipelineContext pipelineContext)
        {
            base.Culling(pipelineContext);
            
            // Results from earlier dispatches are applied before any rebuild, so this frame's
            // renderer changes come from the previous readback.
            UpdateRenderers(pipelineContext);
            CheckRequestSyncReadback();
            if (IsCanExecuteCulling(pipelineContext))
            {
                TryUpdateBuffer(pipelineContext);
                isDirty = false;
                switch (cullingState)
                {
                    case CullingState.WaitCulling:
                        CullingPass(pipelineContext);
                        break;
                    case CullingState.InCullingAndWaitReadback:
                        CullingPassNone(pipelineContext);
                        break;
                }
            }
        }

        private void CullingPassNone(PipelineContext pipelineContext)
        {
        }

        private void CullingPass(PipelineContext pipelineContext)
        {
            // Uses async compute when the platform supports it; otherwise the command buffer runs
            // on the regular queue.
            var isSupportsAsyncCompute = SystemInfos.IsSupportsAsyncCompute();
            CommandBuffer cb = CommandBufferPool.Get("LodCulling(GPUDriven)");
            cb.SetExecutionFlags(isSupportsAsyncCompute
                ? CommandBufferExecutionFlags.AsyncCompute
                : CommandBufferExecutionFlags.None);
            var gpuCullingSetting = pipelineContext.lodSetting.gpuCullingSetting;
            var lodCullingComputeShader = gpuCullingSetting.cullingShader;
            // Looks the kernel up by name whenever the cached index is negative.
            var kernel = cullingKernelIndex >= 0 ? cullingKernelIndex : lodCullingComputeShader.FindKernel("CSLodCulling");

            var cameraPosition = pipelineContext.camera.transform.position;
            cb.SetComputeIntParam(lodCullingComputeShader, LODCullingShaderID.CullingObjectDataArraySize,
                boundsList.Count);
            cb.SetComputeVectorParam(lodCullingComputeShader, LODCullingShaderID.LodParams,
                new Vector4(gpuCullingSetting.minDistance, gpuCullingSetting.shaderMidLodDistance));
            cb.SetComputeBufferParam(lodCullingComputeShader, kernel, LODCullingShaderID.CullingObjectDataArray,
                cullingObjectDataBuffer);
            cb.SetComputeBufferParam(lodCullingComputeShader, kernel, LODCullingShaderID.VisibleObjectDataList,
                visibleObjectDataBuffer);
            cb.SetComputeBufferParam(lodCullingComputeShader, kernel, CullingShaderID.CameraDir,
                visibleObjectDataBuffer);


            var editorPreview = pipelineContext.isEditModeCamera && Application.isPlaying && Cameras.mainCamera;
            GPUCullingUtility.UseFrustumCulling(pipelineContext, cb, lodCullingComputeShader, editorPreview);
            GPUCullingUtility.UseHizCulling(pipelineContext, cb, lodCullingComputeShader, kernel, editorPreview);

            if (!GPUCullingUtility.UseSizeCulling(pipelineContext,
                cb, lodCullingComputeShader, editorPreview))
            {
                GPUCullingUtility.UseLodCulling(pipelineContext,
                    cb, lodCullingComputeShader, editorPreview);
            }

            // One thread group covers 64 records, rounded up, so 130 renderers dispatch 3 groups.
            cb.DispatchCompute(lodCullingComputeShader, kernel, Mathf.CeilToInt(boundsList.Count / 64f), 1, 1);
            if (Application.isPlaying)
            {
                // The async readback is requested only in play mode. In edit mode,
                // CheckRequestSyncReadback reads the buffer on the next frame instead.
                cb.RequestAsyncReadback(visibleObjectDataBuffer, OnRequestAsyncReadback);
            }

            if (isSupportsAsyncCompute)
            {
                pipelineContext.context.ExecuteCommandBufferAsync(cb, ComputeQueueType.Default);
            }
            else
            {
                pipelineContext.context.ExecuteCommandBuffer(cb);
            }

            CommandBufferPool.Release(cb);
            // Blocks further dispatches until a readback result, or a readback error, resets the
            // state.
            cullingState = CullingState.InCullingAndWaitReadback;
        }

        VisibleObjectDataCS[] syncVisibleObjectDataArray;   //为了减少引用计数
        private void CheckRequestSyncReadback()
        {
            // Only edit mode reads back here; in play mode the async callback does it.
            if(Application.isPlaying)
                return;
            
            if (cullingState != CullingState.InCullingAndWaitReadback)
                return;
            
            // The state is released before reading. The scratch array only ever grows, so it is
            // reused across frames, and GetData blocks until the GPU work has finished.
            cullingState = CullingState.WaitCulling;
            if (syncVisibleObjectDataArray == null || syncVisibleObjectDataArray.Length < visibleObjectDataList.Count)
            {
                syncVisibleObjectDataArray = new VisibleObjectDataCS[visibleObjectDataList.Count];
            }
            visibleObjectDataBuffer.GetData(syncVisibleObjectDataArray);
            for (int i = 0; i < visibleObjectDataList.Count; i++)
            {
                visibleObjectDataList[i] = syncVisibleObjectDataArray[i];
            }
        }

        private void OnRequestAsyncReadback(AsyncGPUReadbackRequest asyncGpuReadbackRequest)
        {
            // Callbacks that arrive after Dispose, or after any other state change, are ignored.
            if (cullingState != CullingState.InCullingAndWaitReadback)
                return;
            cullingState = CullingState.WaitCulling;
            
            // An error still returns the state to WaitCulling, so the next frame dispatches again
            // and the old results are kept.
            if (!asyncGpuReadbackRequest.done || asyncGpuReadbackRequest.hasError)
            {
                Debug.LogError($"[SceneLODCullingGPU] CullingRequestAsyncReadback Error");
                return;
            }

            var data = asyncGpuReadbackRequest.GetData<VisibleObjectDataCS>();
            // A result whose length no longer matches, for instance after the buffers were rebuilt
            // for a different renderer count, is dropped.
            if (data.Length != visibleObjectDataList.Count)
                return;
            for (int i = 0; i < data.Length; i++)
            {
                visibleObjectDataList[i] = data[i];
            }
        }

        /// <summary>
        /// Round-robin cursor that lets UpdateRenderers resume where the previous frame's budget
        /// ran out.
        /// </summary>
        int handleObjectIndex = 0;
        private void UpdateRenderers(PipelineContext pipelineContext)
        {
            // Does nothing until results exist for exactly the current set of renderers.
            if (visibleObjectDataList == null || rendererList.Count != visibleObjectDataList.Count || rendererList.Count <= 0)
            {
                return;
            }

            int budget = 0;
            var gpuCullingSetting = pipelineContext.lodSetting.gpuCullingSetting;
            while (handleObjectIndex < rendererList.Count)
            {
                var renderer = rendererList[handleObjectIndex];
                var lodInfo = visibleObjectDataList[handleObjectIndex].lodLevel;
                // Example: 1121 decodes as visible, mesh LOD 2, shader LOD 1 and shadow casting
                // on. 0 decodes as hidden, LOD 0 and no shadow.
                bool visible = lodInfo % 10 == 1;
                int meshLod = lodInfo / 10 % 10;
                int shaderLod = lodInfo / 100 % 10;
                bool shadowed = lodInfo / 1000 % 10 == 1;
                handleObjectIndex ++;
                
                // 如果是关闭投射则强制关闭
                var isForceUpdateRendering = true;
                if (shadowed)
                {
                    isForceUpdateRendering = false;
                }
                
                // A visibility, shadow or shader change costs 10 and a mesh swap costs 100. Only
                // renderers that actually changed add to the budget.
                if (UpdateLodRendererVisibility(renderer, visible, isForceUpdateRendering))
                    budget += 10;
                
                if (UpdateShadowCaster(renderer, shadowed))
                    budget += 10;

                if (UpdateLodRendererShaderLod(renderer, shaderLod))
                    budget += 10;

                if (UpdateLodRendererMeshLod(renderer, meshLod))
                    budget += 100;
                
                // Example: with budgetPerFrame 250, the third mesh swap brings the cost to 300 and
                // stops the loop for this frame. A budget of 0 or less processes every renderer.
                if (gpuCullingSetting.budgetPerFrame > 0 && budget > gpuCullingSetting.budgetPerFrame)
                    break;
            }
            // After a full pass the cursor wraps to 0. After an early break it stays in range, and
            // the next frame continues from there.
            handleObjectIndex %= rendererList.Count;
        }
        
        /// <summary>
        /// 释放ComputerBuffer
        /// </summary>
        /// <returns></returns>
        private void ClearCpBuffers()
        {
            if (null != cullingObjectDataBuffer)
            {
                cullingObjectDataBuffer.Release();
                cullingObjectDataBuffer = null;
            }
            if (null != visibleObjectDataBuffer)
            {
                visibleObjectDataBuffer.Release();
                visibleObjectDataBuffer = null;
            }
        }

        public override void Dispose()
        {
            base.Dispose();
            ClearCpBuffers();
            // Once stopped, IsCanExecuteCulling rejects every later frame, so the buffers are not
            // rebuilt.
            cullingState = CullingState.StopCulling;
            RevertAllLodRendererVisibility(rendererList);
            RevertAllLodRendererMeshLod(rendererList);
            rendererList.Clear();
            boundsList.Clear();
      }
        
        int cullingNoneKernelIndex = -1;
        int cullingKernelIndex = -1;
    }
}
