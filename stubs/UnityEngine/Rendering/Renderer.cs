// Stand-in for Unity's renderers (Renderer, MeshRenderer, SkinnedMeshRenderer, LineRenderer, TrailRenderer),
// MeshFilter, Mesh and ParticleSystem: only the members this project calls. They keep what they are given; bounds come
// from the mesh and the Transform; Cull/DrawRenderers read them.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Rendering;

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off = 0, On = 1, TwoSided = 2, ShadowsOnly = 3 }
    public enum ReflectionProbeUsage { Off = 0, BlendProbes = 1, BlendProbesAndSkybox = 2, Simple = 3 }
    public enum LightProbeUsage { Off = 0, BlendProbes = 1, UseProxyVolume = 2, CustomProvided = 4 }
    public enum VertexAttribute { Position = 0, Normal = 1, Tangent = 2, Color = 3, TexCoord0 = 4, TexCoord1 = 5 }
    public enum VertexAttributeFormat { Float32 = 0, Float16 = 1, UNorm8 = 2, SNorm8 = 3, UNorm16 = 4, SNorm16 = 5, UInt8 = 6, SInt8 = 7, UInt16 = 8, SInt16 = 9, UInt32 = 10, SInt32 = 11 }
    public partial struct VertexAttributeDescriptor
    {
        public VertexAttributeDescriptor(VertexAttribute attribute = VertexAttribute.Position, VertexAttributeFormat format = VertexAttributeFormat.Float32, int dimension = 3, int stream = 0)
        { this.attribute = attribute; this.format = format; this.dimension = dimension; this.stream = stream; }
        public VertexAttribute attribute { get; set; }
        public VertexAttributeFormat format { get; set; }
        public int dimension { get; set; }
        public int stream { get; set; }
    }
}

namespace UnityEngine
{
    public enum MeshTopology { Triangles = 0, Quads = 2, Lines = 3, LineStrip = 4, Points = 5 }
    public enum SkinQuality { Auto = 0, Bone1 = 1, Bone2 = 2, Bone4 = 4 }
    public enum SkinWeights { None = 0, OneBone = 1, TwoBones = 2, FourBones = 4, Unlimited = 255 }

    public partial class Renderer : Component
    {
        Material[] m_Materials = new Material[0];
        bool m_Instanced;
        internal MaterialPropertyBlock m_Block;
        public bool enabled { get; set; } = true;
        /// <summary>
        /// Unity's isVisible is true only while some camera sees the renderer; here it is only
        /// enabled, active in the hierarchy and not forced off, with no culling behind it.
        /// </summary>
        public bool isVisible => enabled && gameObject.activeInHierarchy && !forceRenderingOff;
        public bool forceRenderingOff { get; set; }
        public uint renderingLayerMask { get; set; } = 1;
        public ShadowCastingMode shadowCastingMode { get; set; } = ShadowCastingMode.On;
        public bool receiveShadows { get; set; } = true;
        public int sortingOrder { get; set; }
        public int lightmapIndex { get; set; } = -1;
        public Vector4 lightmapScaleOffset { get; set; } = new Vector4(1, 1, 0, 0);
        public ReflectionProbeUsage reflectionProbeUsage { get; set; } = ReflectionProbeUsage.BlendProbes;
        public LightProbeUsage lightProbeUsage { get; set; } = LightProbeUsage.BlendProbes;

        internal virtual Bounds LocalBounds => default;
        public Bounds bounds
        {
            get
            {
                var lb = LocalBounds;
                var m = transform.localToWorldMatrix;
                var b = new Bounds(m.MultiplyPoint(lb.center), Vector3.zero);
                for (int i = 0; i < 8; i++)
                    b.Encapsulate(m.MultiplyPoint(lb.center + Vector3.Scale(lb.extents, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1))));
                return b;
            }
        }

        public Material sharedMaterial { get => m_Materials.Length > 0 ? m_Materials[0] : null; set => sharedMaterials = new[] { value }; }
        public Material[] sharedMaterials { get => (Material[])m_Materials.Clone(); set { m_Materials = value == null ? new Material[0] : (Material[])value.Clone(); m_Instanced = false; } }
        // Like Unity, the first read of material(s) gives this renderer its own copies.
        public Material material { get => materials.FirstOrDefault(); set => sharedMaterial = value; }
        public Material[] materials
        {
            get
            {
                if (!m_Instanced)
                {
                    m_Materials = m_Materials.Select(m => m == null ? null : new Material(m) { name = m.name + " (Instance)" }).ToArray();
                    m_Instanced = true;
                }
                return (Material[])m_Materials.Clone();
            }
            set { sharedMaterials = value; m_Instanced = true; }
        }

        public void SetPropertyBlock(MaterialPropertyBlock properties) { m_Block = null; if (properties != null) (m_Block = new MaterialPropertyBlock()).m_Sheet.CopyFrom(properties.m_Sheet); }
        public void GetPropertyBlock(MaterialPropertyBlock dest)
        {
            dest.Clear();
            if (m_Block != null) dest.m_Sheet.CopyFrom(m_Block.m_Sheet);
        }
        // A clone makes its own material copies on first use, like Unity.
        protected internal override void OnCloned(Object source) => m_Instanced = false;
    }

    public partial class MeshRenderer : Renderer
    {
        internal override Bounds LocalBounds { get { var f = GetComponent<MeshFilter>(); return f && f.sharedMesh ? f.sharedMesh.bounds : default; } }
    }

    public partial class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
        public Transform[] bones { get; set; } = new Transform[0];
        public Transform rootBone { get; set; }
        public SkinQuality quality { get; set; }
        internal override Bounds LocalBounds => sharedMesh ? sharedMesh.bounds : default;
        // No skinning here: the baked mesh is the shared mesh's bind pose.
        public void BakeMesh(Mesh mesh) { if (sharedMesh) mesh.CopyFrom(sharedMesh); }
    }

    public sealed partial class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }

    public sealed partial class ParticleSystemRenderer : Renderer
    {
        public Mesh mesh { get; set; }
        /// <summary>
        /// Unity's particle bounds enclose the live particles; here they are the render mesh's
        /// bounds under the Transform, even when no particles exist.
        /// </summary>
        internal override Bounds LocalBounds => mesh ? mesh.bounds : default;
    }

    public partial class LineRenderer : Renderer
    {
        Vector3[] m_Positions = new Vector3[0];
        public int positionCount { get => m_Positions.Length; set => Array.Resize(ref m_Positions, value); }
        public void SetPosition(int index, Vector3 position) => m_Positions[index] = position;
        protected internal override void OnCloned(Object source) { base.OnCloned(source); m_Positions = (Vector3[])m_Positions.Clone(); }
    }

    public partial class TrailRenderer : Renderer { }

    public sealed partial class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
        /// <summary>
        /// The getter hands back the shared mesh itself; Unity's MeshFilter.mesh makes and keeps a
        /// copy on first read, so edits here reach every user of that mesh.
        /// </summary>
        public Mesh mesh { get => sharedMesh; set => sharedMesh = value; }
    }

    public sealed partial class Mesh : Object
    {
        List<Vector3> m_Vertices = new List<Vector3>();
        List<Color> m_Colors = new List<Color>();
        readonly List<Vector4>[] m_UVs = new List<Vector4>[8];
        List<int[]> m_Indices = new List<int[]>();
        Vector4[] m_Tangents = new Vector4[0];

        public Mesh() { }
        internal void CopyFrom(Mesh o)
        {
            m_Vertices = new List<Vector3>(o.m_Vertices); m_Colors = new List<Color>(o.m_Colors);
            for (int i = 0; i < 8; i++) m_UVs[i] = o.m_UVs[i] == null ? null : new List<Vector4>(o.m_UVs[i]);
            m_Indices = o.m_Indices.Select(a => (int[])a.Clone()).ToList(); m_Tangents = (Vector4[])o.m_Tangents.Clone(); bounds = o.bounds;
        }
        protected internal override void OnCloned(Object source) { m_Vertices = null; m_Colors = null; m_Indices = null; CopyFrom((Mesh)source); }

        public Bounds bounds { get; set; }
        public int vertexCount => m_Vertices.Count;
        public int subMeshCount { get => m_Indices.Count; set { while (m_Indices.Count < value) m_Indices.Add(new int[0]); if (m_Indices.Count > value) m_Indices.RemoveRange(value, m_Indices.Count - value); } }
        public int vertexAttributeCount => 1 + (m_Colors.Count > 0 ? 1 : 0) + (m_Tangents.Length > 0 ? 1 : 0) + m_UVs.Count(u => u != null && u.Count > 0);
        public Vector3[] vertices { get => m_Vertices.ToArray(); set { SetVertices(value.ToList()); } }
        public int[] triangles { get => m_Indices.SelectMany(a => a).ToArray(); set { m_Indices.Clear(); m_Indices.Add((int[])value.Clone()); } }
        public Vector2[] uv { get => (m_UVs[0] ?? new List<Vector4>()).Select(v => new Vector2(v.x, v.y)).ToArray(); set => m_UVs[0] = value.Select(v => new Vector4(v.x, v.y, 0, 0)).ToList(); }
        public Vector4[] tangents { get => (Vector4[])m_Tangents.Clone(); set => m_Tangents = (Vector4[])value.Clone(); }

        public void Clear() { m_Vertices.Clear(); m_Colors.Clear(); m_Indices.Clear(); Array.Clear(m_UVs, 0, 8); m_Tangents = new Vector4[0]; bounds = default; }
        public void SetVertices(List<Vector3> inVertices) { m_Vertices = new List<Vector3>(inVertices); RecalculateBounds(); }
        public void SetVertices(Vector3[] inVertices) => SetVertices(inVertices.ToList());
        public void SetColors(List<Color> inColors) => m_Colors = new List<Color>(inColors);
        public void SetColors(Color[] inColors) => m_Colors = inColors.ToList();
        public void SetUVs(int channel, List<Vector2> uvs) => m_UVs[channel] = uvs.Select(v => new Vector4(v.x, v.y, 0, 0)).ToList();
        public void SetTriangles(List<int> triangles, int submesh) => SetIndices(triangles.ToArray(), MeshTopology.Triangles, submesh);
        /// <summary>
        /// The topology argument is dropped: every submesh is kept as bare indices, where Unity
        /// records its topology per submesh.
        /// </summary>
        public void SetIndices(int[] indices, MeshTopology topology, int submesh)
        {
            // An index past the end grows subMeshCount, with empty index lists in between; Unity
            // rejects an out-of-range submesh with an error.
            if (subMeshCount <= submesh) subMeshCount = submesh + 1;
            m_Indices[submesh] = (int[])indices.Clone();
        }
        public void SetIndices(List<int> indices, MeshTopology topology, int submesh) => SetIndices(indices.ToArray(), topology, submesh);
        public uint GetIndexCount(int submesh) => submesh < m_Indices.Count ? (uint)m_Indices[submesh].Length : 0u;
        void RecalculateBounds()
        {
            if (m_Vertices.Count == 0) { bounds = default; return; }
            var b = new Bounds(m_Vertices[0], Vector3.zero);
            foreach (var v in m_Vertices) b.Encapsulate(v);
            bounds = b;
        }
        /// <summary>
        /// Does nothing: the mesh stays readable even when markNoLongerReadable is true, unlike
        /// Unity, which frees the CPU copy.
        /// </summary>
        public void UploadMeshData(bool markNoLongerReadable) { }
    }

    public enum ParticleSystemCullingMode { Automatic = 0, PauseAndCatchup = 1, Pause = 2, AlwaysSimulate = 3 }

    public sealed partial class ParticleSystem : Component
    {
        public partial struct MainModule
        {
            internal ParticleSystem m_Owner;
            public ParticleSystemCullingMode cullingMode { get => m_Owner.m_CullingMode; set => m_Owner.m_CullingMode = value; }
            public float simulationSpeed { get => m_Owner.m_Speed; set => m_Owner.m_Speed = value; }
            public int maxParticles { get => m_Owner.m_MaxParticles; set => m_Owner.m_MaxParticles = value; }
            public bool loop { get => m_Owner.m_Loop; set => m_Owner.m_Loop = value; }
        }
        public partial struct ShapeModule
        {
            internal ParticleSystem m_Owner;
            public Mesh mesh { get => m_Owner.m_ShapeMesh; set => m_Owner.m_ShapeMesh = value; }
            public bool enabled { get => m_Owner.m_ShapeEnabled; set => m_Owner.m_ShapeEnabled = value; }
        }
        ParticleSystemCullingMode m_CullingMode;
        float m_Speed = 1f;
        int m_MaxParticles = 1000;
        bool m_Loop = true, m_ShapeEnabled = true;
        Mesh m_ShapeMesh;
        public MainModule main => new MainModule { m_Owner = this };
        public ShapeModule shape => new ShapeModule { m_Owner = this };
        // No particles are simulated and nothing asks whether a system plays.
        public void Play(bool withChildren) { }
        public void Pause(bool withChildren) { }
        public void Stop(bool withChildren) { }
    }
}
