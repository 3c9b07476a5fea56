/*
 * Renders bloom into a temporary texture and publishes it, with tint, intensity and lens-dirt
 * values, through the shared UberData for the combining pass. IsOpening checks the pipeline's
 * bloom flag and fetches the Bloom volume component, which Render and ApplyToUber then read, so it
 * must return true before Execute runs for a camera. Render prefilters the intermediate color
 * target, builds a downsample pyramid of shader-ID temporaries, upsamples back into postRT and
 * frees the pyramid. On the main camera in play mode the pass can be held to a set rate, reusing
 * the previous postRT between updates.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering;

namespace SrpEngine
{
    /// <summary>
    /// Caches shader property IDs; the eight mip slots cap the pyramid at eight levels.
    /// </summary>
    public static class BloomConstantBuffer
    {
        public static int bloomParams;
        public static int mainTexLowMip;
        public static int[] bloomMipUp;
        public static int[] bloomMipDown;

        public static void Initialize()
        {
            bloomParams = Shader.PropertyToID("_Params");
            mainTexLowMip = Shader.PropertyToID("_MainTexLowMip");
            bloomMipUp = new int[8];
            bloomMipDown = new int[8];
            for (int i = 0; i < bloomMipUp.Length; i++)
            {
                bloomMipUp[i] = Shader.PropertyToID("_BloomMipUp" + i);
                bloomMipDown[i] = Shader.PropertyToID("_BloomMipDown" + i);
            }
        }
    }

    public class BloomPost : IPost, IExecute
    {
        private UberData uberData;
        private Bloom bloom;
        private RenderTexture postRT = null;
        /// <summary>
        /// Time accumulated since the last real bloom render, in seconds, compared against the
        /// interval 1/bloomFrameRate.
        /// </summary>
        float passTime = 0.1f;

        public BloomPost(UberData uberData)
        {
            this.uberData = uberData;
            BloomConstantBuffer.Initialize();
        }

        public bool IsOpening(PipelineContext pipelineContext)
        {
            if (!pipelineContext.postProcessing.IsOpenPostComponent(pipelineContext, PipelinePostProcessingSetting.PostProcessingFlag.Bloom))
            {
                // While bloom is off the accumulator is set to the asset's reset time, so the
                // first frame after bloom turns back on is timed from that value.
                passTime = pipelineContext.setting.resetFrameTime;
                return false;
            }
            VolumeStack stack = VolumeManager.instance.stack;
            bloom = stack.GetComponent<Bloom>();
            return null != bloom && bloom.IsActive();
        }

        private void CreateRT(int width, int height, RenderTextureFormat format)
        {
            ReleaseRT();
            postRT = RenderTexture.GetTemporary(width, height, 0, format);
            postRT.filterMode = FilterMode.Bilinear;
            postRT.Create();
        }

        private void ReleaseRT()
        {
            if (null != postRT)
            {
                RenderTextures.ReleaseTemporary(postRT);
                postRT = null;
            }
        }

        public AttributeFlag GetAttributeFlag(PipelineContext pipelineContext)
        {
            return AttributeFlag.OverridePostRenderAttachments | AttributeFlag.PostOpaqueExecute;
        }

        public void Execute(ProcessStep processStep, PipelineContext pipelineContext)
        {
            if (ProcessStep.PipelineDispose == processStep)
            {
                ReleaseRT();
                return;
            }

            if (ProcessStep.CamerRender == processStep)
            {
                Render(pipelineContext);
            }
        }

        private void Render(PipelineContext pipelineContext)
        {
            if (pipelineContext.setting.enableLimitFrameRate && true == Application.isPlaying
                && pipelineContext.cameraTag == CameraTag.MainCamera)
            {
                float tagPreTime = 1.0f / pipelineContext.postProcessing.bloomFrameRate;
                // Each frame adds at most one interval, so a long hitch triggers one render rather
                // than a run of them. Example at bloomFrameRate 30 with 16 ms frames: the interval
                // is 0.0333; the accumulator goes to 0.016 and then 0.032, and both frames reuse
                // the old texture; at 0.048 it renders and keeps 0.0147.
                passTime += Time.deltaTime < tagPreTime ? Time.deltaTime : tagPreTime;
                if (passTime < tagPreTime)
                {
                    ApplyToUber(pipelineContext);
                    return;
                }
                // Subtracting instead of zeroing carries the leftover time into the next interval.
                passTime -= tagPreTime;
            }
            RenderTextures.GetRenderTextureSize(pipelineContext.postProcessing.bloomPrefilterSize, out int width, out int height);
            int symplesCount = Math.Min(pipelineContext.postProcessing.bloomPyramidSize, BloomConstantBuffer.bloomMipDown.Length);
            // The level count is floor(log2(larger side) - 1), clamped to 1..min(bloomPyramidSize,
            // 8). Example: 960x540 gives floor(8.9) = 8, so a bloomPyramidSize of 6 yields 6
            // levels.
            int symples = Mathf.Clamp(Mathf.FloorToInt(Mathf.Log(Mathf.Max(width, height), 2f) - 1), 1, symplesCount);
            float clamp = bloom.clamp.value;
            // The threshold is converted from gamma to linear space and the knee is half of it.
            // Scatter maps the 0–1 setting to 0.05–0.95, so 0.7 becomes 0.68.
            float threshold = Mathf.GammaToLinearSpace(bloom.threshold.value);
            float thresholdKnee = threshold * 0.5f;
            float scatter = Mathf.Lerp(0.05f, 0.95f, bloom.scatter.value);
            Material mat = pipelineContext.TryGetSharedMaterial(pipelineContext.resources.postShaders.bloom);
            mat.SetVector(BloomConstantBuffer.bloomParams, new Vector4(scatter, clamp, threshold, thresholdKnee));
            RenderTextureFormat renderTextureFormat = RenderTextures.GetRenderTextureFormat(pipelineContext.postProcessing.bloomPyramidFormat, false);
            FilterMode filterMode = FilterMode.Bilinear;
            CreateRT(width, height, renderTextureFormat);
            CommandBuffer cmd = CommandBufferPool.Get("PostPosing Bloom");
            cmd.GetTemporaryRT(BloomConstantBuffer.bloomMipDown[0], width, height, 0, filterMode, renderTextureFormat);
            // Pass 0 prefilters the intermediate color target into the full-size first level.
            cmd.Blit(RenderTarget.Instance.GetIntermediateColorRT(), BloomConstantBuffer.bloomMipDown[0], mat, 0);
            int lastDown = BloomConstantBuffer.bloomMipDown[0];
            // Each level halves the size (at least 1 pixel), runs pass 1 into the up slot and pass
            // 2 into the down slot. The up slot is only scratch here and is overwritten during
            // upsampling. Example: 960x540 continues as 480x270, 240x135, 120x67, 60x33, 30x16.
            for (int i = 1; i < symples; i++)
            {
                width = Mathf.Max(1, width >> 1);
                height = Mathf.Max(1, height >> 1);
                int midDown = BloomConstantBuffer.bloomMipDown[i];
                int midUp = BloomConstantBuffer.bloomMipUp[i];
                cmd.GetTemporaryRT(midDown, width, height, 0, filterMode, renderTextureFormat);
                cmd.GetTemporaryRT(midUp, width, height, 0, filterMode, renderTextureFormat);
                cmd.Blit(lastDown, midUp, mat, 1);
                cmd.Blit(midUp, midDown, mat, 2);
                lastDown = midDown;
            }
            for (int i = symples - 2; i >= 0; i--)
            {
                // The first upsample step uses the smallest down level as the low mip, and later
                // steps use the up level written one iteration earlier. Pass 3 merges
                // _MainTexLowMip with the down level at i, writing to the up slot, or into postRT
                // at level 0.
                int lowMip = (i == symples - 2) ? BloomConstantBuffer.bloomMipDown[i + 1] : BloomConstantBuffer.bloomMipUp[i + 1];
                int highMip = BloomConstantBuffer.bloomMipDown[i];
                cmd.SetGlobalTexture(BloomConstantBuffer.mainTexLowMip, lowMip);
                if (i != 0)
                {
                    int highUpMip = BloomConstantBuffer.bloomMipUp[i];
                    cmd.Blit(highMip, RenderTarget.WrapperTarget(cmd, highUpMip, RenderBufferAction.ColorOnlyStore), mat, 3);
                }
                else
                {
                    cmd.Blit(highMip, RenderTarget.WrapperTarget(cmd, postRT, RenderBufferAction.ColorOnlyStore), mat, 3);
                }
            }
            // Up slot 0 is never allocated, so at index 0 only the down slot is released.
            for (int i = 0; i < symples; i++)
            {
                cmd.ReleaseTemporaryRT(BloomConstantBuffer.bloomMipDown[i]);
                if (i > 0)
                {
                    cmd.ReleaseTemporaryRT(BloomConstantBuffer.bloomMipUp[i]);
                }
            }
            pipelineContext.context.ExecuteCommandBuffer(cmd);
            CommandBufferPool.Release(cmd);

            ApplyToUber(pipelineContext);
        }

        /// <summary>
        /// Writes the bloom inputs to UberData. It also runs on skipped frames, so the last postRT
        /// keeps being composited.
        /// </summary>
        private void ApplyToUber(PipelineContext pipelineContext)
        {
            uberData.bloomIsActed = true;
            Color color = bloom.tint.value.linear;
            uberData.bloomParams = new Vector4(bloom.intensity.value, color.r, color.g, color.b);
            uberData.bloomTexture = postRT;
            // A missing dirt texture is replaced by the built-in black texture, which keeps the
            // aspect math below valid.
            Texture texture = bloom.dirtTexture.value == null ? Texture2D.blackTexture : bloom.dirtTexture.value;
            float baseAspect = (float)texture.width / (float)texture.height;
            float cameraAspect = (float)Cameras.cameraWidth / (float)Cameras.camerHeight;
            Vector4 dirtParams = new Vector4(1.0f, 1.0f, 0.0f, 0.0f);
            float dirtIntensity = bloom.dirtIntensity.value;
            // Scale and offset fit the dirt texture to the camera aspect on one axis, centred by
            // offsetting half the remainder. Example: a square texture on a 1920x1080 camera gives
            // a y scale of 1/1.778 = 0.5625 and a y offset of 0.21875.
            if (baseAspect > cameraAspect)
            {
                dirtParams.x = cameraAspect / baseAspect;
                dirtParams.z = (1.0f - dirtParams.x) * 0.5f;
            }
            else if (cameraAspect > baseAspect)
            {
                dirtParams.y = baseAspect / cameraAspect;
                dirtParams.w = (1.0f - dirtParams.y) * 0.5f;
            }
            uberData.bloomDirtScaleOffset = dirtParams;
            uberData.bloomDirtIntensity = dirtIntensity;
            uberData.bloomDirtTexture = texture;
        }
    }
}
