/*
 * Builds the forward renderer only once the engine reports it is running, and until then each
 * frame just clears the screen. After setup, each frame runs the same sequence: profiling hooks, a
 * frame-wide begin, then begin, render, submit and end for each camera, and finally the frame-wide
 * end.
 */
using System.Collections.Generic;
using Unity.Collections;
using UnityEngine;
using UnityEngine.Rendering;

namespace SrpEngine
{
    /// <summary>
    /// Pipeline instance built from a CaldadexRenderPipelineAsset. Setup is deferred until the
    /// engine reports it is running, so frames before that only clear the screen.
    /// </summary>
    public class CaldadexRenderPipeline : RenderPipeline
    {
        private CaldadexRenderPipelineAsset pipelineAsset = null;
        private ForwardRender forwardRender = null;
        private bool isInitialized = false;
        public ProfilingSampler profilingSampler = new ProfilingSampler("MonitorRenderBegin");

        public CaldadexRenderPipeline(CaldadexRenderPipelineAsset asset)
        {
            pipelineAsset = asset;
        }

        public bool TryInitialize()
        {
            // While the engine is not running, setup is skipped and retried on every frame, so
            // Render keeps taking the clear-only path.
            if (!SRPEngine.isEngineRunning)
            {
                return false;
            }
            // After the first successful call, this returns true without rebuilding the renderer
            // or reapplying the settings.
            if (isInitialized)
            {
                return true;
            }
            Debug.Log("[CaldadexRenderPipeline] Initialize");
            isInitialized = true;
            forwardRender = new ForwardRender(pipelineAsset);
            // The global graphics and quality settings below are copied from the asset once, at
            // setup, not on every frame.
            GraphicsSettings.useScriptableRenderPipelineBatching = pipelineAsset.useSRPBatch;
            // 线性光照
            GraphicsSettings.lightsUseLinearIntensity = QualitySettings.activeColorSpace == ColorSpace.Linear;
            //质量设置
            QualitySettings.masterTextureLimit = (int)pipelineAsset.quality.masterTextureLimit;
            return true;
        }

        /// <summary>
        /// This array overload draws nothing; all rendering happens in the List&lt;Camera&gt;
        /// overload below.
        /// </summary>
        protected override void Render(ScriptableRenderContext context, Camera[] cameras)
        {

        }

        protected override void Render(ScriptableRenderContext context, List<Camera> cameras)
        {
           if (!TryInitialize())
            {
                // Until setup succeeds, the frame only clears the screen and no camera is
                // rendered.
                SRPEngine.ClearColor();
                return;
            }
            WebGL.WebGLProfiles.OnPipelineMonitorRenderBegin();
            WebGL.MaterialPropertyBlocks.OnPipelineMonitorRenderBegin();
            forwardRender.MonitorRenderBegin(context, cameras);
            //相机渲染
            for (int i = 0; i < cameras.Count; i++)
            {
                var camera = cameras[i];
                WebGL.WebGLProfiles.OnCameraRenderBegin(camera);
                BeginCameraRendering(context, camera);
                forwardRender.CameraRenderBegin(camera);
                forwardRender.CameraRender(camera);
                // Submit runs this camera's queued commands before CameraRenderEnd and the
                // end-of-camera callbacks.
                context.Submit();
                forwardRender.CameraRenderEnd(camera);
                EndCameraRendering(context, camera);
            }
            forwardRender.MonitorRenderEnd();
            WebGL.WebGLProfiles.OnPipelineMonitorRenderEnd();
        }

        protected override void Dispose(bool disposing)
        {
            // Returns early if setup never ran, so the null forwardRender is never touched.
            if (!isInitialized)
            {
                return;
            }
            Debug.Log("[CaldadexRenderPipeline] Dispose");
            base.Dispose(disposing);
            forwardRender.Dispose();
            // Clearing the flag lets TryInitialize build a new ForwardRender on a later frame.
            isInitialized = false;
        }
    }
}
