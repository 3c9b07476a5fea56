/*
 * A serialized quality profile for the pipeline: quality level, HDR, texture mip limit, color
 * render target formats, shader LOD quality, and per-camera resolution and depth-buffer bit depth.
 * The tooltips rank the color formats by cost and advise the smallest resolutions and depth bits
 * that still look acceptable.
 */
using System;
using UnityEngine;

namespace SrpEngine
{
    [Serializable]
    public class PipelineQualitySetting
    {
        [Tooltip("品质等级")]
        public SRPQualityLevel qualityLevel;
        [Tooltip("是否开启HDR")]
        public bool isHDR;
        /// <summary>
        /// Per the tooltip, this moves the lowest uploaded mip up, so levels 1-7 become 2-7, and it
        /// must stay off when Texture2DArray is used.
        /// </summary>
        [Tooltip(" 设置上传到GPU纹理的Mipmap的基准值（比如原来1-7级变为2-7级）。注意：使用该优化会导致Graphics.Copy渲染出Bug，如果项目中使用了Texture2DArray则不能开启")]
        public MasterTextureLimit masterTextureLimit;
        [Tooltip("使用的渲染目标的color的RT格式(主要用于IRT) \n 开销排序： DefaultHDR >  ARGBHalf > RGB111110Float > Default > RGB565")]
        public ColorRtForamt hdrColorFormat = ColorRtForamt.DefaultHDR;
        [Tooltip("使用的渲染目标的color的RT格式(主要用于IRT) \n 开销排序： DefaultHDR >  ARGBHalf > RGB111110Float > Default >RGB565")]
        public ColorRtForamt colorFormat = ColorRtForamt.Default;
        [Tooltip(" 当前管线Shader的品质，将使用不同的LOD值")]
        public ShaderQuality shaderQuality = ShaderQuality.Default;

        [Tooltip(" 主摄象机的RT大小，只要品质可以接受，应该尽可能小")]
        public RtDimensionSize mainCameraResolution = RtDimensionSize.Full;
        [Tooltip(" 主摄象机渲染的不透明队时用的RT大小，只要品质可以接受，应该尽可能小\n 该设置可能会大大提高不透明度的渲染效率（很多特效时），但是可能会带来特效失真问题，比如使用了AlphaBlend_SrcAlpha_OneMinusSrcAlpha\n 特效失真无法接受请不要调整。可以考虑低品质管线下使用")]
        public RtDimensionSize mainCameraTransparentResolution = RtDimensionSize.Full;
        [Tooltip("UI摄象机的RT大小，只要品质可以接受，应该尽可能小")]
        public RtDimensionSize uiCameraResolution = RtDimensionSize.Full;


        [Tooltip("在渲染主摄象机时使用的Depth缓冲区的大小位深度，该值有利于减轻渲染带宽压力，所有尽可能使用16位，在降低精度后可能会导致ZFighting, 但为了性能去调整这些出错的地方可能是很值得的")]
        public DepthBit mainCameraDepthBit = DepthBit.DepthStencil32;
        [Tooltip("在渲染UI摄象机时使用的Depth缓冲区，一般UI需要Stencil，可能因为有3D模型而需要高精度可都还需要设置到32位，可以考虑在大部分界面下是否可以调到24位")]
        public DepthBit uiCameraDepthBit = DepthBit.DepthStencil32;

        /// <summary>
        /// The values 0, 1 and 2 match the number of top mip levels skipped; HalfRes, for example,
        /// matches the tooltip's 1-7 to 2-7 case.
        /// </summary>
        public enum MasterTextureLimit
        {
            FullRes = 0,
            HalfRes = 1,
            QuarterRes = 2,
        }
    }
}
