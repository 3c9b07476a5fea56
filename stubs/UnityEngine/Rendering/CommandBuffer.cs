// Stand-in for Unity's CommandBuffer and RenderTargetIdentifier: only the members this project calls. Each call is
// recorded as a readable entry (name + arguments); executing the buffer also applies the global shader state it sets.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Rendering
{
    public enum BuiltinRenderTextureType { PropertyName = -4, BufferPtr = -3, RenderTexture = -2, BindableTexture = -1, None = 0, CurrentActive = 1, CameraTarget = 2, Depth = 3 }
    public enum RenderBufferLoadAction { Load = 0, Clear = 1, DontCare = 2 }
    public enum RenderBufferStoreAction { Store = 0, Resolve = 1, StoreAndResolve = 2, DontCare = 3 }
    [Flags] public enum CommandBufferExecutionFlags { None = 0, AsyncCompute = 2 }
    public enum TextureDimension { Unknown = -1, None = 0, Any = 1, Tex2D = 2, Tex3D = 3, Cube = 4, Tex2DArray = 5, CubeArray = 6 }

    public partial struct RenderTargetIdentifier : IEquatable<RenderTargetIdentifier>
    {
        readonly BuiltinRenderTextureType m_Type;
        readonly int m_NameID;
        readonly Texture m_Texture;
        public RenderTargetIdentifier(BuiltinRenderTextureType type) { m_Type = type; m_NameID = -1; m_Texture = null; }
        public RenderTargetIdentifier(int nameID) { m_Type = BuiltinRenderTextureType.PropertyName; m_NameID = nameID; m_Texture = null; }
        /// <summary>
        /// Every non-null texture is tagged RenderTexture here. Unity tags a texture that is not a
        /// RenderTexture as BindableTexture, so equality and ToString differ from Unity for such
        /// textures.
        /// </summary>
        public RenderTargetIdentifier(Texture tex) { m_Type = tex == null ? BuiltinRenderTextureType.None : BuiltinRenderTextureType.RenderTexture; m_NameID = -1; m_Texture = tex; }
        public static implicit operator RenderTargetIdentifier(BuiltinRenderTextureType type) => new RenderTargetIdentifier(type);
        public static implicit operator RenderTargetIdentifier(int nameID) => new RenderTargetIdentifier(nameID);
        public static implicit operator RenderTargetIdentifier(Texture tex) => new RenderTargetIdentifier(tex);
        public bool Equals(RenderTargetIdentifier o) => m_Type == o.m_Type && m_NameID == o.m_NameID && ReferenceEquals(m_Texture, o.m_Texture);
        public override bool Equals(object o) => o is RenderTargetIdentifier r && Equals(r);
        public override int GetHashCode() => HashCode.Combine(m_Type, m_NameID, m_Texture);
        public static bool operator ==(RenderTargetIdentifier a, RenderTargetIdentifier b) => a.Equals(b);
        public static bool operator !=(RenderTargetIdentifier a, RenderTargetIdentifier b) => !a.Equals(b);
        public override string ToString() =>
            m_Type == BuiltinRenderTextureType.PropertyName ? Shader.IDToName(m_NameID) : m_Type == BuiltinRenderTextureType.RenderTexture ? "RT " + m_Texture?.name : m_Type.ToString();
    }

    public partial class CommandBuffer : IDisposable
    {
        public readonly List<string> entries = new List<string>();
        internal readonly List<Action> m_Apply = new List<Action>();
        public string name { get; set; } = "";
        public CommandBuffer() { }

        static string F(object a) => a switch
        {
            null => "null",
            string s => s,
            float f => f.ToString("0.###", System.Globalization.CultureInfo.InvariantCulture),
            Object o => o ? o.name : "null",
            Array arr => "[" + arr.Length + "]",
            System.Collections.IList l => "[" + l.Count + "]",
            _ => a.ToString(),
        };
        void Rec(string n, params object[] args) => entries.Add(n + "(" + string.Join(", ", args.Select(F)) + ")");
        static string N(int id) => Shader.IDToName(id);
        void Global(string n, int id, object v) { Rec(n, N(id), v); m_Apply.Add(() => Shader.s_globals.values[id] = v); }

        // Applies what the buffer sets globally; called when the buffer is executed.
        internal void Apply() { foreach (var a in m_Apply) a(); }
        public void Clear() { entries.Clear(); m_Apply.Clear(); }
        /// <summary>
        /// This only empties the entry and apply lists, and the buffer stays usable. In Unity,
        /// Release frees the native buffer.
        /// </summary>
        public void Release() => Clear();
        public void Dispose() => Release();
        public void SetExecutionFlags(CommandBufferExecutionFlags flags) => Rec(nameof(SetExecutionFlags), flags);

        public void SetGlobalFloat(int nameID, float value) => Global(nameof(SetGlobalFloat), nameID, value);
        public void SetGlobalFloat(string name, float value) => SetGlobalFloat(Shader.PropertyToID(name), value);
        public void SetGlobalVector(int nameID, Vector4 value) => Global(nameof(SetGlobalVector), nameID, value);
        public void SetGlobalVector(string name, Vector4 value) => SetGlobalVector(Shader.PropertyToID(name), value);
        public void SetGlobalColor(int nameID, Color value) => Global(nameof(SetGlobalColor), nameID, (Vector4)value);
        public void SetGlobalMatrix(int nameID, Matrix4x4 value) => Global(nameof(SetGlobalMatrix), nameID, value);
        public void SetGlobalMatrix(string name, Matrix4x4 value) => SetGlobalMatrix(Shader.PropertyToID(name), value);
        public void SetGlobalVectorArray(int nameID, Vector4[] values) => Global(nameof(SetGlobalVectorArray), nameID, values.Clone());
        public void SetGlobalVectorArray(int nameID, List<Vector4> values) => Global(nameof(SetGlobalVectorArray), nameID, values.ToArray());
        public void SetGlobalMatrixArray(int nameID, Matrix4x4[] values) => Global(nameof(SetGlobalMatrixArray), nameID, values.Clone());
        public void SetGlobalTexture(int nameID, RenderTargetIdentifier value) => Global(nameof(SetGlobalTexture), nameID, value);
        public void SetGlobalTexture(string name, RenderTargetIdentifier value) => SetGlobalTexture(Shader.PropertyToID(name), value);
        /// <summary>
        /// Offset and size are ignored. The buffer object itself becomes the global value when
        /// Apply runs.
        /// </summary>
        public void SetGlobalConstantBuffer(ComputeBuffer buffer, int nameID, int offset, int size) => Global(nameof(SetGlobalConstantBuffer), nameID, buffer);
        public void EnableShaderKeyword(string keyword) { Rec(nameof(EnableShaderKeyword), keyword); m_Apply.Add(() => Shader.EnableKeyword(keyword)); }
        public void DisableShaderKeyword(string keyword) { Rec(nameof(DisableShaderKeyword), keyword); m_Apply.Add(() => Shader.DisableKeyword(keyword)); }

        /// <summary>
        /// This is only recorded, and no texture is allocated when the buffer executes. Unity
        /// allocates the temporary texture at execution, and ReleaseTemporaryRT frees it.
        /// </summary>
        public void GetTemporaryRT(int nameID, RenderTextureDescriptor desc, FilterMode filter = FilterMode.Point) => Rec(nameof(GetTemporaryRT), N(nameID), desc, filter);
        public void GetTemporaryRT(int nameID, int width, int height, int depthBuffer = 0, FilterMode filter = FilterMode.Point, RenderTextureFormat format = RenderTextureFormat.Default) =>
            GetTemporaryRT(nameID, new RenderTextureDescriptor(width, height, format, depthBuffer), filter);
        public void ReleaseTemporaryRT(int nameID) => Rec(nameof(ReleaseTemporaryRT), N(nameID));

        /// <summary>
        /// The render target, viewport, scissor, culling and blit calls only add an entry and
        /// change nothing when Apply runs. Unity executes them on the GPU.
        /// </summary>
        public void SetRenderTarget(RenderTargetIdentifier rt) => Rec(nameof(SetRenderTarget), rt);
        public void SetRenderTarget(RenderTargetIdentifier rt, int mipLevel) => Rec(nameof(SetRenderTarget), rt, "mip" + mipLevel);
        public void SetRenderTarget(RenderTargetIdentifier rt, RenderBufferLoadAction loadAction, RenderBufferStoreAction storeAction) => Rec(nameof(SetRenderTarget), rt, loadAction, storeAction);
        public void SetRenderTarget(RenderTargetIdentifier rt, RenderBufferLoadAction colorLoadAction, RenderBufferStoreAction colorStoreAction, RenderBufferLoadAction depthLoadAction, RenderBufferStoreAction depthStoreAction) =>
            Rec(nameof(SetRenderTarget), rt, colorLoadAction, colorStoreAction, depthLoadAction, depthStoreAction);
        public void SetRenderTarget(RenderTargetIdentifier color, RenderTargetIdentifier depth) => Rec(nameof(SetRenderTarget), color, depth);
        public void SetRenderTarget(RenderTargetIdentifier color, RenderBufferLoadAction colorLoadAction, RenderBufferStoreAction colorStoreAction, RenderTargetIdentifier depth, RenderBufferLoadAction depthLoadAction, RenderBufferStoreAction depthStoreAction) =>
            Rec(nameof(SetRenderTarget), color, colorLoadAction, colorStoreAction, depth, depthLoadAction, depthStoreAction);
        /// <summary>
        /// The depth value is neither recorded nor used. Unity clears the depth buffer to this
        /// value.
        /// </summary>
        public void ClearRenderTarget(bool clearDepth, bool clearColor, Color backgroundColor, float depth = 1f) => Rec(nameof(ClearRenderTarget), clearDepth, clearColor, backgroundColor);
        public void SetViewport(Rect pixelRect) => Rec(nameof(SetViewport), pixelRect);
        public void EnableScissorRect(Rect scissor) => Rec(nameof(EnableScissorRect), scissor);
        public void DisableScissorRect() => Rec(nameof(DisableScissorRect));
        /// <summary>
        /// Both matrices are discarded and only the placeholder names are recorded. Unity sets the
        /// view and projection matrices for later draws.
        /// </summary>
        public void SetViewProjectionMatrices(Matrix4x4 view, Matrix4x4 proj) => Rec(nameof(SetViewProjectionMatrices), "view", "proj");
        public void SetInvertCulling(bool invertCulling) => Rec(nameof(SetInvertCulling), invertCulling);

        public void Blit(RenderTargetIdentifier source, RenderTargetIdentifier dest) => Rec(nameof(Blit), source, dest);
        public void Blit(RenderTargetIdentifier source, RenderTargetIdentifier dest, Material mat) => Rec(nameof(Blit), source, dest, mat);
        public void Blit(RenderTargetIdentifier source, RenderTargetIdentifier dest, Material mat, int pass) => Rec(nameof(Blit), source, dest, mat, pass);
        /// <summary>
        /// The matrix and property block are ignored, and no mesh is drawn. The same holds for the
        /// matrices, submesh index and properties of DrawMeshInstanced.
        /// </summary>
        public void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material, int submeshIndex = 0, int shaderPass = -1, MaterialPropertyBlock properties = null) =>
            Rec(nameof(DrawMesh), mesh, material, submeshIndex, shaderPass);
        public void DrawMeshInstanced(Mesh mesh, int submeshIndex, Material material, int shaderPass, Matrix4x4[] matrices, int count, MaterialPropertyBlock properties) =>
            Rec(nameof(DrawMeshInstanced), mesh, material, shaderPass, count);

        public void SetComputeIntParam(ComputeShader computeShader, int nameID, int val) => Rec(nameof(SetComputeIntParam), computeShader, N(nameID), val);
        public void SetComputeVectorParam(ComputeShader computeShader, int nameID, Vector4 val) => Rec(nameof(SetComputeVectorParam), computeShader, N(nameID), val);
        public void SetComputeVectorArrayParam(ComputeShader computeShader, int nameID, Vector4[] values) => Rec(nameof(SetComputeVectorArrayParam), computeShader, N(nameID), values);
        /// <summary>
        /// The matrix value is not recorded and is never passed to the compute shader.
        /// </summary>
        public void SetComputeMatrixParam(ComputeShader computeShader, int nameID, Matrix4x4 val) => Rec(nameof(SetComputeMatrixParam), computeShader, N(nameID));
        public void SetComputeTextureParam(ComputeShader computeShader, int kernelIndex, int nameID, RenderTargetIdentifier rt) => Rec(nameof(SetComputeTextureParam), computeShader, kernelIndex, N(nameID), rt);
        public void SetComputeTextureParam(ComputeShader computeShader, int kernelIndex, string name, RenderTargetIdentifier rt) => SetComputeTextureParam(computeShader, kernelIndex, Shader.PropertyToID(name), rt);
        public void SetComputeTextureParam(ComputeShader computeShader, int kernelIndex, int nameID, RenderTargetIdentifier rt, int mipLevel) => Rec(nameof(SetComputeTextureParam), computeShader, kernelIndex, N(nameID), rt, "mip" + mipLevel);
        public void SetComputeBufferParam(ComputeShader computeShader, int kernelIndex, int nameID, ComputeBuffer buffer) => Rec(nameof(SetComputeBufferParam), computeShader, kernelIndex, N(nameID), buffer);
        public void DispatchCompute(ComputeShader computeShader, int kernelIndex, int threadGroupsX, int threadGroupsY, int threadGroupsZ) =>
            Rec(nameof(DispatchCompute), computeShader, computeShader?.KernelName(kernelIndex), threadGroupsX, threadGroupsY, threadGroupsZ);
        public void RequestAsyncReadback(ComputeBuffer src, Action<AsyncGPUReadbackRequest> callback)
        {
            Rec(nameof(RequestAsyncReadback), src);
            m_Apply.Add(() => AsyncGPUReadback.Request(src, callback));
        }
    }

    public static partial class CommandBufferPool
    {
        static readonly Stack<CommandBuffer> s_Pool = new Stack<CommandBuffer>();
        public static CommandBuffer Get() => Get("");
        public static CommandBuffer Get(string name)
        {
            var cmd = s_Pool.Count > 0 ? s_Pool.Pop() : new CommandBuffer();
            cmd.name = name;
            return cmd;
        }
        public static void Release(CommandBuffer buffer) { buffer.Clear(); s_Pool.Push(buffer); }
    }
}
