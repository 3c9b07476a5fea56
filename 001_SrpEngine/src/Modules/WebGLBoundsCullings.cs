/*
 * Runs a CPU bounds-culling pass that reports per-object visibility changes to observers. Callers
 * reserve a slot with bounds, a near distance, a size threshold and an observer, and get back the
 * slot index used to update or remove it; removed slots are recycled. A lazily created singleton
 * registers itself with the executer list. After the main camera renders, it tests a window of
 * slots against distance, screen size and the camera frustum, and notifies an observer only when
 * that slot's result flips.
 */
using System;
using System.Collections.Generic;
using Unity.Mathematics;
using UnityEngine;
using UnityEngine.Profiling;
using SrpEngine.Culling;

namespace SrpEngine.Modules
{
    public class WebGLBoundsCullings : IExecute
    {
        /// <summary>
        /// The first access creates the instance and registers it with Executers through
        /// Initialize.
        /// </summary>
        public static WebGLBoundsCullings Instance
        {
            get
            {
                if (null == impl)
                {
                    impl = new WebGLBoundsCullings();
                    impl.Initialize();
                }
                return impl;
            }
        }
        
        class WebGLCullingInfo
        {
            public float3 center;
            public float3 extents;
            public float cullingNear;
            public float sizeCulling;
            public IBoundsCullingObserver cullingObserver;
            public int observeParam;
            public WebGLSlotState slotState;
            
            /// <summary>
            /// Slots start visible and already in sync, so a new observer hears nothing until a
            /// test first hides its object.
            /// </summary>
            public bool isActive = true;
            public bool lastSyncActiveState = true;
        
            public enum WebGLSlotState
            {
                Free,
                Using,
            }

            public void Clear()
            {
                this.cullingObserver = null;
                this.slotState = WebGLSlotState.Free;
                
                this.isActive = true;
                this.lastSyncActiveState = true;
            }

            /// <summary>
            /// Calls the observer only when isActive differs from the last value sent. It returns
            /// the observer's result, or 0 when nothing was sent.
            /// </summary>
            public int TrySyncToObserver()
            {
                if (lastSyncActiveState != isActive)
                {
                    lastSyncActiveState = isActive;
                    if (null != cullingObserver)
                    {
                        return cullingObserver.OnCullingInvoke(isActive, observeParam);
                    }
                }

                return 0;
            }
        }

        private bool isInitialized = false;
        private List<WebGLCullingInfo> cullingInfos = new List<WebGLCullingInfo>();
        /// <summary>
        /// Indices of removed slots, reused last-in first-out by GetFreeSlotIndex.
        /// </summary>
        private List<int> freeSlotIndices = new List<int>();
        /// <summary>
        /// Slot index where the next frame's pass starts.
        /// </summary>
        private int calcCullingIndex;
        private static WebGLBoundsCullings impl;

        public void Initialize()
        {
            if (isInitialized)
                return;
            isInitialized = true;
            Executers.Instance.AddExecuter(this);
        }

        public void Dispose()
        {
            if (!isInitialized)
                return;
            isInitialized = false;
            Executers.Instance.RemoveExectuter(this);
        }

        #region AddRemove Method
        /// <summary>
        /// The returned index is the caller's handle for UpdateCullingBounds and
        /// RemoveCullingBounds. Example: with three slots and slot 1 removed, the next add reuses
        /// 1; with no free slots it appends a new slot and returns 3.
        /// </summary>
        public int AddCullingBounds(float3 center, float3 extents, float cullingNear, float sizeCulling, IBoundsCullingObserver cullingObserver, int observeParam)
        {
            int freeSlotIndex = GetFreeSlotIndex();
            WebGLCullingInfo webGLCullingInfo ;
            if (freeSlotIndex < cullingInfos.Count)
            {
                webGLCullingInfo = cullingInfos[freeSlotIndex];
            }
            else
            {
                webGLCullingInfo = new WebGLCullingInfo();   
                cullingInfos.Add(webGLCullingInfo);
            }

            webGLCullingInfo.center = center;
            webGLCullingInfo.extents = extents;
            webGLCullingInfo.cullingNear = cullingNear;
            webGLCullingInfo.sizeCulling = sizeCulling;
            webGLCullingInfo.slotState = WebGLCullingInfo.WebGLSlotState.Using;
            webGLCullingInfo.cullingObserver = cullingObserver;
            webGLCullingInfo.observeParam = observeParam;
            return freeSlotIndex;
        }

        /// <summary>
        /// Clearing resets the slot to Free and visible, so a reused slot starts fresh.
        /// Out-of-range indices are ignored.
        /// </summary>
        public void RemoveCullingBounds(int index)
        {
            if (index < 0 || index >= cullingInfos.Count)
                return;
            cullingInfos[index].Clear();
            freeSlotIndices.Add(index);
        }

        public void UpdateCullingBounds(int index, float3 center, float3 extents, float cullingNear, float sizeCulling)
        {
            if (index < 0 || index >= cullingInfos.Count)
                return;
            // Only the geometry and thresholds change; the observer, parameter and slot state stay
            // as they were.
            var slotInfo = cullingInfos[index];
            slotInfo.center = center;
            slotInfo.extents = extents;
            slotInfo.cullingNear = cullingNear;
            slotInfo.sizeCulling = sizeCulling;
        }
        #endregion

        private int GetFreeSlotIndex()
        {
            var freeSlotIndex = cullingInfos.Count;
            if (freeSlotIndices.Count > 0)
            {
                freeSlotIndex = freeSlotIndices[freeSlotIndices.Count - 1];
                freeSlotIndices.RemoveAt(freeSlotIndices.Count -1);
            }
            return freeSlotIndex;
        }

        public void Execute(ProcessStep processStep, PipelineContext pipelineContext)
        {
            // Runs once per frame, after the main camera finishes rendering, using that frame's
            // camera data.
            if (ProcessStep.CamerRenderEnd == processStep && pipelineContext.isMainCamera)
            {
                CullingInWeb(pipelineContext);
            }
        }
        
        private static float4[] planesArray = new float4[6];
        private static Plane[] planes = new Plane[6];
        private void CullingInWeb(PipelineContext pipelineContext)
        {
            var cullingSetting = pipelineContext.modulesSetting.boundsCPUCulling;
            // When the settings disable it, or after Dispose, the pass does nothing and observers
            // keep their last state.
            if(!cullingSetting.useBoundsCpuCulling || !isInitialized)
                return;
            
            var frustumPlanes = Cameras.GetFrustumFloatPlanes(pipelineContext);

            var cameraPosition = Cameras.cameraCullingPosition;
            var halfFov = pipelineContext.camera.fieldOfView;
            
            var calcMaxCount = cullingSetting.budgetPerFrame;
            // Each tested slot uses a fiftieth of budgetPerFrame. For example, a budget of 1000
            // steps by 20 and ends the pass after 50 tested slots.
            var everCalcCount = calcMaxCount / 50;

            // The window covers at most 201 slots from the cursor, clamped to the last slot. With
            // no slots, maxEnd is -1 and the loop is skipped.
            int originCullingIndex = calcCullingIndex, maxEnd = Mathf.Min(originCullingIndex + 200, cullingInfos.Count - 1);
            for (int i = originCullingIndex; i <= maxEnd; i++)
            {
                // The cursor advances for every slot visited, including skipped ones, so the next
                // frame resumes after them.
                calcCullingIndex ++;
                var cullInfo = cullingInfos[i];
                // Free slots, and slots whose observer reports inactive, are skipped without using
                // budget or changing their stored result.
                if ((int)WebGLCullingInfo.WebGLSlotState.Free == (int)cullInfo.slotState)
                {
                    continue;
                }
                
                if (cullInfo.cullingObserver != null && !cullInfo.cullingObserver.IsActive())
                {
                    continue;
                }

                var currentResult = true;
        
                // Objects within cullingNear of the camera skip the size test, so only farther
                // ones can be rejected as too small; squared distances avoid a square root.
                // Example: with cullingNear 20, nothing inside 20 units is size-culled.
                if (currentResult && math.distancesq((float3)cameraPosition, cullInfo.center) > cullInfo.cullingNear * cullInfo.cullingNear)
                {
                    if (!CPUCullingUtility.SizeTestInEvalute((float3)cameraPosition, halfFov, cullInfo.center, cullInfo.extents, cullInfo.sizeCulling))
                    {
                        currentResult = false;
                    }
                }

                // The frustum test runs only if the size test passed.
                if (currentResult && !CPUCullingUtility.TestPlanesAABB(frustumPlanes, cullInfo.center, cullInfo.extents))
                {
                    currentResult = false;
                }

                cullInfo.isActive = currentResult;
                // Observers are told only when the result differs from what they last received.
                cullInfo.TrySyncToObserver();
                
                calcMaxCount -= everCalcCount;
                if (calcMaxCount <= 0)
                {
                    break;
                }
            }
            
            // Once the cursor passes the last slot it wraps to 0, so the next frame starts a new
            // sweep from the beginning.
            if(calcCullingIndex >= cullingInfos.Count)
                calcCullingIndex = 0;
        }
    }
}
