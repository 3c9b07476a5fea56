/*
 * Builds a hierarchical depth (HiZ) mip chain from the main camera's depth map and publishes it on
 * the PipelineContext. TryGenHizMipmap first picks a resolution. It then builds a descriptor that
 * chooses between a compute path (a random-write texture, one dispatch per level) and a blit path
 * (shader passes with a ping-pong texture). It reallocates the temporary textures when the size or
 * mip count changes, runs the chosen path, and stores the texture and the camera's view-projection
 * matrix in lastHizMipmap and lastVpMatrix, which GPUCullingUtility.UseHizCulling reads. The
 * textures persist across calls until ReleaseHizMipmap runs or the setting is turned off.
 */
using UnityEngine;
using UnityEngine.Rendering;
using Unity.Mathematics;

namespace SrpEngine.Culling
{
    public class HizGenerator
    {
        private RenderTexture hizMipmap;
        private RenderTexture hizMipmapPingPong;  //只有在GPU不支持的情况下才会生成
        /// <summary>
        /// Serves both as the compute thread-group size that must be supported and as the divisor
        /// for dispatch group counts.
        /// </summary>
        private int2 minSize = new int2(32, 16);

        public HizGenerator() 
        { 
        }

        public AttributeFlag GetAttributeFlag(PipelineContext pipelineContext)
        {
            // The depth map attribute is requested only when HiZ will be built, since both
            // generation paths read DepthMap's texture.
            if (pipelineContext.isMainCamera && IsNeedGenerateHiz(pipelineContext))
            {
                return AttributeFlag.DepthMap;
            }
            return AttributeFlag.None;
        }

        bool IsNeedGenerateHiz(PipelineContext pipelineContext)
        {
            if (!pipelineContext.cullingSetting.hiz.useHiz)
                return false;
            // Compute support and the 32x16x1 group size are required even though the blit path
            // would not use them, so without them HiZ is off entirely.
            if (!SystemInfos.IsSupportComputeShader() || !SystemInfos.IsSupportComputeGroupSize(minSize.x, minSize.y, 1))
                return false;
            return true;
        }

        public void ReleaseHizMipmap()
        {
            if (null != hizMipmap)
            {
                RenderTexture.ReleaseTemporary(hizMipmap);
                hizMipmap = null;
            }

            if (null != hizMipmapPingPong)
            {
                RenderTexture.ReleaseTemporary(hizMipmapPingPong);
                hizMipmapPingPong = null;
            }
        }

        int2 GetResoultion(HizSetting.HizResolution resolution)
        {
            if (resolution == HizSetting.HizResolution.SIZE_1024_512)
            {
                return new int2(1024, 512);
            }
            else if (resolution == HizSetting.HizResolution.SIZE_512_256)
            {
                return new int2(512, 256);
            }
            else if (resolution == HizSetting.HizResolution.SIZE_256_128)
            {
                return new int2(256, 128);
            }
            // Any other enum value falls back to 1024x512.
            return math.int2(1024, 512);
        }

        RenderTextureDescriptor GetRenderTextureDescriptor(PipelineContext pipelineContext, int2 resoultion, out bool isUseGpuDriven)
        {
            // Example: a height of 512 gives 9 - 5 + 1 = 5 levels, from 1024x512 down to 64x32.
            // Each listed resolution ends at 64x32, so every level divides evenly into 32x16
            // groups, and maxMipmapCount can only lower the count.
            int curMinisize = (int)Mathf.Log(resoultion.y, 2) - (int)Mathf.Log(minSize.x, 2) + 1;
            HizSetting hizSetting = pipelineContext.cullingSetting.hiz;

            var descriptor = new RenderTextureDescriptor(resoultion.x, resoultion.y);
            descriptor.depthBufferBits = 0;
            descriptor.autoGenerateMips = false;
            descriptor.mipCount = math.min(curMinisize, hizSetting.maxMipmapCount);
            descriptor.useMipMap = true;

            isUseGpuDriven = false;
            // GPU-driven mode needs a format with load/store support. RHalf is tried first, then
            // RFloat, and if neither qualifies the descriptor falls back to the blit path.
            if (hizSetting.isGPUDriven)
            {
                descriptor.colorFormat = RenderTextureFormat.RHalf;
                if (SystemInfo.IsFormatSupported(descriptor.graphicsFormat, UnityEngine.Experimental.Rendering.FormatUsage.LoadStore))
                {
                    isUseGpuDriven = true;
                }

                if (!isUseGpuDriven)
                {
                    descriptor.colorFormat = RenderTextureFormat.RFloat;
                    if (SystemInfo.IsFormatSupported(descriptor.graphicsFormat, UnityEngine.Experimental.Rendering.FormatUsage.LoadStore))
                    {
                        isUseGpuDriven = true;
                    }
                }
            }
            // Random write is enabled only for the compute path.
            descriptor.enableRandomWrite = isUseGpuDriven;
            if (!isUseGpuDriven)
            {
                // The blit path only needs a renderable single-channel format, with RHalf
                // preferred.
                descriptor.colorFormat = RenderTextures.SupportsRenderTextureFormat(RenderTextureFormat.RHalf) ? RenderTextureFormat.RHalf : RenderTextureFormat.RFloat;
            }
            return descriptor;
        }

        public void TryGenHizMipmap(PipelineContext pipelineContext)
        {
            // Other cameras neither build nor free the textures.
            if (!pipelineContext.isMainCamera)
                return;

            if (!IsNeedGenerateHiz(pipelineContext))
            {
                ReleaseHizMipmap();
                return;
            }

            HizSetting hizSetting = pipelineContext.cullingSetting.hiz;
            int2 resoultion = GetResoultion(hizSetting.hizResolution);
            //差错处理，防止生成Hiz的分辨率小于Mipmap层级对应的分辨率
            RenderTextureDescriptor descriptor = GetRenderTextureDescriptor(pipelineContext, resoultion, out bool isUseGpuDrive);
            if (hizMipmap)
            {
                // The textures are rebuilt when resolution or the (clamped) mip count changes.
                if (resoultion.x != hizMipmap.width || resoultion.y != hizMipmap.height || hizMipmap.mipmapCount != descriptor.mipCount)
                {
                    ReleaseHizMipmap();
                }
            }

            // The texture is created on first use, or after the size check above released it.
            if (null == hizMipmap)
            {
                hizMipmap = RenderTexture.GetTemporary(descriptor);
                hizMipmap.name = "hizMipmap";
                hizMipmap.wrapMode = TextureWrapMode.Clamp;
                hizMipmap.filterMode = FilterMode.Point;
                hizMipmap.Create();
            }

            // The ping-pong texture shares the descriptor and is allocated only for the blit path.
            if (!isUseGpuDrive && null == hizMipmapPingPong)
            {
                hizMipmapPingPong = RenderTexture.GetTemporary(descriptor);
                hizMipmapPingPong.wrapMode = TextureWrapMode.Clamp;
                hizMipmapPingPong.filterMode = FilterMode.Point;
                hizMipmapPingPong.name = "hizPingPong";
            }

            if (isUseGpuDrive)
            {
                GenHizMipmapInGPU(pipelineContext);
            }
            else
            {
                GenHizMipmapInCPU(pipelineContext);
            }

            // UseHizCulling uploads lastVpMatrix alongside this texture, so both are written
            // together here.
            pipelineContext.lastHizMipmap = hizMipmap;
            pipelineContext.lastVpMatrix = CameraUtility.GetGpuVpMatrix(pipelineContext.camera);
        }

        public void GenHizMipmapInGPU(PipelineContext pipelineContext)
        {
            ComputeShader genMipmapCS = pipelineContext.cullingSetting.hiz.genHizMipmapCS;
            CommandBuffer cmd = CommandBufferPool.Get("Hiz-GenMipMap(GPUDriven)");

            int2 curSrcResoution = math.int2(hizMipmap.width, hizMipmap.height);
            bool isSupportAsync = SystemInfos.IsSupportsAsyncCompute();
            //GenMipMap(0)
            int curKernel = genMipmapCS.FindKernel("GenHizMipmap0");
            // The execution flags are set before any command is recorded; with async compute
            // support, the buffer goes to the compute queue.
            cmd.SetExecutionFlags(isSupportAsync ? CommandBufferExecutionFlags.AsyncCompute : CommandBufferExecutionFlags.None);
            cmd.SetComputeTextureParam(genMipmapCS, curKernel, CullingShaderID.DestTex, hizMipmap);
            cmd.SetComputeTextureParam(genMipmapCS, curKernel, CullingShaderID.DepthMap, DepthMap.GetDepthmapIdentifier(pipelineContext));
            // This holds the inverse size and size of level 0 and is set once, not updated per
            // level.
            cmd.SetComputeVectorParam(genMipmapCS, CullingShaderID.HizMipmapParams, new Vector4(1.0f / curSrcResoution.x, 1.0f / curSrcResoution.y, curSrcResoution.x, curSrcResoution.y));

            // Example: 1024x512 gives 32x32 groups.
            int2 groupSize = curSrcResoution / minSize;
            cmd.DispatchCompute(genMipmapCS, curKernel, groupSize.x, groupSize.y, 1);

            curKernel = genMipmapCS.FindKernel("GenHizMipmap");
            // Each level reads the previous one. curSrcResoution is halved first, so it holds the
            // destination level's size. Example from 1024x512: level 1 at 512x256 uses 16x16
            // groups, and level 4 at 64x32 uses 2x2.
            for (int mipmapIndex = 1; mipmapIndex < hizMipmap.mipmapCount; mipmapIndex++)
            {
                curSrcResoution /= 2;
                cmd.SetComputeTextureParam(genMipmapCS, curKernel, CullingShaderID.SourceTex, hizMipmap, mipmapIndex - 1);
                cmd.SetComputeTextureParam(genMipmapCS, curKernel, CullingShaderID.DestTex, hizMipmap, mipmapIndex);
                groupSize = curSrcResoution / minSize;
                cmd.DispatchCompute(genMipmapCS, curKernel, groupSize.x, groupSize.y, 1);
            }

            // With async compute the work goes to the compute queue; otherwise it runs in order
            // with the rest of the context.
            if (isSupportAsync)
            {
                pipelineContext.context.ExecuteCommandBufferAsync(cmd, ComputeQueueType.Default);
            }
            else
            {
                pipelineContext.context.ExecuteCommandBuffer(cmd);
            }
            CommandBufferPool.Release(cmd);
        }

        public void GenHizMipmapInCPU(PipelineContext pipelineContext)
        {
            CullingSetting setting = pipelineContext.cullingSetting;
            CommandBuffer cmd = CommandBufferPool.Get("Hiz-GenMipMap");
            // The mipmap texture is bound globally under this name before the first blit.
            cmd.SetGlobalTexture("_HizCameraDepthTexture", hizMipmap);

            Material genHizMipmapMat = pipelineContext.TryGetSharedMaterial(setting.hiz.genHizMipmap);

            //GenHizmipmap(0)
            cmd.Blit(DepthMap.GetDepthmapIdentifier(pipelineContext), hizMipmap, genHizMipmapMat, 0);

            //GenHizmipmap(1-N)
            int2 curSrcResoution = math.int2(hizMipmap.width, hizMipmap.height);
            RenderTexture curDestMipmap = hizMipmap;
            // Each level takes two blits. Pass 1 reads hizMipmap at level i-1 into the ping-pong
            // texture's level i, and pass 2 copies that back into hizMipmap level i, so hizMipmap
            // is never sampled while one of its own levels is the render target. In
            // _MainTexParams, z is the mip to read and xy is the inverse size of level i-1.
            for (int mipmapIndex = 1; mipmapIndex < hizMipmap.mipmapCount; mipmapIndex++)
            {
                cmd.SetRenderTarget(hizMipmapPingPong, mipmapIndex);
                cmd.SetGlobalTexture("_MainTex", curDestMipmap);
                cmd.SetGlobalVector("_MainTexParams", new Vector4(1.0f / curSrcResoution.x, 1.0f / curSrcResoution.y, mipmapIndex - 1));
                cmd.Blit(curDestMipmap, BuiltinRenderTextureType.CurrentActive, genHizMipmapMat, 1);

                cmd.SetRenderTarget(curDestMipmap, mipmapIndex);
                cmd.SetGlobalVector("_MainTexParams", new Vector4(1.0f / curSrcResoution.x, 1.0f / curSrcResoution.y, mipmapIndex));
                cmd.Blit(hizMipmapPingPong, BuiltinRenderTextureType.CurrentActive, genHizMipmapMat, 2);
                // Example: level 1 uses 1/1024 and 1/512, and level 2 uses 1/512 and 1/256.
                curSrcResoution /= 2;
            }

            pipelineContext.context.ExecuteCommandBuffer(cmd);
            CommandBufferPool.Release(cmd);

            // The loop changed the active render target, so the pipeline's target is restored
            // afterwards.
            RenderTarget.Instance.RevertRenderTarget(pipelineContext);
        }
    }
}
