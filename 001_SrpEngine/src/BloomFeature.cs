/*
 * Adds bloom to UI cameras in two stages. At BeforeEarlyDrawPass it renders transparent renderers
 * on selected layers into a temporary texture. It then builds a mip pyramid from that texture:
 * prefilter, downsample with two passes per level, and upsample combining adjacent levels. The
 * result is written back into the same texture. At AfterRenderingTransparents it draws a
 * full-screen mesh that samples that texture as _Bloom_Texture and then releases it, so the first
 * event must run before the second. Both stages are skipped while the main or UI scene camera is
 * active.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
namespace SrpEngine {

    public class BloomFeature : MonoBehaviour, IFeature, IExecute {
        private List<ShaderTagId> shaderTagIdList = new List<ShaderTagId>();
        /// <summary>
        /// The temporary texture shared between RenderEffects and BloomPost across the two pass
        /// events.
        /// </summary>
        private RenderTargetHandle bloomTempHandle;
        private int bloomParams;
        private int mainTexLowMip;
        /// <summary>
        /// Eight IDs per direction, which caps the pyramid depth at 8 through maxSize.
        /// </summary>
        private int[] bloomMipUp;
        private int[] bloomMipDown;

        private int bloomIntensity;
        private int bloomTexture;


        private void Awake() {
            bloomTempHandle = new RenderTargetHandle();
            bloomTempHandle.Init("_BloomFeatureTexture");

            shaderTagIdList.Add(new ShaderTagId("Forward"));
            shaderTagIdList.Add(new ShaderTagId("SRPDefaultUnlit"));

            bloomParams = Shader.PropertyToID("_Params");
            mainTexLowMip = Shader.PropertyToID("_MainTexLowMip");


            bloomIntensity = Shader.PropertyToID("_BloomIntensity");
            bloomTexture = Shader.PropertyToID("_Bloom_Texture");

            bloomMipUp = new int[8];
            bloomMipDown = new int[8];
            for (int i = 0; i < bloomMipUp.Length; i++) {
                bloomMipUp[i] = Shader.PropertyToID("_BloomFeatureMipUp" + i);
                bloomMipDown[i] = Shader.PropertyToID("_BloomFeatureMipDown" + i);
            }
        }

        private void OnEnable() {
            // The same feature is registered under two pass events, which Features allows because
            // it rejects duplicates only within one event. ignoreQualityCheck is true, so quality
            // settings never disable it.
            Features.Instance.AddFeature(this, CameraTagFlag.UICamera, PassEvent.BeforeEarlyDrawPass, true, null, true);
            Features.Instance.AddFeature(this, CameraTagFlag.UICamera, PassEvent.AfterRenderingTransparents, true, null, true);

        }

        private void OnDisable() {
            Features.Instance.RemoveFeature(this);
        }


        public void Execute(PassEvent evt, PipelineContext pipelineContext) {
            PipelinePostProcessingSetting.BloomFeatureSetting bloom = pipelineContext.postProcessing.bloomFeatureSetting;
            if (null == bloom) {
                return;
            }

            // Bloom is drawn only when neither the main camera nor the UI scene camera is active
            // and enabled.
            if (null != Cameras.mainCamera && Cameras.mainCamera.isActiveAndEnabled ||
                null != Cameras.uiSceneCamera && Cameras.uiSceneCamera.isActiveAndEnabled) {
                return;
            }
            if (PassEvent.BeforeEarlyDrawPass == evt) {
                RenderEffects(pipelineContext);
            }
            if (PassEvent.AfterRenderingTransparents == evt) {
                BloomPost(pipelineContext);
            }
        }

        private void BloomPost(PipelineContext pipelineContext) {
            PipelinePostProcessingSetting.BloomFeatureSetting bloom = pipelineContext.postProcessing.bloomFeatureSetting;
            Material material = pipelineContext.resources.featureMaterials.bloom;
            material.SetFloat(bloomIntensity, bloom.intensity);

            CommandBuffer cmd = CommandBufferPool.Get("BloomPost");
            // bloomTempHandle now holds the upsampled bloom written at the end of RenderEffects.
            cmd.SetGlobalTexture(bloomTexture, bloomTempHandle.Identifier());
            // Identity matrices let the full-screen mesh be drawn directly in clip space; the
            // camera matrices are restored afterwards for later drawing.
            cmd.SetViewProjectionMatrices(Matrix4x4.identity, Matrix4x4.identity);
            cmd.SetViewport(pipelineContext.camera.pixelRect);
            cmd.DrawMesh(RenderingUtils.fullscreenMesh, Matrix4x4.identity, material);
            cmd.SetViewProjectionMatrices(pipelineContext.camera.worldToCameraMatrix, pipelineContext.camera.projectionMatrix);

            // Ends the texture's lifetime, which started with GetTemporaryRT in RenderEffects.
            cmd.ReleaseTemporaryRT(bloomTempHandle.id);
            pipelineContext.context.ExecuteCommandBuffer(cmd);
            CommandBufferPool.Release(cmd);
        }


        private void RenderEffects(PipelineContext pipelineContext) {
            PipelinePostProcessingSetting.BloomFeatureSetting bloom = pipelineContext.postProcessing.bloomFeatureSetting;

            // Sized by prefilterSize with RGB111110Float color. It has a 16-bit depth buffer
            // because renderers are drawn into it.
            RenderTextureDescriptor rtDescriptor = RenderTextures.GetColorRtDescriptor(pipelineContext, bloom.prefilterSize, false);
            rtDescriptor.colorFormat = RenderTextures.GetRenderTextureFormat(ColorRtForamt.RGB111110Float, false);
            rtDescriptor.depthBufferBits = 16;

            CommandBuffer cmd = CommandBufferPool.Get();
            cmd.GetTemporaryRT(bloomTempHandle.id, rtDescriptor);
            pipelineContext.context.ExecuteCommandBuffer(cmd);
            CommandBufferPool.Release(cmd);
            // Redirects the following DrawRenderers into the temporary texture until the Pop at
            // the end of this method.
            RenderTarget.Instance.PushColorRt(pipelineContext, bloomTempHandle.Identifier(), RenderBufferAction.ColorOnlyStoreClearAll);

            RenderQueueRange renderQueueRange = RenderQueueRange.transparent;
            SortingCriteria renderQueueSortFlags = SortingCriteria.CommonTransparent;
            int cullingMask = bloom.cullingMask;
            // A negative cullingMask selects the default layers UI3D, UI3DEffect and UIEffect1.
            if (cullingMask < 0) {
                cullingMask = LayerMask.GetMask(new string[] { "UI3D", "UI3DEffect", "UIEffect1" });
            }

            FilteringSettings inRangeDrawFilteringSettings = RenderPipelineUtil.CreateFilteringSettings(
                                        pipelineContext,
                                        renderQueueRange,
                                        cullingMask,
                                        512u);

            DrawingSettings drawingSettings = RenderPipelineUtil.CreateDrawingSettings(pipelineContext, shaderTagIdList, renderQueueSortFlags);
            drawingSettings.perObjectData = PerObjectData.None;
            pipelineContext.context.DrawRenderers(pipelineContext.cullingResults, ref drawingSettings, ref inRangeDrawFilteringSettings);

            int tw;
            int th;
            RenderTextures.GetRenderTextureSize(bloom.prefilterSize, out tw, out th);
            int maxSize = System.Math.Min(bloom.pyramidSize, bloomMipDown.Length);
            // Each level halves the size, and the last level needs at least 2 pixels. For example,
            // a 1024 x 512 prefilter size gives log2(1024) - 1 = 9. That is clamped to
            // min(pyramidSize, 8), and the result is always at least 1.
            int iters = Mathf.Clamp(Mathf.FloorToInt(Mathf.Log(Mathf.Max(tw, th), 2f) - 1), 1, maxSize);
            // The threshold, the knee (half the threshold), the clamp and the scatter (mapped from
            // 0..1 into 0.05..0.95) are packed into _Params as (scatter, clamp, threshold, knee).
            float knee = bloom.threshold * 0.5f;
            float scatter = Mathf.Lerp(0.05f, 0.95f, bloom.scatter);
            Material material = pipelineContext.TryGetSharedMaterial(pipelineContext.resources.postShaders.bloom);

            material.SetVector(bloomParams, new Vector4(scatter, bloom.clamp, bloom.threshold, knee));
            RenderTextureFormat format = RenderTextures.GetRenderTextureFormat(ColorRtForamt.RGB111110Float, false);
            FilterMode filterMode = FilterMode.Bilinear;
            var bsrc = bloomMipDown[0];
            cmd = CommandBufferPool.Get("Bloom Feature");
            // Prefilter
            cmd.GetTemporaryRT(bloomMipDown[0], tw, th, 0, filterMode, format);
            // Pass 0 prefilters the drawn renderers into mip 0 at the full prefilter size.
            cmd.Blit(bloomTempHandle.Identifier(), bloomMipDown[0], material, 0);
            // Downsample
            for (int i = 1; i < iters; i++) {
                // Each level halves the size, with a minimum of 1. Pass 1 writes mipUp[i] from the
                // previous down level, then pass 2 writes mipDown[i] from mipUp[i]; mipUp[i] is
                // reused later as an upsample target.
                tw = Mathf.Max(1, tw >> 1);
                th = Mathf.Max(1, th >> 1);
                int mipDown = bloomMipDown[i];
                int mipUp = bloomMipUp[i];
                cmd.GetTemporaryRT(mipDown, tw, th, 0, filterMode, format);
                cmd.GetTemporaryRT(mipUp, tw, th, 0, filterMode, format);
                cmd.Blit(bsrc, mipUp, material, 1);
                cmd.Blit(mipUp, mipDown, material, 2);
                bsrc = mipDown;
            }
            // Upsamples from the second-smallest level down to 0. For example, with iters 3: at
            // i=1 the low mip is down[2], the high mip is down[1], and the output is up[1]. At i=0
            // the low mip is up[1], the high mip is down[0], and the output overwrites the
            // temporary texture. With iters 1 the loop is skipped, and the texture keeps the
            // unfiltered draw.
            for (int i = iters - 2; i >= 0; i--) {
                int lowMip = (i == iters - 2) ? bloomMipDown[i + 1] : bloomMipUp[i + 1];
                int highMip = bloomMipDown[i];
                RenderTargetIdentifier dst = (i == 0) ? bloomTempHandle.Identifier() : bloomMipUp[i];
                cmd.SetGlobalTexture(mainTexLowMip, lowMip);
                cmd.Blit(highMip, RenderTarget.WrapperTarget(cmd, dst, RenderBufferAction.ColorOnlyStore), material, 3);
            }

            // mipUp[0] is never allocated, so it is skipped during release.
            for (int i = 0; i < iters; i++) {
                cmd.ReleaseTemporaryRT(bloomMipDown[i]);
                if (i > 0)
                    cmd.ReleaseTemporaryRT(bloomMipUp[i]);
            }



            pipelineContext.context.ExecuteCommandBuffer(cmd);
            CommandBufferPool.Release(cmd);
            // Restores the target that was pushed before PushColorRt.
            RenderTarget.Instance.Pop(pipelineContext, false);
        }


        public void Execute(ProcessStep processStep, PipelineContext pipelineContext) { }

        public AttributeFlag GetAttributeFlag(PipelineContext pipelineContext) {
            // Bloom draws into its own textures, so it requests no intermediate camera target.
            return AttributeFlag.None;
        }
    }
}
