/*
 * Blurs the active color target in two separable passes, vertical then horizontal, through a
 * full-resolution temporary texture. The result goes back to the source target, or to the
 * destination given by SetOverrideDestRt, after which the render target is reverted.
 * GetAttributeFlag drops GetIntermediateFormat when an override destination is set.
 */
using UnityEngine;
using UnityEngine.Rendering;
namespace SrpEngine {
    public class Blur : IFeature, IExecute {
        float blurFactor = 3f;
        private RenderTargetHandle rtHandle;
        private int offsetsID;
        public Blur() {
            offsetsID = Shader.PropertyToID("_Offsets");
            rtHandle = new RenderTargetHandle();
            rtHandle.Init("_BlurTexture");
            // None means no override; Execute and GetAttributeFlag both compare against it.
            overrideDestRt = BuiltinRenderTextureType.None;
        }

       
        private RenderTargetIdentifier overrideDestRt;

        public void SetOverrideDestRt(RenderTargetIdentifier destRt) {
            overrideDestRt = destRt;
        }

        public void Execute(PassEvent evt, PipelineContext pipelineContext) {

            CommandBuffer cmd = CommandBufferPool.Get("BlurFeature");



            RenderTargetIdentifier temp = rtHandle.Identifier();
            RenderTargetIdentifier srcRt = RenderTarget.Instance.GetActiveColorRT();
            RenderTargetIdentifier destRt = srcRt;
            bool setRt = false;
            // With no override, destRt equals srcRt, so the second pass writes back into the
            // texture the first pass read from, by way of temp.
            if (overrideDestRt != new RenderTargetIdentifier(BuiltinRenderTextureType.None)) {
                setRt = true;
                destRt = overrideDestRt;
            }

            int width = Cameras.cameraWidth;
            int height = Cameras.camerHeight;
            float ratio = (1f * width) / (1f * height);


            float offsetMid = 0.001953125f;

            // With blurFactor 3, the vertical offset is 3 × 0.001953125 = 0.005859375 in y.
            Vector4 offsets = new Vector4(0, blurFactor * offsetMid, 0, 0);

            cmd.SetGlobalVector(offsetsID, offsets);
            cmd.GetTemporaryRT(rtHandle.id, RenderTextures.GetColorRtDescriptor(pipelineContext, RtDimensionSize.Full, false));

            cmd.Blit(srcRt, temp, pipelineContext.resources.featureMaterials.blur);

            // The horizontal offset is divided by width/height. For example, at 1920 x 1080 the
            // ratio is about 1.778, so x is about 0.0033.
            offsets = new Vector4(blurFactor / ratio * offsetMid, 0, 0, 0);
            cmd.SetGlobalVector(offsetsID, offsets);
            cmd.Blit(temp, destRt, pipelineContext.resources.featureMaterials.blur);
            cmd.ReleaseTemporaryRT(rtHandle.id);

            pipelineContext.context.ExecuteCommandBuffer(cmd);
            CommandBufferPool.Release(cmd);

            // The target is reverted only after writing to an override destination.
            if (setRt) {
                RenderTarget.Instance.RevertRenderTarget(pipelineContext);
            }
        }

        public void Execute(ProcessStep processStep, PipelineContext pipelineContext) { }

        public AttributeFlag GetAttributeFlag(PipelineContext pipelineContext) {
            if (new RenderTargetIdentifier(BuiltinRenderTextureType.None) != overrideDestRt) {
                return AttributeFlag.Intermediate;
            }
            return AttributeFlag.GetIntermediateFormat | AttributeFlag.Intermediate;
        }
    }
}
