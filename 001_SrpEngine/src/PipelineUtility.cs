/*
 * Enumerations for pipeline options: post effects, depth and color formats, camera tags, shadows,
 * render buffer actions, depth test and write states, render target scale and quality tiers. Many
 * set explicit numbers, such as bit flags, bit depths, percentages or Unity texture formats,
 * rather than relying on position.
 */
using SevenZip.Compression.LZ;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;
namespace SrpEngine
{
    public enum AmbientOcclusionMode
    {
        ScalableAmbientObscurance,
        MultiScaleVolumetricObscurance,
    }

    public enum DistortionMode
    {
        Off,
        Wave,
        WaveSphere,
    }

    /// <summary>
    /// The leading underscores let member names start with a digit.
    /// </summary>
    public enum FlareTexModel
    {
        _1x1,
        _2x2,
        _4x4,
        _Mega,
        _1L4S,
        _1L2M8S,
    };

    public enum DepthOfFieldMode
    {
        Off,
        Gaussian,
        Kernels,
    }

    public enum DepthBit
    {
        /// <summary>
        /// Each value equals the bit count in its name.
        /// </summary>
        DepthStencil32 = 32,
        DepthStencil24 = 24,
        Depth16 = 16
    };

    /// <summary>
    /// Max is one past the last real tag, so its value 6 is the number of tags.
    /// </summary>
    public enum CameraTag
    {
        Untagged = 0,
        SceneCamera = 1,
        PreviewCamera = 2,
        MainCamera = 3,
        UICamera = 4,
        UISceneCamera = 5,
        Max = 6,
        None = Untagged,
    }

    /// <summary>
    /// Each flag is 1 shifted by the matching CameraTag, for example MainCamera = 1 &lt;&lt; 3 = 8,
    /// so Untagged is 1 rather than 0 and a mask can hold several tags.
    /// </summary>
    public enum CameraTagFlag
    {
        Untagged = 1 << (int)CameraTag.Untagged,
        SceneCamera = 1 << (int)CameraTag.SceneCamera,
        PreviewCamera = 1 << (int)CameraTag.PreviewCamera,
        MainCamera = 1 << (int)CameraTag.MainCamera,
        UICamera = 1 << (int)CameraTag.UICamera,
        UISceneCamera = 1 << (int)CameraTag.UISceneCamera,
        Main = MainCamera,
        ONLY_MAIN_CAMERA_TAG = MainCamera,
        GAME_CAMERA = MainCamera,
        UI = UICamera,
        CT_UI = UICamera,
    }

    /// <summary>
    /// The bits start at 1 &lt;&lt; 1, so FrustumPlanes is 2 and CPUVpMatrix is 32, while None is
    /// 0.
    /// </summary>
    public enum CameraCalcedFlag
    {
        None = 0,
        FrustumPlanes = 1 << 1,
        FrustumCorners = 1 << 2,
        FrustumBounds = 1 << 3,
        GPUVpMatrix = 1 << 4,
        CPUVpMatrix = 1 << 5,
    }

    public enum TonemappingMode
    {
        None,
        Neutral,
    }

    /// <summary>
    /// The values are indices, not sizes: 0 stands for 2048 and 1 for 1024.
    /// </summary>
    public enum ShadowmapResolution
    {
        Resolution2048 = 0,
        Resolution1024 = 1,
    }

    /// <summary>
    /// The values are 0, 1 and 2, not cascade counts.
    /// </summary>
    public enum ShadowCascadesOption
    {
        NoCascades = 0,
        TwoCascades,
        FourCascades,
    }

    public enum RenderBufferType
    {
        Color = 0,
        Depth = 1
    }

    /// <summary>
    /// Bit 1 set means no load and bit 0 set means no store, which gives 0 through 3.
    /// </summary>
    public enum RenderBufferActionType
    {
        Load_Store = 0,
        Load_NoStore = 1,
        NoLoad_Store = 2,
        NoLoad_NoStore = 3,
    }

    /// <summary>
    /// Each member reuses its RenderTextureFormat number, so casting between the two enums keeps
    /// the same format.
    /// </summary>
    public enum ColorRtForamt
    {
        DefaultHDR = RenderTextureFormat.DefaultHDR,
        ARGBHalf = RenderTextureFormat.ARGBHalf,
        Default = RenderTextureFormat.Default,
        RGB565 = RenderTextureFormat.RGB565,
        RFloat = RenderTextureFormat.RFloat,
        RHalf = RenderTextureFormat.RHalf,
        RGB111110Float = RenderTextureFormat.RGB111110Float,
        R11G11B10 = RGB111110Float,
    }

    public enum GPUDrivenFlag
    {
        GenDepthMap = 1 << 0,
        Revrse = 1 << 1,
    }

    /// <summary>
    /// The numbers are explicit and 1 is absent, so conversions must use these values rather than
    /// member order.
    /// </summary>
    public enum ZTest
    {
        //关闭深度测试,通常用于面数较少的物体
        Always = 0,
        //小于时写入深度
        Less = 2,
        //等于时写入深度
        Equal = 3,
        //小于等于时写入深度
        LEqual = 4,
        //大于等于时写入深度
        GEqual = 5
    }

    /// <summary>
    /// Enumeration of the ZWrite values
    /// </summary>
    public enum ZWrite
    {
        Off = 0,
        On = 1
    }

    /// <summary>
    /// Enumeration of the available kernel sizes for Bloom
    /// </summary>
    public enum KernelSize
    {
        Small,
        Medium,
        Large,
        VeryLarge
    }

    /// <summary>
    /// Each value is a percentage of Full (100); for example, Percent50 / 100 gives a scale of 0.5.
    /// </summary>
    public enum RtDimensionSize
    {
        Full = 100,
        Percent90 = 90,
        Percent80 = 80,
        Percent70 = 70,
        Percent60 = 60,
        Percent50 = 50,
        Percent40 = 40,
        Percent30 = 30,
        Percent20 = 20,
        Percent10 = 10,
        Size50 = Percent50,
        half = Percent50,
        One = Full,
        Default = Full,
        ScreenSize = Full,
        Large = Full,
    }

    /// <summary>
    /// Perfect is 0, and lower tiers get higher numbers, up to Low at 3.
    /// </summary>
    public enum SRPQualityLevel
    {
        Perfect,
        Good,
        Normal,
        Low,
        High = Perfect,
    }

    /// <summary>
    /// The values fall with quality, from 300 down to 100.
    /// </summary>
    public enum ShaderQuality
    {
        Default = 300,
        Mid = 200,
        Low = 100,
    }
}
