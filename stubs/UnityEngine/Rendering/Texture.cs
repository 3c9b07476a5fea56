// Stand-in for Unity's textures (Texture, Texture2D, Texture2DArray, RenderTexture, RenderTextureDescriptor) and
// their format enums: only the members this project calls. No pixels on a GPU: sizes and formats are kept,
// Texture2D keeps the pixels it is given.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Experimental.Rendering;
using UnityEngine.Rendering;

namespace UnityEngine
{
    public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
    public enum TextureWrapMode { Repeat = 0, Clamp = 1, Mirror = 2, MirrorOnce = 3 }
    public enum RenderTextureFormat
    {
        ARGB32 = 0, Depth = 1, ARGBHalf = 2, Shadowmap = 3, RGB565 = 4, ARGB4444 = 5, ARGB1555 = 6, Default = 7, ARGB2101010 = 8,
        DefaultHDR = 9, ARGB64 = 10, ARGBFloat = 11, RGFloat = 12, RGHalf = 13, RFloat = 14, RHalf = 15, R8 = 16, ARGBInt = 17,
        RGInt = 18, RInt = 19, BGRA32 = 20, RGB111110Float = 22, RG32 = 23, RGBAUShort = 24, RG16 = 25, R16 = 28
    }
    public enum TextureFormat
    {
        ARGB32 = 5, RGB24 = 3, RGBA32 = 4, RFloat = 18, RGFloat = 19,
        ASTC_4x4 = 48, ASTC_5x5 = 49, ASTC_6x6 = 50, ASTC_8x8 = 51, ASTC_10x10 = 52, ASTC_12x12 = 53
    }

    public partial class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; }
        public float mipMapBias { get; set; }
        public int mipmapCount { get; protected set; } = 1;
        internal static int MipCount(int w, int h) { int n = 1; while (w > 1 || h > 1) { w >>= 1; h >>= 1; n++; } return n; }
        public override string ToString() => name;
    }

    public partial class Texture2D : Texture
    {
        Color[] m_Pixels;
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height, textureFormat, mipChain, false) { }
        public Texture2D(int width, int height, TextureFormat textureFormat, int mipCount, bool linear) : this(width, height, textureFormat, mipCount != 1, linear) { if (mipCount > 0) mipmapCount = mipCount; }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear)
        {
            this.width = width; this.height = height; format = textureFormat;
            mipmapCount = mipChain ? MipCount(width, height) : 1;
            m_Pixels = new Color[Math.Max(0, width * height)];
        }
        public TextureFormat format { get; }
        static Texture2D s_black;
        public static Texture2D blackTexture => s_black ??= Filled("UnityBlack", new Color(0, 0, 0, 0));
        static Texture2D Filled(string n, Color c) { var t = new Texture2D(4, 4) { name = n }; Array.Fill(t.m_Pixels, c); return t; }

        /// <summary>
        /// Coordinates off the texture always clamp to the edge whatever wrapMode says; Unity
        /// repeats or clamps them by wrapMode.
        /// </summary>
        public Color GetPixel(int x, int y) => m_Pixels[Math.Clamp(y, 0, height - 1) * width + Math.Clamp(x, 0, width - 1)];
        public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < width && y < height) m_Pixels[y * width + x] = color; }
        public Color32[] GetPixels32() => m_Pixels.Select(c => (Color32)c).ToArray();
        public void SetPixels32(int x, int y, int blockWidth, int blockHeight, Color32[] colors)
        {
            for (int j = 0; j < blockHeight; j++) for (int i = 0; i < blockWidth; i++) SetPixel(x + i, y + j, colors[j * blockWidth + i]);
        }
        /// <summary>
        /// Only logs the call: the stored pixels are unchanged, unlike Unity, which writes the data
        /// into the given mip level.
        /// </summary>
        public void SetPixelData<T>(T[] data, int mipLevel, int sourceDataStartIndex = 0) => FrameLog.Add($"SetPixelData({name}, {data.Length})");
        public void Apply() { }
        internal bool Reinitialize(int width, int height)
        {
            this.width = width; this.height = height; m_Pixels = new Color[width * height];
            if (mipmapCount > 1) mipmapCount = MipCount(width, height);
            return true;
        }
        // Reads from the active render target: there are no pixels, so the area reads as black.
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true)
        {
            for (int y = 0; y < (int)source.height; y++) for (int x = 0; x < (int)source.width; x++) SetPixel(destX + x, destY + y, Color.black);
        }
    }

    public static partial class ImageConversion
    {
        // No decoder: the size comes from the PNG or JPEG header, the pixels stay blank.
        public static bool LoadImage(this Texture2D tex, byte[] data)
        {
            if (data == null || data.Length < 24) return false;
            int Be(int i) => data[i] << 8 | data[i + 1];
            if (data[0] == 0x89 && data[1] == (byte)'P' && data[2] == (byte)'N' && data[3] == (byte)'G')
                return tex.Reinitialize(Be(16) << 16 | Be(18), Be(20) << 16 | Be(22));
            if (data[0] != 0xFF || data[1] != 0xD8) return false;
            for (int i = 2; i + 9 < data.Length && data[i] == 0xFF; i += 2 + Be(i + 2))
                if (data[i + 1] >= 0xC0 && data[i + 1] <= 0xCF && data[i + 1] != 0xC4 && data[i + 1] != 0xC8 && data[i + 1] != 0xCC)
                    return tex.Reinitialize(Be(i + 7), Be(i + 5));
            return false;
        }
    }

    public sealed partial class Cubemap : Texture { }

    public sealed partial class Texture2DArray : Texture
    {
        public Texture2DArray(int width, int height, int depth, TextureFormat textureFormat, int mipCount, bool linear)
        {
            this.width = width; this.height = height;
            // depth and textureFormat are not kept, so the array has no slice count; Unity stores
            // both.
            mipmapCount = Math.Max(1, mipCount);
        }
    }

    public partial struct RenderTextureDescriptor
    {
        public RenderTextureDescriptor(int width, int height) : this(width, height, RenderTextureFormat.Default, 0) { }
        public RenderTextureDescriptor(int width, int height, RenderTextureFormat colorFormat, int depthBufferBits) : this()
        {
            this.width = width; this.height = height; this.colorFormat = colorFormat; this.depthBufferBits = depthBufferBits;
            msaaSamples = 1; volumeDepth = 1; dimension = TextureDimension.Tex2D; autoGenerateMips = true;
        }
        int m_Depth;
        public int width { get; set; }
        public int height { get; set; }
        public int msaaSamples { get; set; }
        public int volumeDepth { get; set; }
        public int mipCount { get; set; }
        public RenderTextureFormat colorFormat { get; set; }
        /// <summary>
        /// Only formats in FormatMap convert: an unlisted colorFormat reads as None, and setting an
        /// unlisted graphicsFormat leaves colorFormat as it was, where Unity maps every format.
        /// </summary>
        public GraphicsFormat graphicsFormat { get => FormatMap.From(colorFormat); set => colorFormat = FormatMap.To(value, colorFormat); }
        // Unity keeps 0, 16, 24 or 32 bits.
        public int depthBufferBits { get => m_Depth; set => m_Depth = value <= 0 ? 0 : value <= 16 ? 16 : value <= 24 ? 24 : 32; }
        public TextureDimension dimension { get; set; }
        public bool useMipMap { get; set; }
        public bool autoGenerateMips { get; set; }
        public bool enableRandomWrite { get; set; }
        public bool useDynamicScale { get; set; }
        public override string ToString() => $"{width}x{height} {colorFormat} depth{depthBufferBits}";
    }

    public partial class RenderTexture : Texture
    {
        static readonly List<RenderTexture> s_Pool = new List<RenderTexture>();
        RenderTextureDescriptor m_Desc;
        public RenderTexture(RenderTextureDescriptor desc) { m_Desc = desc; }

        public override int width { get => m_Desc.width; set => m_Desc.width = value; }
        public override int height { get => m_Desc.height; set => m_Desc.height = value; }
        public RenderTextureFormat format { get => m_Desc.colorFormat; set => m_Desc.colorFormat = value; }
        public new int mipmapCount => m_Desc.useMipMap ? (m_Desc.mipCount > 0 ? m_Desc.mipCount : MipCount(width, height)) : 1;

        public bool Create() => true;

        public static RenderTexture GetTemporary(RenderTextureDescriptor desc)
        {
            var i = s_Pool.FindIndex(r => r && r.m_Desc.Equals(desc));
            RenderTexture rt;
            if (i >= 0) { rt = s_Pool[i]; s_Pool.RemoveAt(i); }
            else rt = new RenderTexture(desc) { name = "TempBuffer " + desc };
            return rt;
        }
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer = 0, RenderTextureFormat format = RenderTextureFormat.Default) =>
            GetTemporary(new RenderTextureDescriptor(width, height, format, depthBuffer));
        /// <summary>
        /// Released textures stay in the pool for good and are handed out again only for an equal
        /// descriptor; Unity frees temporaries left unused for a few frames.
        /// </summary>
        public static void ReleaseTemporary(RenderTexture temp) { if (temp && !s_Pool.Contains(temp)) s_Pool.Add(temp); }
    }
}

namespace UnityEngine.Experimental.Rendering
{
    public enum GraphicsFormat
    {
        None = 0, R8_UNorm = 5, R8G8B8A8_UNorm = 8, R16_UNorm = 21, R16G16B16A16_UNorm = 24, R16_SFloat = 45, R16G16_SFloat = 46,
        R16G16B16A16_SFloat = 48, R32_SFloat = 49, R32G32_SFloat = 50, R32G32B32A32_SFloat = 52, B5G6R5_UNormPack16 = 69,
        B10G11R11_UFloatPack32 = 74, A2B10G10R10_UNormPack32 = 80
    }
    [Flags] public enum FormatUsage { Sample = 0, Linear = 1, Sparse = 2, Render = 4, Blend = 5, GetPixels = 6, SetPixels = 7, SetPixels32 = 8, ReadPixels = 9, LoadStore = 10, MSAA2x = 11, MSAA4x = 12, MSAA8x = 13, StencilSampling = 16 }

    internal static class FormatMap
    {
        static readonly (RenderTextureFormat r, GraphicsFormat g)[] s_Map =
        {
            (RenderTextureFormat.ARGB32, GraphicsFormat.R8G8B8A8_UNorm), (RenderTextureFormat.Default, GraphicsFormat.R8G8B8A8_UNorm),
            (RenderTextureFormat.ARGBHalf, GraphicsFormat.R16G16B16A16_SFloat), (RenderTextureFormat.DefaultHDR, GraphicsFormat.R16G16B16A16_SFloat),
            (RenderTextureFormat.ARGBFloat, GraphicsFormat.R32G32B32A32_SFloat), (RenderTextureFormat.RGFloat, GraphicsFormat.R32G32_SFloat),
            (RenderTextureFormat.RGHalf, GraphicsFormat.R16G16_SFloat), (RenderTextureFormat.RFloat, GraphicsFormat.R32_SFloat),
            (RenderTextureFormat.RHalf, GraphicsFormat.R16_SFloat), (RenderTextureFormat.R8, GraphicsFormat.R8_UNorm),
            (RenderTextureFormat.R16, GraphicsFormat.R16_UNorm), (RenderTextureFormat.ARGB64, GraphicsFormat.R16G16B16A16_UNorm),
            (RenderTextureFormat.RGB565, GraphicsFormat.B5G6R5_UNormPack16), (RenderTextureFormat.RGB111110Float, GraphicsFormat.B10G11R11_UFloatPack32),
            (RenderTextureFormat.ARGB2101010, GraphicsFormat.A2B10G10R10_UNormPack32),
        };
        internal static GraphicsFormat From(RenderTextureFormat f) { foreach (var m in s_Map) if (m.r == f) return m.g; return GraphicsFormat.None; }
        internal static RenderTextureFormat To(GraphicsFormat g, RenderTextureFormat keep) { foreach (var m in s_Map) if (m.g == g) return m.r; return keep; }
    }
}
