using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Experimental.Rendering;
using UnityEngine.Rendering;
using SrpEngine.Modules;

namespace SrpEngine
{
    /// <summary>
    /// Render texture manager
    /// </summary>
    public class RenderTextures
    {
        /// <summary>
        /// Accounting entry for a temporary texture. TempRelease means Unity has the texture back
        /// but its memory is still counted until UpdateTempRt removes it.
        /// </summary>
        private class TempRendertextureItem
        {
            public enum State
            {
                None,
                Using,
                TempRelease,
                Destroy
            }

            public State state;
            public int   size;
            public float releaseTime;

            public void Clear()
            {
                state       = State.None;
                size        = 0;
                releaseTime = 0;
            }
        }

        /// <summary>
        /// Pooled entries are reset on release.
        /// </summary>
        private static ObjectPool<TempRendertextureItem> tempRendertextureItemPool = new ObjectPool<TempRendertextureItem>(l => { l.Clear(); });

        private static Dictionary<RenderTextureFormat, bool> m_RenderTextureFormatSupport = new Dictionary<RenderTextureFormat, bool>();
        
        /// <summary>
        /// While this is false, GetTemporary and ReleaseTemporary still work but are not counted.
        /// </summary>
        private static bool                              isInitialize = false;
        private static Dictionary<RenderTexture, TempRendertextureItem> tempRtDic     = new Dictionary<RenderTexture, TempRendertextureItem>();
        private static int                                              totalRtCount  = 0;
        private static int                                              totalRtSize   = 0;
        public static void Initialize()
        {
            if (isInitialize) return;
            isInitialize = true;
            totalRtCount = 0;
            totalRtSize = 0;
            tempRtDic.Clear();
            m_RenderTextureFormatSupport.Clear();

        }

        /// <summary>
        /// The map is emptied and its sizes leave the global graphics memory figure here; the
        /// count and size totals are reset by the next Initialize.
        /// </summary>
        public static void Dispose()
        {
            if (!isInitialize) return;
            isInitialize = false;
            foreach (var item in tempRtDic)
            {
                WebGL.WebGLMemory.graphicMem -= item.Value.size;
                tempRendertextureItemPool.Release(item.Value);
            }
            tempRtDic.Clear();

        }
        /// <summary>
        /// Call once per frame. Each call removes at most one expired entry from the counts.
        /// </summary>
        public static void Update()
        {
            if (!isInitialize) return;
            UpdateTempRt();
        }

        public static int GetTotalRtCount()
        {
            return totalRtCount;
        }

        public static int GetTotalRtSize()
        {
            return totalRtSize;
        }

        public static RenderTexture GetTemporary(int width, int height, int depthBufferBits)
        {
            // Uses a 16-bit colour format without alpha. Without RGB565 support it falls back to
            // ARGB32.
            return GetTemporary(width, height, depthBufferBits, GetRenderTextureFormat(ColorRtForamt.RGB565, false));
        }

        /// <summary>
        /// Create a temporary render texture
        /// </summary>
        /// <param name="rtDimensionSize">render texture dimension</param>
        /// <param name="depthBufferBits">depth bits</param>
        /// <param name="colorFormat">color format</param>
        /// <returns></returns>
        public static RenderTexture GetTemporary(RtDimensionSize rtDimensionSize, int depthBufferBits,
                                                 RenderTextureFormat colorFormat)
        {
            int width;
            int height;
            GetRenderTextureSize(rtDimensionSize, out width, out height);
            return GetTemporary(width, height, depthBufferBits, colorFormat);
        }

        /// <summary>
        /// Create a temporary render texture
        /// </summary>
        /// <param name="width">rt width</param>
        /// <param name="height">rt height</param>
        /// <param name="depthBufferBits">depth bits</param>
        /// <param name="colorFormat">color format</param>
        /// <returns></returns>
        public static RenderTexture GetTemporary(int width, int height, int depthBufferBits, RenderTextureFormat colorFormat)
        {
            var desc = new RenderTextureDescriptor(width, height)
            {
                msaaSamples       = 1,
                volumeDepth       = 1,
                dimension         = TextureDimension.Tex2D,
                depthBufferBits   = depthBufferBits,
                autoGenerateMips  = false,
                colorFormat       = colorFormat,
                useDynamicScale   = SystemInfos.IsSupportsDynamicScale()
            };
            return GetTemporary(desc);
        }

        /// <summary>
        /// Create a temporary render texture with RenderTextureDescriptor
        /// </summary>
        /// <param name="desc">RenderTextureDescriptor</param>
        /// <returns></returns>
        public static RenderTexture GetTemporary(RenderTextureDescriptor desc)
        {
            RenderTexture rt = RenderTexture.GetTemporary(desc);
            // If Unity hands back a texture already in the map, it counts as reused rather than
            // added again.
            TryIncRtSize(rt);
            return rt;
        }


        /// <summary>
        /// Release temporary render texture
        /// </summary>
        /// <param name="rt">render texture which is created by GetTemporary provid by 'RenderTextures' or 'RenderTexture.GetTemporary'</param>
        public static void ReleaseTemporary(RenderTexture rt)
        {
            if (null == rt) return;
            RenderTexture.ReleaseTemporary(rt);
            // Called after the release, but this only marks the entry; the size leaves the totals
            // about a second later in UpdateTempRt.
            TryDescRtSize(rt);
        }
        
        /// <summary>
        /// Get RenderTextureDescriptor with depth and hdr color format for create render texture
        /// </summary>
        /// <param name="pipelineContext">pipeline render context</param>
        /// <param name="rtDimensionSize">relative screen size. [0,100]% default value: 100</param>
        /// <param name="needAlpha">the need alpha channel  default value: false</param>
        /// <param name="depthBufferBits">depth bits. default value:24</param>
        /// <returns></returns>
        public static RenderTextureDescriptor GetHDRColorDepthRtDescriptor(PipelineContext pipelineContext, RtDimensionSize rtDimensionSize = RtDimensionSize.Full, bool needAlpha = false, int depthBufferBits = 24)
        {
            var desc = GetHDRColorRtDescriptor(pipelineContext, rtDimensionSize, needAlpha);
            // Replaces the 0 depth bits set by GetColorRtDescriptor.
            desc.depthBufferBits = depthBufferBits;
            return desc;
        }

        /// <summary>
        /// Get RenderTextureDescriptor for create render texture
        /// </summary>
        /// <param name="pipelineContext">pipeline render context</param>
        /// <param name="rtDimensionSize">relative screen size. [0,100]% default value: 100</param>
        /// <param name="needAlpha">the need alpha channel  default value: false</param>
        /// <returns></returns>
        public static RenderTextureDescriptor GetHDRColorRtDescriptor(PipelineContext pipelineContext, RtDimensionSize rtDimensionSize = RtDimensionSize.Full, bool needAlpha = false)
        {
            var colorDesc = GetColorRtDescriptor(pipelineContext, rtDimensionSize);
            var isUseHDR = Cameras.GetCameraIsUseHdr(pipelineContext);
            // This overrides the format chosen in GetColorRtDescriptor; that earlier choice
            // ignores needAlpha.
            colorDesc.colorFormat = GetRenderTextureFormat(isUseHDR ? pipelineContext.quality.hdrColorFormat : pipelineContext.quality.colorFormat, needAlpha);
            colorDesc.useDynamicScale           = SystemInfos.IsSupportsDynamicScale();
            return colorDesc;
        }

        /// <summary>
        /// Get RenderTextureDescriptor for create render texture
        /// </summary>
        /// <param name="pipelineContext">pipeline render context</param>
        /// <param name="rtDimensionSize">relative screen size. [0,100]% default value: 100</param>
        /// <param name="needAlpha">the need alpha channel  default value: false</param>
        /// <returns></returns>
        public static RenderTextureDescriptor GetColorRtDescriptor(PipelineContext pipelineContext, RtDimensionSize rtDimensionSize = RtDimensionSize.Full, bool needAlpha = false)
        {
            int width, height;
            GetRenderTextureSize(rtDimensionSize, out width, out height);
            RenderTextureDescriptor colorDesc = new RenderTextureDescriptor(width, height)
            {
                msaaSamples         = 1,
                volumeDepth         = 1,
                dimension           = TextureDimension.Tex2D,
                depthBufferBits     = 0,
                autoGenerateMips    = false,
                colorFormat         = GetRenderTextureFormat(pipelineContext.quality.colorFormat, needAlpha),
                useDynamicScale     = SystemInfos.IsSupportsDynamicScale()
            };

            return colorDesc;
        }

        /// <summary>
        /// Get RenderTextureDescriptor for create depth render texture
        /// </summary>
        /// <param name="pipelineContext">pipeline render context</param>
        /// <param name="depthBufferBits">depth bits  default value: 16</param>
        /// <returns></returns>
        public static RenderTextureDescriptor GetDepthRtDescriptor(PipelineContext pipelineContext, int depthBufferBits = 16)
        {
            return GetDepthRtDescriptor(pipelineContext, Cameras.cameraWidth, Cameras.camerHeight, depthBufferBits);
        }

        /// <summary>
        /// Get RenderTextureDescriptor for create depth render texture
        /// </summary>
        /// <param name="pipelineContext">pipeline render context</param>
        /// <param name="rtDimensionSize">rt size</param>
        /// <param name="depthBufferBits">depth bits  default value: 16</param>
        /// <returns></returns>
        public static RenderTextureDescriptor GetDepthRtDescriptor(PipelineContext pipelineContext, RtDimensionSize rtDimensionSize, int depthBufferBits = 16)
        {
            
            int width, height;
            GetRenderTextureSize(rtDimensionSize, out width, out height);
            return GetDepthRtDescriptor(pipelineContext, width, height, depthBufferBits);
        }

        /// <summary>
        /// Get RenderTextureDescriptor for create depth render texture
        /// </summary>
        /// <param name="pipelineContext">pipeline render context</param>
        /// <param name="width">rt width</param>
        /// <param name="height">rt height</param>
        /// <param name="depthBufferBits">depth bits  default value: 16</param>
        /// <returns></returns>
        public static RenderTextureDescriptor GetDepthRtDescriptor(PipelineContext pipelineContext, int width, int height, int depthBufferBits = 16)
        {
            RenderTextureDescriptor depthDesc = new RenderTextureDescriptor(width, height)
            {
                msaaSamples         = 1,
                volumeDepth         = 1,
                autoGenerateMips    = false,
                dimension           = TextureDimension.Tex2D,
                depthBufferBits     = depthBufferBits,
                colorFormat         = RenderTextureFormat.Depth,
                useDynamicScale     = SystemInfos.IsSupportsDynamicScale()
            };

            return depthDesc;
        }

        /// <summary>
        /// Get RenderTextureDescriptor for create depth render texture
        /// </summary>
        /// <param name="pipelineContext">pipeline render context</param>
        /// <param name="rtDimensionSize">rt size</param>
        /// <param name="depthBufferBits">depth bits  default value: 16</param>
        /// <returns></returns>
        public static RenderTextureDescriptor GetGPUDepthRtDescriptor(PipelineContext pipelineContext, RtDimensionSize rtDimensionSize, int depthBufferBits = 16)
        {
            int width, height;
            GetRenderTextureSize(rtDimensionSize, out width, out height);
            return GetGPUDepthRtDescriptor(pipelineContext, width, height, depthBufferBits);
        }

        /// <summary>
        /// Get RenderTextureDescriptor for create depth render texture
        /// </summary>
        /// <param name="pipelineContext">pipeline render context</param>
        /// <param name="width">rt width</param>
        /// <param name="height">rt height</param>
        /// <param name="depthBufferBits">depth bits  default value: 16</param>
        /// <returns></returns>
        public static RenderTextureDescriptor GetGPUDepthRtDescriptor(PipelineContext pipelineContext, int width, int height, int depthBufferBits = 16)
        {
            RenderTextureDescriptor depthDesc = new RenderTextureDescriptor(width, height)
            {
                msaaSamples         = 1,
                volumeDepth         = 1,
                autoGenerateMips    = false,
                dimension           = TextureDimension.Tex2D,
                depthBufferBits     = depthBufferBits,
                colorFormat         = RenderTextureFormat.RFloat,
                enableRandomWrite   = true,
                useDynamicScale     = SystemInfos.IsSupportsDynamicScale()
            };

            return depthDesc;
        }

        /// <summary>
        /// Get rw buffer
        /// </summary>
        /// <param name="count">element count of buffer</param>
        /// <param name="name">buffer name</param>
        /// <param name="graphicsFormat">graphics format</param>
        /// <returns></returns>
        public static RenderTexture GetRWTexture(int count, string name, GraphicsFormat graphicsFormat)
        {
            int width  = 2048;
            int height = count / width + 1;
            return GetRWTexture(width,height,name, graphicsFormat);
        }

        /// <summary>
        /// Get rw buffer
        /// </summary>
        /// <param name="width">buffer width(must equals height)</param>
        /// <param name="height">buffer height(must equals width)</param>
        /// <param name="name">buffer name</param>
        /// <param name="graphicsFormat">graphics format</param>
        /// <returns></returns>
        public static RenderTexture GetRWTexture(int width, int height, string name,
                                                 GraphicsFormat graphicsFormat)
        {
            return null;
        }

        /// <summary>
        /// Get RenderTextureDescriptor for create rw RenderTexture
        /// </summary>
        /// <param name="width">rt width</param>
        /// <param name="height">rt height</param>
        /// <param name="graphicsFormat">graphics format</param>
        /// <returns></returns>
        public static RenderTextureDescriptor GetRWRtDescriptor(int width, int height, GraphicsFormat graphicsFormat)
        {
            RenderTextureDescriptor       rwDesc;
            rwDesc                       = new RenderTextureDescriptor(width, height);
            rwDesc.msaaSamples           = 1;
            rwDesc.volumeDepth           = 1;
            rwDesc.autoGenerateMips      = false;
            rwDesc.depthBufferBits       = 0;
            rwDesc.dimension             = TextureDimension.Tex2D;
            rwDesc.enableRandomWrite     = true;
            rwDesc.graphicsFormat        = graphicsFormat;

            // If the requested format cannot be used for load/store, single-channel float is used
            // instead.
            if (!SystemInfo.IsFormatSupported(rwDesc.graphicsFormat, FormatUsage.LoadStore))
            {
                rwDesc.colorFormat = RenderTextureFormat.RFloat;
            }

            return rwDesc;
        }

        /// <summary>
        /// Gets the size of the render texture.
        /// </summary>
        /// <param name="rtDimensionSize">represent the relative rt size screen size. eg: RtDimensionSize.Full = 100 = 100% of screen size width and height; RtDimensionSize.Half = 50 = 50% of screen size width and height </param>
        /// <param name="width">the out render texture width</param>
        /// <param name="height">the out render texture height</param>
        public static void GetRenderTextureSize(RtDimensionSize rtDimensionSize, out int width, out int height)
        {
            float scale = (int)rtDimensionSize * 0.01f;
            width       = (int)(Cameras.cameraWidth * scale);
            height      = (int)(Cameras.camerHeight * scale);
        }

        /// <summary>
        /// Get RenderTextureFormat with color format and isNeedAlpha
        /// </summary>
        /// <param name="colorFormat">color format</param>
        /// <param name="isNeedAlpha">the need alpha channel</param>
        /// <returns>RenderTextureFormat</returns>
        public static RenderTextureFormat GetRenderTextureFormat(ColorRtForamt colorFormat, bool isNeedAlpha=false)
        {
            if (isNeedAlpha)
            {
                if (colorFormat == ColorRtForamt.RGB111110Float || colorFormat == ColorRtForamt.DefaultHDR)
                {
                    colorFormat = ColorRtForamt.ARGBHalf;
                }
                else if (colorFormat == ColorRtForamt.RGB565)
                {
                    colorFormat = ColorRtForamt.Default;
                }
            }

            var rtFormat = (RenderTextureFormat)colorFormat;
            if (!SupportsRenderTextureFormat(rtFormat))
            {
                if (colorFormat == ColorRtForamt.RGB111110Float )
                {
                    rtFormat = RenderTextureFormat.DefaultHDR;
                }
                else if (colorFormat == ColorRtForamt.ARGBHalf )
                {
                    rtFormat = RenderTextureFormat.ARGB32;
                }
                else if (colorFormat == ColorRtForamt.RGB565)
                {
                    rtFormat = RenderTextureFormat.ARGB32;
                }
                else if (colorFormat == ColorRtForamt.RHalf)
                {
                    rtFormat = RenderTextureFormat.ARGBHalf;
                }
            }

            return rtFormat;
        }

        /// <summary>
        /// Get target depth bits depend on scene camera, game camera, renderIndex
        /// </summary>
        /// <param name="pipelineContext">pipeline render context</param>
        /// <returns>depth bits</returns>
        public static int GetDepthBit(PipelineContext pipelineContext)
        {
            int depthBit = 32;
            if (pipelineContext.isMainCamera && (int) pipelineContext.quality.mainCameraDepthBit != 0)
            {
                depthBit = (int) pipelineContext.quality.mainCameraDepthBit;
            }
            else if (pipelineContext.isUIcamera && (int) pipelineContext.quality.uiCameraDepthBit != 0)
            {
                depthBit = (int) pipelineContext.quality.uiCameraDepthBit;
            }

            var desc = new RenderTextureDescriptor {depthBufferBits = depthBit};
            return desc.depthBufferBits;
        }
        
        /// <summary>
        /// Caches the support query per format, so each format is asked about only once.
        /// </summary>
        public static bool SupportsRenderTextureFormat(RenderTextureFormat format)
        {
            bool flag;
            if (!m_RenderTextureFormatSupport.TryGetValue(format, out flag))
            {
                flag = SystemInfo.SupportsRenderTextureFormat(format);
                m_RenderTextureFormatSupport.Add(format, flag);
            }
            return flag;
        }

        static void TryIncRtSize(RenderTexture rt)
        {
            if (!isInitialize)
            {
                return;
            }
            TempRendertextureItem info;
            // A newly seen texture adds its estimated size to both this class's totals and the
            // global graphics memory figure.
            if (!tempRtDic.TryGetValue(rt, out info))
            {
                info       = tempRendertextureItemPool.Get();
                info.state = TempRendertextureItem.State.Using;
                info.size =  SrpEngine.WebGL.WebGLMemory.CalcAssetMemSize(rt);
                tempRtDic.Add(rt, info);
                totalRtSize += info.size;
                WebGL.WebGLMemory.graphicMem += info.size;
                totalRtCount++;
            }
            else
            {
                // A texture handed back out within the grace period is revived, and its size stays
                // counted.
                if (info.state == TempRendertextureItem.State.TempRelease)
                {
                    info.state       = TempRendertextureItem.State.Using;
                    info.releaseTime = 0;
                }
            }
           


        }

        static void TryDescRtSize(RenderTexture rt)
        {
            if (!isInitialize)
            {
                return;
            }
            TempRendertextureItem info;
            // Textures taken while accounting was off are not in the map and are ignored here.
            if (!tempRtDic.TryGetValue(rt, out info))
            {
                return;
            }
            
            info.state       = TempRendertextureItem.State.TempRelease;
            info.releaseTime = SRPTime.GetFrameTime();
        }
        

        /// <summary>
        /// An entry is removed from the counts once it has been released for more than one second
        /// of frame time.
        /// </summary>
        static void UpdateTempRt()
        {
            float time = SRPTime.GetFrameTime();
            foreach (var item in tempRtDic)
            {
                var temp = item.Value;
                if (temp.state == TempRendertextureItem.State.TempRelease && (time - temp.releaseTime) > 1f)
                {
                    totalRtSize -= temp.size;
                    WebGL.WebGLMemory.graphicMem -= temp.size;
                    totalRtCount--;
                    tempRtDic.Remove(item.Key);
                    tempRendertextureItemPool.Release(temp);
                    // Removing an entry changes the dictionary, which would break the foreach, so
                    // the loop stops after one removal.
                    break;
                }
            }
        }
    }
}
