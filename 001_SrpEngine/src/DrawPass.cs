/*
 * The main scene draw of each camera at CamerRender: opaque objects (with the optional pre-Z and
 * Forward/Forward_Mid split), GPU-instanced scene items, AfterRenderingOpaques features, the depth
 * copy and Hi-Z, the screen-space shadow resolve, the skybox (or the override skybox),
 * BeforeRenderingTransparents, transparent objects and AfterRenderingTransparents. When the
 * cameras draw into an intermediate target it also becomes the final blit to the back buffer,
 * unless a post pass takes that over.
 */
using System.Collections.Generic;
using SrpEngine.Culling;
using SrpEngine.Modules;
using UnityEngine;
using UnityEngine.Rendering;

namespace SrpEngine
{
    /// <summary>
    /// Only CamerRender does anything; every other step returns at once. Inside that step the order
    /// matters: pre-Z first, then opaque colour, instanced items and AfterRenderingOpaques
    /// features, and only then the depth copy, so the copy holds the depth of everything drawn
    /// before it.
    /// </summary>
    public class DrawPass : IExecute, IBlit
    {
        /// <summary>
        /// Supplied by the constructor and used only for CopyDepthMap after the opaque and
        /// instanced draws.
        /// </summary>
        DepthMap depthMap;
        /// <summary>
        /// CreateDrawingSettings makes the first tag the primary pass and adds the rest by index,
        /// so Forward comes first and SRPDefaultUnlit second.
        /// </summary>
        List<ShaderTagId> forwardTagIdList = new List<ShaderTagId> { ShaderTagIds.Forward, ShaderTagIds.SRPDefaultUnlit };
        List<ShaderTagId> forwardMidTagIdList = new List<ShaderTagId> { ShaderTagIds.Forward_Mid };
        List<ShaderTagId> depthOnlyTagIdList = new List<ShaderTagId> { ShaderTagIds.DepthOnly };

        public DrawPass(DepthMap depthMap)
        {
            this.depthMap = depthMap;
        }

        public AttributeFlag GetAttributeFlag(PipelineContext pipelineContext)
        {
            // Always None, whatever the context holds.
            return AttributeFlag.None;
        }

        public void Execute(ProcessStep processStep, PipelineContext pipelineContext)
        {
            if (ProcessStep.CamerRender != processStep)
            {
                return;
            }
            var optimize = pipelineContext.optimize;
            var sort = optimize.sortSettting;
            // A missing sort setting counts as off, so the opaque and transparent draws fall back
            // to CommonOpaque and CommonTransparent.
            bool useSort = null != sort && sort.useSortOptimize;

            if (null != optimize.preZSetting && optimize.preZSetting.usePreZ)
            {
                // Alpha-tested objects (queue 2450-2500) carry most of the overdraw.
                var range = optimize.preZSetting.onlyAlphaTest ? new RenderQueueRange(2450, 2500) : RenderQueueRange.opaque;
                // The depth-only pass accepts every rendering layer (uint.MaxValue) and takes no
                // override material, so the profiler's unlit or overdraw material never reaches
                // it.
                Draw(pipelineContext, depthOnlyTagIdList, range, SortingCriteria.CommonOpaque, uint.MaxValue, null);
            }
            var opaqueSorting = useSort ? sort.opaqueSortingCriteria : SortingCriteria.CommonOpaque;
            // With both set, the overdraw material wins over the opaque override. Null leaves the
            // scene's own materials.
            var opaqueOverride = RenderPipelineUtil.overdrawMaterial ?? RenderPipelineUtil.overrideOpaqueMaterial;
            if (optimize.useForwardMidLod)
            {
                // Renderers the LOD system marked DefaultMidLod draw their cheaper Forward_Mid pass.
                Draw(pipelineContext, forwardTagIdList, RenderQueueRange.opaque, opaqueSorting, ~(uint)RenderingLayerMask.DefaultMidLod, opaqueOverride);
                // The two masks are bitwise complements: the first call's mask lacks only the
                // DefaultMidLod bit, and this one holds only that bit.
                Draw(pipelineContext, forwardMidTagIdList, RenderQueueRange.opaque, opaqueSorting, (uint)RenderingLayerMask.DefaultMidLod, opaqueOverride);
            }
            else
            {
                Draw(pipelineContext, forwardTagIdList, RenderQueueRange.opaque, opaqueSorting, uint.MaxValue, opaqueOverride);
            }
            // Runs after the scene's opaque draws and before AfterRenderingOpaques, so features at
            // that event see the instanced items too.
            GPUInstances.Instance.Draw(pipelineContext);
            Features.Instance.Execute(PassEvent.AfterRenderingOpaques, pipelineContext);

            depthMap.CopyDepthMap(pipelineContext);
            Cullings.Instance.TryGenerateHizMap(pipelineContext);
            MainShadowmap.ResolveScreenSpaceShadow(pipelineContext);

            // An override skybox that returns true forbids Unity's skybox.
            var overrideSkybox = Features.Instance.GetOVerrideSkybox();
            // The override's Draw is evaluated first and runs whatever the clear flags are. For
            // example, an override returning false on a camera that clears to a solid colour
            // leaves no skybox at all.
            if ((null == overrideSkybox || !overrideSkybox.Draw(pipelineContext)) && CameraClearFlags.Skybox == pipelineContext.camera.clearFlags)
            {
                pipelineContext.context.DrawSkybox(pipelineContext.camera);
            }

            Features.Instance.Execute(PassEvent.BeforeRenderingTransparents, pipelineContext);
            // As with opaques, the overdraw material takes precedence over the transparent
            // override.
            Draw(pipelineContext, forwardTagIdList, RenderQueueRange.transparent, useSort ? sort.transparentSortingCriteria : SortingCriteria.CommonTransparent, uint.MaxValue,
                RenderPipelineUtil.overdrawMaterial ?? RenderPipelineUtil.overrideTransparentMaterial);
            Features.Instance.Execute(PassEvent.AfterRenderingTransparents, pipelineContext);

            if ((pipelineContext.camerasAttributeFlag & AttributeFlag.Intermediate) != 0)
            {
                // Registers this pass as the object that later copies the intermediate colour
                // target to the screen through BlitToBackBuffer.
                RenderTarget.Instance.SetFinalBlit(this);
            }
        }

        /// <summary>
        /// All draws use the cullingResults already stored in the context and the camera's own
        /// cullingMask. Only the queue range, rendering-layer mask, tags, sorting and override vary
        /// per call. A null override keeps each renderer's material.
        /// </summary>
        void Draw(PipelineContext pipelineContext, List<ShaderTagId> shaderTagIdList, RenderQueueRange range, SortingCriteria sortingCriteria, uint renderingLayerMask, Material overrideMaterial)
        {
            var drawingSettings = RenderPipelineUtil.CreateDrawingSettings(pipelineContext, shaderTagIdList, sortingCriteria);
            drawingSettings.overrideMaterial = overrideMaterial;
            var filteringSettings = RenderPipelineUtil.CreateFilteringSettings(pipelineContext, range, pipelineContext.camera.cullingMask, renderingLayerMask);
            pipelineContext.context.DrawRenderers(pipelineContext.cullingResults, ref drawingSettings, ref filteringSettings);
        }

        public void BlitToBackBuffer(PipelineContext pipelineContext, RenderTargetIdentifier colorRT)
        {
            // RenderPipelineUtil.BlitToBackBuffer executes the buffer on the context, so it can go
            // back to the pool right after that call.
            var cmd = CommandBufferPool.Get("FinalBlit");
            RenderPipelineUtil.BlitToBackBuffer(pipelineContext, cmd, colorRT, pipelineContext.TryGetSharedMaterial(pipelineContext.resources.builtinShaders.blit));
            CommandBufferPool.Release(cmd);
        }
    }
}
