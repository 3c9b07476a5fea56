/*
 * Screen-space ambient occlusion feature stored as an asset. When enabled, it renders occlusion
 * from the active color target through four passes of the SSAO feature material into temporary
 * targets at the chosen size. It then publishes the result as a global texture with a tint color
 * and enables the shader keyword. When disabled, it only turns the keyword off. While enabled,
 * GetAttributeFlag reports ExpensivePreDepthMap.
 */
using UnityEngine;
using UnityEngine.Rendering;

namespace SrpEngine
{
    [CreateAssetMenu(menuName = "SrpEngine/Features/SSAO")]
    public class SSAO : BaseScriptableRender
    {
        [Header("Advance")]
        [Tooltip("是否开启SSAO(开启可能将导致性能骤降)")]
        public bool useSSAO;
        [Tooltip("SSAO采样图RT大小")]
        public RtDimensionSize rtSize = RtDimensionSize.Full;
        [Tooltip("SSAO的强度")]
        public float intensity;
        [Tooltip("SSAO的采样半径")]
        public float samleRadius;
        [Tooltip("SSAO的采样次数, 值大值性能将越差"), Range(1, 6)]
        public int sampleCount;
        public Color color;

        /// <summary>
        /// Render target names are registered once in the constructor and reused on every execute.
        /// </summary>
        private int paramsId;
        private RenderTargetHandle rtHandle1;
        private RenderTargetHandle rtHandle2;
        public SSAO()
        {
            paramsId = Shader.PropertyToID("_SSAOParams");
            rtHandle1.Init("_SSAO_OcclusionTexture1");
            rtHandle2.Init("_SSAO_OcclusionTexture2");
        }

        public override void Execute(PassEvent passEvent, PipelineContext pipelineContext)
        {
            if (!useSSAO)
            {
                // The keyword is cleared explicitly when disabled, so it does not stay enabled
                // from an earlier execute.
                CommandBuffer disableCmd = CommandBufferPool.Get("SSAO");
                disableCmd.DisableShaderKeyword("_SCREEN_SPACE_OCCLUSION");
                pipelineContext.context.ExecuteCommandBuffer(disableCmd);
                CommandBufferPool.Release(disableCmd);
                return;
            }

            CommandBuffer commandBuffer = CommandBufferPool.Get("SSAO");
            Material material = pipelineContext.resources.featureMaterials.ssao;
            // The enum's integer value is read as a percentage, so 50 gives 0.5. It goes to the
            // shader with intensity, radius and sample count packed into one vector.
            float scale = (int)rtSize / 100.0f;
            material.SetVector(paramsId, new Vector4(intensity, samleRadius, scale, sampleCount));
            RenderTargetIdentifier rt = RenderTarget.Instance.GetActiveColorRT();
            RenderTextureDescriptor renderTextureDescriptor = RenderTextures.GetColorRtDescriptor(pipelineContext, rtSize);
            commandBuffer.GetTemporaryRT(rtHandle1.id, renderTextureDescriptor);
            // Pass 0 writes occlusion from the active color into target 1. Passes 1 and 2 bounce
            // it between the two targets. Pass 3 writes the final result into a freshly requested
            // target 2, which is the texture that gets published.
            commandBuffer.Blit(rt, rtHandle1.Identifier(), material, 0);
            renderTextureDescriptor = RenderTextures.GetColorRtDescriptor(pipelineContext, rtSize);
            commandBuffer.GetTemporaryRT(rtHandle2.id, renderTextureDescriptor);
            commandBuffer.Blit(rtHandle1.Identifier(), rtHandle2.Identifier(), material, 1);
            commandBuffer.Blit(rtHandle2.Identifier(), rtHandle1.Identifier(), material, 2);
            renderTextureDescriptor = RenderTextures.GetColorRtDescriptor(pipelineContext, rtSize);
            commandBuffer.GetTemporaryRT(rtHandle2.id, renderTextureDescriptor);
            commandBuffer.Blit(rtHandle1.Identifier(), rtHandle2.Identifier(), material, 3);
            commandBuffer.SetGlobalTexture("_ScreenSpaceOcclusionTexture", rtHandle2.Identifier());
            commandBuffer.SetGlobalVector("_ScreenSpaceOcclusionColor", color);
            commandBuffer.EnableShaderKeyword("_SCREEN_SPACE_OCCLUSION");
            pipelineContext.context.ExecuteCommandBuffer(commandBuffer);
            CommandBufferPool.Release(commandBuffer);

            // Blits bind their own destination, so the pipeline's active target is restored
            // afterward.
            RenderTarget.Instance.RevertRenderTarget(pipelineContext);
        }

        public override AttributeFlag GetAttributeFlag(PipelineContext pipelineContext)
        {
            if (useSSAO)
                return AttributeFlag.ExpensivePreDepthMap;
            return AttributeFlag.None;
        }
    }
}
