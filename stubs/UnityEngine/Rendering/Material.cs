// Stand-in for Unity's Shader, Material, MaterialPropertyBlock, ComputeShader and ComputeBuffer: only the members this
// project calls. No GPU: they keep the properties, keywords and data they are given and give them back.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Rendering;

namespace UnityEngine.Rendering
{
    public enum BlendMode { Zero = 0, One = 1, DstColor = 2, SrcColor = 3, OneMinusDstColor = 4, SrcAlpha = 5, OneMinusSrcColor = 6, DstAlpha = 7, OneMinusDstAlpha = 8, SrcAlphaSaturate = 9, OneMinusSrcAlpha = 10 }
}

namespace UnityEngine
{
    // Properties by id and enabled keywords; used by Material, MaterialPropertyBlock and the shader globals.
    internal sealed class PropertySheet
    {
        public readonly Dictionary<int, object> values = new Dictionary<int, object>();
        public readonly HashSet<string> keywords = new HashSet<string>();
        public T Get<T>(int id) => values.TryGetValue(id, out var v) && v is T t ? t : default;
        public void CopyFrom(PropertySheet o) { values.Clear(); keywords.Clear(); foreach (var kv in o.values) values[kv.Key] = kv.Value; keywords.UnionWith(o.keywords); }
    }

    public partial class Shader : Object
    {
        static readonly Dictionary<string, int> s_ids = new Dictionary<string, int>();
        static readonly List<string> s_names = new List<string>();
        static readonly Dictionary<string, Shader> s_shaders = new Dictionary<string, Shader>();
        internal static readonly PropertySheet s_globals = new PropertySheet();

        public static int PropertyToID(string name)
        {
            if (!s_ids.TryGetValue(name, out int id)) { id = s_names.Count; s_names.Add(name); s_ids[name] = id; }
            return id;
        }
        internal static string IDToName(int id) => id >= 0 && id < s_names.Count ? s_names[id] : "#" + id;
        // Shaders are not compiled here: Find gives back the one shader of that name.
        public static Shader Find(string name)
        {
            // A name not seen before gets a new Shader, so a non-empty name never gives null,
            // unlike Unity, which gives null for a shader it cannot find.
            if (string.IsNullOrEmpty(name)) return null;
            if (!s_shaders.TryGetValue(name, out var s) || !s) s_shaders[name] = s = new Shader { name = name };
            return s;
        }

        public static int globalMaximumLOD { get; set; } = int.MaxValue;
        public int renderQueue { get; set; } = 2000;
        /// <summary>
        /// Always true here; in Unity it depends on whether the shader can run on the current
        /// hardware.
        /// </summary>
        public bool isSupported => true;

        public static void EnableKeyword(string keyword) => s_globals.keywords.Add(keyword);
        public static void DisableKeyword(string keyword) => s_globals.keywords.Remove(keyword);
        public static void SetGlobalFloat(int nameID, float value) => s_globals.values[nameID] = value;
        public static void SetGlobalFloat(string name, float value) => SetGlobalFloat(PropertyToID(name), value);
        public static void SetGlobalInt(int nameID, int value) => s_globals.values[nameID] = (float)value;
        public static void SetGlobalVector(int nameID, Vector4 value) => s_globals.values[nameID] = value;
        public static void SetGlobalMatrix(int nameID, Matrix4x4 value) => s_globals.values[nameID] = value;
        public static void SetGlobalTexture(int nameID, Texture value) => s_globals.values[nameID] = value;
        public static void SetGlobalTexture(string name, Texture value) => SetGlobalTexture(PropertyToID(name), value);
        public static void SetGlobalVectorArray(int nameID, Vector4[] values) => s_globals.values[nameID] = values;
        public static void SetGlobalVectorArray(string name, Vector4[] values) => SetGlobalVectorArray(PropertyToID(name), values);
    }

    public partial class Material : Object
    {
        internal PropertySheet m_Sheet = new PropertySheet();
        int m_RenderQueue = -1;
        public Material(Shader shader) { this.shader = shader; name = shader?.name ?? ""; }
        public Material(Material source) { shader = source.shader; name = source.name; m_RenderQueue = source.m_RenderQueue; CopyPropertiesFromMaterial(source); enableInstancing = source.enableInstancing; }
        protected internal override void OnCloned(Object source) { m_Sheet = new PropertySheet(); CopyPropertiesFromMaterial((Material)source); }

        public Shader shader { get; set; }
        public int renderQueue { get => m_RenderQueue >= 0 ? m_RenderQueue : shader != null ? shader.renderQueue : 2000; set => m_RenderQueue = value; }
        public bool enableInstancing { get; set; }
        /// <summary>
        /// Always -1, even for a pass the shader has, unlike Unity, which gives the index of a
        /// matching pass.
        /// </summary>
        public int FindPass(string passName) => -1;
        public string[] shaderKeywords { get => m_Sheet.keywords.ToArray(); set { m_Sheet.keywords.Clear(); if (value != null) m_Sheet.keywords.UnionWith(value); } }
        public void CopyPropertiesFromMaterial(Material mat) => m_Sheet.CopyFrom(mat.m_Sheet);

        /// <summary>
        /// True only once a value for that id was set on this material or copied into it, whereas
        /// Unity answers from the properties the shader declares.
        /// </summary>
        public bool HasProperty(int nameID) => m_Sheet.values.ContainsKey(nameID);
        public bool HasProperty(string name) => HasProperty(Shader.PropertyToID(name));
        public void EnableKeyword(string keyword) => m_Sheet.keywords.Add(keyword);
        public void DisableKeyword(string keyword) => m_Sheet.keywords.Remove(keyword);
        public bool IsKeywordEnabled(string keyword) => m_Sheet.keywords.Contains(keyword);

        public void SetFloat(int nameID, float value) => m_Sheet.values[nameID] = value;
        public void SetFloat(string name, float value) => SetFloat(Shader.PropertyToID(name), value);
        public float GetFloat(int nameID) => m_Sheet.Get<float>(nameID);
        public float GetFloat(string name) => GetFloat(Shader.PropertyToID(name));
        public void SetInt(int nameID, int value) => SetFloat(nameID, value);
        public void SetInt(string name, int value) => SetFloat(name, value);
        public int GetInt(int nameID) => (int)GetFloat(nameID);
        public void SetVector(int nameID, Vector4 value) => m_Sheet.values[nameID] = value;
        public void SetVector(string name, Vector4 value) => SetVector(Shader.PropertyToID(name), value);
        public Vector4 GetVector(int nameID) => m_Sheet.Get<Vector4>(nameID);
        public Vector4 GetVector(string name) => GetVector(Shader.PropertyToID(name));
        public void SetColor(int nameID, Color value) => m_Sheet.values[nameID] = value;
        public void SetColor(string name, Color value) => SetColor(Shader.PropertyToID(name), value);
        public Color GetColor(int nameID) => m_Sheet.Get<Color>(nameID);
        public Color GetColor(string name) => GetColor(Shader.PropertyToID(name));
        public void SetMatrix(int nameID, Matrix4x4 value) => m_Sheet.values[nameID] = value;
        public void SetTexture(int nameID, Texture value) => m_Sheet.values[nameID] = value;
        public void SetTexture(string name, Texture value) => SetTexture(Shader.PropertyToID(name), value);
        public Texture GetTexture(int nameID) => m_Sheet.Get<Texture>(nameID);
        public Texture GetTexture(string name) => GetTexture(Shader.PropertyToID(name));
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        public void SetTextureScale(int nameID, Vector2 value) { var v = GetST(nameID); SetVector(Shader.PropertyToID(Shader.IDToName(nameID) + "_ST"), new Vector4(value.x, value.y, v.z, v.w)); }
        public void SetTextureScale(string name, Vector2 value) => SetTextureScale(Shader.PropertyToID(name), value);
        public void SetTextureOffset(int nameID, Vector2 value) { var v = GetST(nameID); SetVector(Shader.PropertyToID(Shader.IDToName(nameID) + "_ST"), new Vector4(v.x, v.y, value.x, value.y)); }
        public Vector2 GetTextureScale(int nameID) { var v = GetST(nameID); return new Vector2(v.x, v.y); }
        public Vector2 GetTextureOffset(int nameID) { var v = GetST(nameID); return new Vector2(v.z, v.w); }
        public int[] GetTexturePropertyNameIDs() => m_Sheet.values.Where(kv => kv.Value is Texture).Select(kv => kv.Key).ToArray();
        Vector4 GetST(int nameID) => m_Sheet.values.TryGetValue(Shader.PropertyToID(Shader.IDToName(nameID) + "_ST"), out var v) ? (Vector4)v : new Vector4(1, 1, 0, 0);
        public void SetVectorArray(int nameID, Vector4[] values) => m_Sheet.values[nameID] = values;
    }

    public sealed partial class MaterialPropertyBlock
    {
        internal readonly PropertySheet m_Sheet = new PropertySheet();
        public void Clear() => m_Sheet.values.Clear();
        public void SetFloat(int nameID, float value) => m_Sheet.values[nameID] = value;
        public void SetInt(int nameID, int value) => SetFloat(nameID, value);
        public void SetVector(int nameID, Vector4 value) => m_Sheet.values[nameID] = value;
        public void SetVector(string name, Vector4 value) => SetVector(Shader.PropertyToID(name), value);
        public Vector4 GetVector(int nameID) => m_Sheet.Get<Vector4>(nameID);
        public void SetColor(int nameID, Color value) => m_Sheet.values[nameID] = value;
        public void SetTexture(int nameID, Texture value) => m_Sheet.values[nameID] = value;
        public void SetTexture(string name, Texture value) => SetTexture(Shader.PropertyToID(name), value);
        public Texture GetTexture(int nameID) => m_Sheet.Get<Texture>(nameID);
        public void SetVectorArray(int nameID, Vector4[] values) => m_Sheet.values[nameID] = values;
        public void SetVectorArray(int nameID, List<Vector4> values) => m_Sheet.values[nameID] = values.ToArray();
        public void SetVectorArray(string name, Vector4[] values) => SetVectorArray(Shader.PropertyToID(name), values);
    }

    public sealed partial class ComputeShader : Object
    {
        readonly List<string> m_Kernels = new List<string>();
        // Kernels are not compiled here: each name asked for gets the next index.
        public int FindKernel(string name) { int i = m_Kernels.IndexOf(name); if (i < 0) { m_Kernels.Add(name); i = m_Kernels.Count - 1; } return i; }
        internal string KernelName(int k) => k >= 0 && k < m_Kernels.Count ? m_Kernels[k] : "#" + k;
    }

    [Flags] public enum ComputeBufferType { Default = 0, Raw = 1, Append = 2, Counter = 4, Constant = 8, Structured = 16, IndirectArguments = 256 }

    public sealed partial class ComputeBuffer : IDisposable
    {
        internal Array m_Data;
        public ComputeBuffer(int count, int stride) : this(count, stride, ComputeBufferType.Default) { }
        public ComputeBuffer(int count, int stride, ComputeBufferType type) { this.count = count; this.stride = stride; }
        public int count { get; }
        public int stride { get; }
        internal int counterValue;
        public void Release() => m_Data = null;
        public void Dispose() => Release();
        public void SetData(Array data) => m_Data = (Array)data.Clone();
        public void SetData<T>(List<T> data) where T : struct => m_Data = data.ToArray();
        public void GetData(Array data) { if (m_Data != null) Array.Copy(m_Data, data, Math.Min(m_Data.Length, data.Length)); }
        public void SetCounterValue(uint counterValue) => this.counterValue = (int)counterValue;
        public static void CopyCount(ComputeBuffer src, ComputeBuffer dst, int dstOffsetBytes)
        {
            // The count lands only when dst holds a uint or int array from SetData; otherwise
            // nothing is written, while Unity writes it into any buffer at that byte offset.
            if (dst.m_Data is uint[] u) u[dstOffsetBytes / 4] = (uint)src.counterValue;
            else if (dst.m_Data is int[] i) i[dstOffsetBytes / 4] = src.counterValue;
        }
    }
}
