using UnityEngine;
using UnityEngine.Rendering;

namespace SrpEngine
{
    /// <summary>
    /// 关键词枚举值
    /// 通过枚举抽象出，shader 关键词提供更方便的切换功能。
    /// </summary>
    public static class ShaderKeywordStrings
    {
        /// <summary>
        /// 主光源阴影功能 SH 关键词。
        /// </summary>
        public static readonly string MainLightShadows = "_MAIN_LIGHT_SHADOWS";

        /// <summary>
        /// 主光源级联阴影 SH 关键词。
        /// </summary>
        public static readonly string MainLightShadowCascades = "_MAIN_LIGHT_SHADOWS_CASCADE";

        /// <summary>
        /// 主光源屏幕空间阴影 SH 关键词。
        /// </summary>
        public static readonly string MainLightShadowScreen = "_MAIN_LIGHT_SHADOWS_SCREEN";

        /// <summary>
        /// 软阴影 SH 关键词。
        /// </summary>
        public static readonly string SoftShadows = "_SHADOWS_SOFT";

        /// <summary>
        /// 附加光源功能 SH 关键词。
        /// </summary>
        public static readonly string AdditionalLightsPixel = "_ADDITIONAL_LIGHTS";

        /// <summary>
        /// 混合光照减色模式的关键字（烘培静态物体用）
        /// </summary>
        public static readonly string MixedLightingSubtractive = "_MIXED_LIGHTING_SUBTRACTIVE";

        /// <summary>
        /// 线性到 SRGB Shader 变量
        /// </summary>
        public static readonly string LinearToSRGBConversion = "_LINEAR_TO_SRGB_CONVERSION";

        /// <summary>
        /// 关闭 Alpha 裁剪功能。
        /// </summary>
        public static readonly string OffAlphaTest = "_OFF_ALPHA_TEST";        
    }

    /// <summary>
    /// Pass 名称定义。
    /// </summary>
    public static class ShaderPassName
    {
        /// <summary>
        /// Forward
        /// </summary>
        public static readonly string Forward = "Forward";

        /// <summary>
        /// Forward_Mid
        /// </summary>
        public static readonly string Forward_Mid = "Forward_Mid";

        /// <summary>
        /// Forward_Low
        /// </summary>
        public static readonly string Forward_Low = "Forward_Low";

        /// <summary>
        /// DepthOnly
        /// </summary>
        public static readonly string DepthOnly = "DepthOnly";

        /// <summary>
        /// DepthOnly_Mid
        /// </summary>
        public static readonly string DepthOnly_Mid = "DepthOnly_Mid";

        /// <summary>
        /// DepthOnly_Low
        /// </summary>
        public static readonly string DepthOnly_Low = "DepthOnly_Low";
    }

    /// <summary>
    /// Shader 属性标签 id。
    /// </summary>
    public static class ShaderTagIds
    {
        /// <summary>
        /// 默认非光照功能的 pass
        /// </summary>
        public static readonly ShaderTagId SRPDefaultUnlit = new ShaderTagId("SRPDefaultUnlit");

        /// <summary>
        /// 深度预处理过程
        /// </summary>
        public static readonly ShaderTagId DepthOnly = new ShaderTagId("DepthOnly");

        /// <summary>
        /// 深度预处理过程
        /// </summary>
        public static readonly ShaderTagId DepthOnly_Mid = new ShaderTagId("DepthOnly_Mid");

        /// <summary>
        /// 基本光照
        /// </summary>
        public static readonly ShaderTagId BaseOnly = new ShaderTagId("BaseOnly");

        /// <summary>
        /// 前向渲染光照 pass
        /// </summary>
        public static readonly ShaderTagId Forward = new ShaderTagId("Forward");

        /// <summary>
        /// 前向渲染光照 pass mid
        /// </summary>
        public static readonly ShaderTagId Forward_Mid = new ShaderTagId("Forward_Mid");
    }

    /// <summary>
    /// shader 数据属性。
    /// </summary>
    public static class ShaderProperties
    {
        /// <summary>
        /// ZWrite
        /// </summary>
        public static readonly int ZWrite = Shader.PropertyToID("_ZWrite");

        /// <summary>
        /// ZTest
        /// </summary>
        public static readonly int ZTest = Shader.PropertyToID("_ZTest");
    }

    /// <summary>
    /// 计算着色器（compute shader) 参数名称定义。
    /// </summary>
    public static class ComputeParamNames
    {
        /// <summary>
        /// 目标纹理。
        /// </summary>
        public static readonly string DestTex = "_DestTex";

        /// <summary>
        /// 源纹理。
        /// </summary>
        public static readonly string SourceTex = "_SourceTex";
    }
}
