// Stand-in for Unity's graphics settings and immediate-mode entry points (QualitySettings, RenderSettings,
// LightmapSettings/LightmapData, SystemInfo, Graphics, GL, FrameTimingManager, ScalableBufferManager) and
// SphericalHarmonicsL2: only the members this project calls. SystemInfo answers as a WebGL 2 device (no compute);
// Graphics draws go to the FrameLog.
using System;
using UnityEngine.Experimental.Rendering;
using UnityEngine.Rendering;

namespace UnityEngine.Rendering
{
    public partial struct SphericalHarmonicsL2
    {
        float[] m_C;
        public float this[int rgb, int coefficient]
        {
            get => m_C == null ? 0f : m_C[rgb * 9 + coefficient];
            set => (m_C ??= new float[27])[rgb * 9 + coefficient] = value;
        }
    }
}

namespace UnityEngine
{
    public enum ColorSpace { Uninitialized = -1, Gamma = 0, Linear = 1 }
    public enum FogMode { Linear = 1, Exponential = 2, ExponentialSquared = 3 }

    public static partial class QualitySettings
    {
        public static RenderPipelineAsset renderPipeline { get; set; }
        public static int masterTextureLimit { get; set; }
        public static ColorSpace activeColorSpace { get; set; } = ColorSpace.Linear;
    }

    public static partial class RenderSettings
    {
        public static FogMode fogMode { get; set; } = FogMode.ExponentialSquared;
        public static Color fogColor { get; set; } = Color.gray;
        public static float fogStartDistance { get; set; } = 0f;
        public static float fogEndDistance { get; set; } = 300f;
        public static Color subtractiveShadowColor { get; set; } = new Color(0.42f, 0.48f, 0.63f, 1f);
        public static float reflectionIntensity { get; set; } = 1f;
        public static SphericalHarmonicsL2 ambientProbe { get; set; }
    }

    public sealed partial class LightmapData
    {
        public Texture2D lightmapColor { get; set; }
        public Texture2D shadowMask { get; set; }
    }

    public static partial class LightmapSettings
    {
        static LightmapData[] s_Lightmaps = new LightmapData[0];
        public static LightmapData[] lightmaps { get => (LightmapData[])s_Lightmaps.Clone(); set => s_Lightmaps = value == null ? new LightmapData[0] : (LightmapData[])value.Clone(); }
    }

    public static partial class SystemInfo
    {
        public static string deviceModel => "Stand-in WebGL device";
        public static string operatingSystem => Environment.OSVersion.ToString();
        public static bool supportsComputeShaders => false;
        public static bool supportsInstancing => true;
        public static bool supportsAsyncCompute => false;
        public static bool supportsAsyncGPUReadback => false;
        public static bool usesLoadStoreActions => false;
        public static bool usesReversedZBuffer => false;
        public static int maxComputeBufferInputsVertex => 0;
        public static int maxComputeWorkGroupSize => 0;
        public static int maxComputeWorkGroupSizeX => 0;
        public static int maxComputeWorkGroupSizeY => 0;
        public static int maxComputeWorkGroupSizeZ => 0;
        public static bool SupportsRenderTextureFormat(RenderTextureFormat format) => format != RenderTextureFormat.Shadowmap;
        // No compute: formats cannot be used for random-write/load-store.
        public static bool IsFormatSupported(GraphicsFormat format, FormatUsage usage) => format != GraphicsFormat.None && usage != FormatUsage.LoadStore;
    }

    public static partial class Graphics
    {
        public static void ExecuteCommandBuffer(CommandBuffer buffer)
        {
            buffer.Apply();
            FrameLog.Add($"Graphics.ExecuteCommandBuffer({buffer.name}) [{buffer.entries.Count}]");
            foreach (var e in buffer.entries) FrameLog.Add("  " + e);
        }
        public static void Blit(Texture source, RenderTexture dest, Material mat) => FrameLog.Add($"Graphics.Blit({source?.name}, {(dest ? dest.name : "screen")}, {mat?.name})");
        public static void CopyTexture(Texture src, int srcElement, int srcMip, Texture dst, int dstElement, int dstMip) =>
            FrameLog.Add($"Graphics.CopyTexture({src?.name}[{srcElement}] mip{srcMip}, {dst?.name}[{dstElement}] mip{dstMip})");
        public static void DrawMesh(Mesh mesh, Vector3 position, Quaternion rotation, Material material, int layer) =>
            FrameLog.Add($"Graphics.DrawMesh({mesh?.name}, {material?.name}, layer {layer})");
    }

    // Gizmos show only in the editor: the player draws nothing.
    public static partial class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    public static partial class GL
    {
        // OpenGL-style clip space (WebGL): the projection is used as it is.
        public static Matrix4x4 GetGPUProjectionMatrix(Matrix4x4 proj, bool renderIntoTexture) => proj;
    }

    public partial struct FrameTiming
    {
        public double cpuFrameTime;
        public double gpuFrameTime;
    }

    public static partial class FrameTimingManager
    {
        static FrameTiming s_Last;
        static float s_Time = -1f;
        public static void CaptureFrameTimings()
        {
            // cpuFrameTime is the wall time between two captures, in milliseconds, not the CPU
            // work Unity measures; captures at 1.000 s and 1.016 s give 16 ms.
            if (s_Time >= 0f) s_Last.cpuFrameTime = (Time.realtimeSinceStartup - s_Time) * 1000.0;
            s_Time = Time.realtimeSinceStartup;
        }
        // No GPU timer: gpuFrameTime stays 0.
        public static uint GetLatestTimings(uint numFrames, FrameTiming[] timings)
        {
            // Returns 0 until CaptureFrameTimings has run once, and then at most one timing
            // whatever numFrames asks; Unity fills up to numFrames entries.
            if (numFrames == 0 || timings.Length == 0 || s_Time < 0f) return 0;
            timings[0] = s_Last;
            return 1;
        }
    }

    public static partial class ScalableBufferManager
    {
        internal static float s_Width = 1f, s_Height = 1f;
        /// <summary>
        /// Only stores the scales; Unity resizes the dynamic-resolution buffers.
        /// </summary>
        public static void ResizeBuffers(float widthScale, float heightScale) { s_Width = widthScale; s_Height = heightScale; }
    }
}
