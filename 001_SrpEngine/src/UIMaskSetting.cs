/*
 * Scene component that renders a UI mask for UI cameras. While enabled, it owns a single-channel
 * render texture and is registered as a feature that runs after transparents. Each execute binds
 * that texture, draws transparent-queue renderers tagged UIMask into it in canvas order, exposes
 * it to shaders as _UIMaskTex, and restores the previous target.
 */
using System.Collections.Generic;
using SrpEngine.Feature;
using UnityEngine;
using UnityEngine.Rendering;
namespace SrpEngine
{
    [ExecuteInEditMode]
    public class UIMaskSetting : MonoBehaviour, IFeature, IExecute, IFeatureTrigger
    {
        private RenderTexture rt;
        RenderTargetIdentifier rtID;

        private List<ShaderTagId> shaderTagIdList;
        private int uiMaskID =  Shader.PropertyToID("_UIMaskTex");

        public void Execute(PassEvent evt, PipelineContext pipelineContext)
        {
            // Color is cleared while the existing depth is loaded. This push is matched by the Pop
            // after drawing.
            RenderTarget.Instance.PushColorRt(pipelineContext, rt, RenderBufferAction.ColorOnlyStoreClearColor, RenderBufferAction.DepthOnlyLoad);
            Render(pipelineContext);
            RenderTarget.Instance.Pop(pipelineContext);
        }

        private void Render(PipelineContext pipelineContext)
        {
            FilteringSettings filteringSettings = RenderPipelineUtil.CreateFilteringSettings(pipelineContext, RenderQueueRange.transparent, -1, 1);

            DrawingSettings drawingSettings = RenderPipelineUtil.CreateDrawingSettings(pipelineContext, shaderTagIdList, SortingCriteria.CanvasOrder);
            drawingSettings.perObjectData = PerObjectData.None;

            pipelineContext.context.DrawRenderers(pipelineContext.cullingResults, ref drawingSettings, ref filteringSettings);

            // The mask is set as a global texture so later shaders can sample it.
            Shader.SetGlobalTexture(uiMaskID, rt);
        }

        public void Execute(ProcessStep processStep, PipelineContext pipelineContext)
        {
        }

        public AttributeFlag GetAttributeFlag(PipelineContext pipelineContext)
        {
            return AttributeFlag.UIMask | AttributeFlag.Expensive;
        }

        public bool OnCheckTrigger(PipelineContext pipelineContext)
        {
            // Always reports triggered.
            return true;
        }

        void OnEnable()
        {
            // The null checks keep a re-enable from allocating a second texture or tag list.
            // OnDisable nulls the texture, so the next enable allocates it again at the configured
            // size.
            if (null == rt)
            {
                RtDimensionSizeParameter size = SRPEngine.GetPipelineAsset().srpFeaturesSetting.GetCom<Feature.SRPUIMaskSetting>().rtSize;
                rt = RenderTextures.GetTemporary(size.value, 0, RenderTextureFormat.R8);
                rt.name = "UIMaskRT";
                rtID = new RenderTargetIdentifier(rt);
            }

            if (null == shaderTagIdList)
            {
                this.shaderTagIdList = new List<ShaderTagId>();
                shaderTagIdList.Add(new ShaderTagId("UIMask"));
            }

            Features.Instance.AddFeature(this, CameraTagFlag.UICamera, PassEvent.AfterRenderingTransparents, true, this);
        }

        void OnDisable()
        {
            Features.Instance.RemoveFeature(this);

            if (null != rt)
            {
                // The texture goes back to the RenderTextures temporary pool it came from.
                RenderTextures.ReleaseTemporary(rt);
                rt = null;
            }
        }
    }
}
