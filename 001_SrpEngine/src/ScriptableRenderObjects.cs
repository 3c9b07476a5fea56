/*
 * Render feature asset that draws culled renderers filtered by layer and rendering-layer mask, in
 * the order opaque, optional skybox, transparent. It draws either into the current target or into
 * a named temporary RT. TryUpdateData rebuilds the shader tag list, RT handle and override pass
 * indices when the asset is dirty, and Execute calls it before any drawing so the tag list exists.
 * The three Draw methods are virtual, so subclasses can replace each stage.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

namespace SrpEngine{
    /// <summary>
    /// 渲染物体
    /// </summary>
    [CreateAssetMenu(menuName = "SrpEngine/Features/ScriptableRenderObjects")]
    public class ScriptableRenderObjects : BaseScriptableRender{

        /// <summary>
        /// The default mask value 1 sets only bit 0, so only layer 0 is drawn until the mask is
        /// widened.
        /// </summary>
        [Header("FeatureSetting")]
        // 渲染的Layermask
        public LayerMask layer = 1;

        // 渲染的RenderingLayerMask
        [SrpEngine.Attribute.RenderingLayerMaskAtrribute]
        public RenderingLayerMask renderingLayerMask = RenderingLayerMask.Default;

        public bool isDrawkybox = false;
        
        // Opaque材质球，例如绘制天空盒用的材质球
        [Tooltip("在渲染不透明物体时使用的Override材质球")]
        public Material overrideOpaqueMaterial;

        // Transparent材质球，例如渲染粒子用的材质球
        [Tooltip("在渲染透明物体时使用的Override材质球")]
        public Material overrideTransparentMaterial;

        // OverrideOpaquePassName
        [Tooltip("在渲染不透明物体时使用的Override材质球，使用的PassName")]
         public string overrideOpaquePassName = ShaderPassName.Forward;

        // OverrideTransparentPassName
        [Tooltip("在渲染透明物体时使用的Override材质球，使用的PassName")]
        public string overrideTransparentPassName = ShaderPassName.Forward;

        // 自定义渲染的名称, 可以在FrameDebuger里看到
        [Tooltip("渲染时命令名字，只供FrameDebuger里查看用")]
        public string cmdName = nameof(ScriptableRenderObjects);
     
        [Tooltip("提供RenderTexture名字，可供后续Feature使用")]
        public string renderTextureName = "ScriptableRenderFeatureRT";

        [Tooltip("RT尺寸，越小越好，对性能影响大")]
        public RtDimensionSize rtDimensionSize = RtDimensionSize.Full;

        [Tooltip("RT格式，位数越小越好，对性能影响大")]
        public ColorRtForamt colorRtForamt = ColorRtForamt.RGB565;


        [Header("AdvanceSetting")]
        [Tooltip("渲染默认会为每个物体时裁剪需要的属性，有很些时该并不需要这些属性，关掉可提高效率")]
        public bool isOffPerObjectData = false;

        [Tooltip("是否渲染到目标RT，当不开启时，则直接绘制到当前RT,")]
        public bool isRenderToRT = false;

        // 绘制需要的ShaderTagId, 用于指定绘制哪些Pass
        List<ShaderTagId> shaderTagIdList;

        // 中间渲染RT的句柄，只在当需要中间渲染时才使用
        private RenderTargetHandle rtHandle;

        private int opaquePassIndex;
        private int transparentPassIndex;

        /// <summary>
        /// Without isRenderToRT this returns the stored attributeFlag field directly, not the base
        /// method's result.
        /// </summary>
        public override AttributeFlag GetAttributeFlag(PipelineContext pipelineContext)
        {
            if(isRenderToRT)
            {
                return base.GetAttributeFlag(pipelineContext) | AttributeFlag.Intermediate;
            }
            return attributeFlag;
        }

        public void TryUpdateData()
        {
            if (!isDirty) 
                return;

            isDirty = false;

            // A fresh list on each rebuild; an empty or null opaque pass name falls back to
            // Forward. The comparison below uses the raw names: two equal names give one tag,
            // while two different names give two tags, and renderers are drawn with each listed
            // pass.
            shaderTagIdList = new List<ShaderTagId>();
            shaderTagIdList.Add(new ShaderTagId(string.IsNullOrEmpty(overrideOpaquePassName) ? ShaderPassName.Forward : overrideOpaquePassName));
            if(overrideTransparentPassName != overrideOpaquePassName)
                shaderTagIdList.Add(new ShaderTagId(string.IsNullOrEmpty(overrideTransparentPassName) ? ShaderPassName.Forward : overrideTransparentPassName));

            rtHandle = new RenderTargetHandle();
            rtHandle.Init(renderTextureName);

            // Pass indices are refreshed only for materials that are set, and FindPass yields -1
            // for a pass name the material lacks.
            if(null != overrideOpaqueMaterial)
                opaquePassIndex = overrideOpaqueMaterial.FindPass(overrideOpaquePassName);
    
            if(null != overrideTransparentMaterial)
                transparentPassIndex = overrideTransparentMaterial.FindPass(overrideTransparentPassName);
        }

        public override void Execute(PassEvent evt, PipelineContext pipelineContext)
        {
            TryUpdateData();

            if(isRenderToRT)
            {
                RenderToRT(pipelineContext);
            }
            else
            {
                Render(pipelineContext);
            }
        }

        /// <summary>
        /// The descriptor takes its format from colorRtForamt and gets a 16-bit depth buffer for
        /// depth testing inside the RT. The allocation is executed before PushColorRt, so the RT
        /// exists when it becomes the target and is cleared; Pop then restores the previous target.
        /// </summary>
        private void RenderToRT(PipelineContext pipelineContext)
        {
            CommandBuffer cmd = CommandBufferPool.Get("Reflection");

            var desc = RenderTextures.GetColorRtDescriptor(pipelineContext, rtDimensionSize, false);
            desc.colorFormat = RenderTextures.GetRenderTextureFormat(colorRtForamt, false);
            desc.depthBufferBits = (int)DepthBits.Depth16;
            
            cmd.GetTemporaryRT(rtHandle.id, desc);
            pipelineContext.context.ExecuteCommandBuffer(cmd);

            // 设置并清屏
            RenderTarget.Instance.PushColorRt(pipelineContext, rtHandle.Identifier(),RenderBufferAction.ColorOnlyStoreClearAll);

            Render(pipelineContext);

            // 回退
            RenderTarget.Instance.Pop(pipelineContext, false);
            
            CommandBufferPool.Release(cmd);
        }    

        /// <summary>
        /// Transparents are drawn last so they blend over the opaques and the skybox already in the
        /// target.
        /// </summary>
        private void Render(PipelineContext pipelineContext)
        {
            DrawOpaque(pipelineContext);
            if(isDrawkybox)
                DrawSkybox(pipelineContext);
            DrawTransparent(pipelineContext);
        }
 
       /// <summary>
       /// With Skybox clear flags, an override skybox from Features replaces the built-in one. With
       /// any other clear flag, only an override skybox is drawn, so it still appears on cameras
       /// that do not clear to the skybox.
       /// </summary>
       protected virtual void DrawSkybox(PipelineContext pipelineContext)
        {
            var ssky = Features.Instance.GetOVerrideSkybox();
            if(CameraClearFlags.Skybox == pipelineContext.camera.clearFlags) // 普通的sky box需要,开启RelectionProb的sky box就可以在这里面绘制出来了
            {
                if(null != ssky)
                {
                    ssky.Draw(pipelineContext);
                }
                else
                {
                    pipelineContext.context.DrawSkybox(pipelineContext.camera);
                }
            }
            else
            {
                if(null != ssky)
                {
                    ssky.Draw(pipelineContext);
                }
            }
        }

        /// <summary>
        /// Per-object data can be turned off for cheaper draws. An override material replaces every
        /// renderer's material, using the pass index cached by TryUpdateData.
        /// </summary>
        protected virtual void DrawOpaque(PipelineContext pipelineContext)
        {
            var filteringSettings = RenderPipelineUtil.CreateFilteringSettings(pipelineContext, RenderQueueRange.opaque, (int)layer, (uint)renderingLayerMask);
            var drawingSettings = RenderPipelineUtil.CreateDrawingSettings(pipelineContext, shaderTagIdList, SortingCriteria.CommonOpaque);
            
            if(isOffPerObjectData)
                drawingSettings.perObjectData = PerObjectData.None;

            if(null != overrideOpaqueMaterial)
            {
                drawingSettings.overrideMaterial = overrideOpaqueMaterial;
                drawingSettings.overrideMaterialPassIndex = opaquePassIndex;
            }

            pipelineContext.context.DrawRenderers(pipelineContext.cullingResults, ref drawingSettings, ref filteringSettings);
        }

        /// <summary>
        /// Mirrors DrawOpaque over the transparent queue range with CommonTransparent sorting.
        /// </summary>
        protected virtual void DrawTransparent(PipelineContext pipelineContext)
        {
            var filteringSettings = RenderPipelineUtil.CreateFilteringSettings(pipelineContext, RenderQueueRange.transparent, (int)layer, (uint)renderingLayerMask);
            var drawingSettings = RenderPipelineUtil.CreateDrawingSettings(pipelineContext, shaderTagIdList, SortingCriteria.CommonTransparent);

            if(isOffPerObjectData)
                drawingSettings.perObjectData = PerObjectData.None;

             if(null != overrideTransparentMaterial)
            {
                drawingSettings.overrideMaterial = overrideTransparentMaterial;
                drawingSettings.overrideMaterialPassIndex = transparentPassIndex;
            }

            pipelineContext.context.DrawRenderers(pipelineContext.cullingResults, ref drawingSettings, ref filteringSettings);
        }
    }
};
