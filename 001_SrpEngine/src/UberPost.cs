/*
 * Runs the combined uber post pass during the camera render step, but only when the shared uber
 * data is active. If a later camera needs an intermediate target, it blits the current
 * intermediate color texture into the next one. Otherwise it registers itself as the final blit
 * and asks RenderTarget to perform it. Both blit methods call SetupRender first, which resets the
 * shared material's keywords and enables only the effects the data marks as active.
 */
namespace SrpEngine
{
    using UnityEngine;
    using UnityEngine.Rendering;

    public class UberPost : IExecute, IBlit
    {
        private UberData uberData;
        public UberPost(UberData uberData)
        {
            this.uberData = uberData;
            // Each construction initializes the UberConstantBuffer property keys that SetupRender
            // passes to the material.
            UberConstantBuffer.Initialize();
        }

        public void Execute(ProcessStep processStep, PipelineContext pipelineContext)
        {
            if (ProcessStep.CamerRender != processStep)
            {
                return;
            }

            if (!uberData.IsActive())
            {
                return;
            }

            // Any Intermediate bit in the following cameras' flags means the result must stay in a
            // render texture for them.
            if ((pipelineContext.nextCamerasAttributeFlag & AttributeFlag.Intermediate) != 0)
            {
                BlitToNextImtermediate(pipelineContext);
                return;
            }

            //最后一个绘制
            RenderTarget.Instance.SetFinalBlit(this);
            RenderTarget.Instance.TryFinalBlit(pipelineContext);
        }

        public void BlitToNextImtermediate(PipelineContext pipelineContext)
        {
            Material material = pipelineContext.TryGetSharedMaterial(pipelineContext.resources.postShaders.uber);
            CommandBuffer cmd = CommandBufferPool.Get(nameof(UberPost));
            RenderTexture colorRT = RenderTarget.Instance.GetIntermediateColorRT();
            // The source is read before advancing, so colorRT is the current target and dstRT is
            // the next one.
            RenderTexture dstRT = RenderTarget.Instance.NextIntermediateColorRT(pipelineContext, RenderBufferAction.ColorOnlyStore);
            SetupRender(pipelineContext, cmd);
            cmd.SetGlobalTexture("_MainTex", colorRT);
            cmd.Blit(colorRT, dstRT, material);
            pipelineContext.context.ExecuteCommandBuffer(cmd);
            CommandBufferPool.Release(cmd);
        }

        public void BlitToBackBuffer(PipelineContext pipelineContext, RenderTargetIdentifier colorRT)
        {
            Material material = pipelineContext.TryGetSharedMaterial(pipelineContext.resources.postShaders.uber);
            CommandBuffer cmd = CommandBufferPool.Get(nameof(UberPost));
            SetupRender(pipelineContext, cmd);
            RenderPipelineUtil.BlitToBackBuffer(pipelineContext, cmd, colorRT, material);
            CommandBufferPool.Release(cmd);
        }

        private void SetupRender(PipelineContext pipelineContext, CommandBuffer cmd)
        {
            // The material is shared, so every keyword is turned off first; otherwise an effect
            // enabled on an earlier call would stay on.
            Material material = pipelineContext.TryGetSharedMaterial(pipelineContext.resources.postShaders.uber);
            material.DisableKeyword("_BLOOM");
            material.DisableKeyword("_COLOR_LUT");
            material.DisableKeyword("_USER_COLOR_LUT");
            material.DisableKeyword("_DISTORTION_WAVE");


            if (uberData.bloomIsActed)
            {
                material.EnableKeyword("_BLOOM");
                material.SetVector(UberConstantBuffer.bloomParams, uberData.bloomParams);
                material.SetVector(UberConstantBuffer.lensDirtParams, uberData.bloomDirtScaleOffset);
                material.SetFloat(UberConstantBuffer.lensDirtIntensity, uberData.bloomDirtIntensity);
                material.SetTexture(UberConstantBuffer.lensDirtTexture, uberData.bloomDirtTexture);
                cmd.SetGlobalTexture(UberConstantBuffer.bloomTexture, uberData.bloomTexture);
            }

            if (uberData.colorLutIsActed)
            {
                // The user LUT and the built-in LUT are exclusive: exactly one of the two keywords
                // is enabled, and both use the same lutParams.
                if (uberData.isUserColorLut)
                {
                    material.EnableKeyword("_USER_COLOR_LUT");
                }
                else
                {
                    material.EnableKeyword("_COLOR_LUT");
                }

                material.SetVector(UberConstantBuffer.lutParams, uberData.lutParams);
            }

            // Only the Wave distortion mode has a shader path here; any other mode leaves
            // distortion off even when it is active.
            if (uberData.distortionIsActed && DistortionMode.Wave == uberData.distortionMode)
            {
                material.EnableKeyword("_DISTORTION_WAVE");
                material.SetVector(UberConstantBuffer.distortionParams, uberData.distortionParams);
            }
        }


    }
}
