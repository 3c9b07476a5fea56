// Stand-in for Unity's ScriptableRenderContext, culling and drawing settings: only the members this project calls.
// Nothing is drawn: executed buffers and draws go to the FrameLog when submitted; Cull returns the scene's lights and
// renderers as visible; DrawRenderers records the renderers that pass the filter.
using System;
using System.Collections.Generic;
using System.Linq;
using Unity.Collections;

namespace UnityEngine.Rendering
{
    public partial struct ScriptableRenderContext
    {
        static readonly List<string> s_pending = new List<string>();
        static void Rec(string e) => s_pending.Add(e);

        public void ExecuteCommandBuffer(CommandBuffer commandBuffer)
        {
            commandBuffer.Apply();
            Rec($"ExecuteCommandBuffer({commandBuffer.name}) [{commandBuffer.entries.Count}]");
            foreach (var e in commandBuffer.entries) Rec("  " + e);
        }
        /// <summary>
        /// The queue type is ignored and the buffer goes through ExecuteCommandBuffer, unlike
        /// Unity, which schedules it on the chosen asynchronous compute queue.
        /// </summary>
        public void ExecuteCommandBufferAsync(CommandBuffer commandBuffer, ComputeQueueType queueType) => ExecuteCommandBuffer(commandBuffer);
        public void SetupCameraProperties(Camera camera) => Rec($"SetupCameraProperties({camera.name})");
        public void DrawSkybox(Camera camera) => Rec($"DrawSkybox({camera.name})");
        /// <summary>
        /// Counts every shadow-casting renderer that Cull kept, whatever the light index or
        /// splitData, while Unity draws only the casters that the light and split culling let
        /// through.
        /// </summary>
        public void DrawShadows(ref ShadowDrawingSettings settings) => Rec($"DrawShadows(light {settings.lightIndex}, casters {settings.cullingResults.Data.renderers.Count(r => r.shadowCastingMode != ShadowCastingMode.Off)})");
        public void Submit()
        {
            foreach (var e in s_pending) FrameLog.Add(e);
            FrameLog.Add($"Submit [{s_pending.Count}]");
            s_pending.Clear();
        }

        /// <summary>
        /// cullingOptions, shadowDistance and cullingPlaneCount are read by nothing here, while
        /// Unity culls against the camera frustum and honours these settings.
        /// </summary>
        public CullingResults Cull(ref ScriptableCullingParameters parameters)
        {
            uint mask = parameters.cullingMask;
            var d = new CullingResults.Set();
            foreach (var r in Object.FindObjectsOfType<Renderer>())
                if (r.enabled && !r.forceRenderingOff && ((1u << r.gameObject.layer) & mask) != 0) d.renderers.Add(r);
            foreach (var l in Object.FindObjectsOfType<Light>())
                if (l.enabled) d.lights.Add(l);
            foreach (var p in Object.FindObjectsOfType<ReflectionProbe>())
                if (p.enabled) d.probes.Add(p);
            Rec($"Cull({parameters.camera?.name}, mask 0x{mask:X}): {d.renderers.Count} renderers, {d.lights.Count} lights");
            return new CullingResults { m_Data = d };
        }

        /// <summary>
        /// Shader pass tags and sorting criteria only go into the record: renderers come out in
        /// culling order and are not checked for a pass matching a tag, whereas Unity draws only
        /// objects whose shader has such a pass, sorted by the criteria.
        /// </summary>
        public void DrawRenderers(CullingResults cullingResults, ref DrawingSettings drawingSettings, ref FilteringSettings filteringSettings)
        {
            var f = filteringSettings;
            var over = drawingSettings.overrideMaterial;
            var drawn = cullingResults.Data.renderers.Where(r =>
                ((1 << r.gameObject.layer) & f.layerMask) != 0 && (r.renderingLayerMask & f.renderingLayerMask) != 0 &&
                (over != null ? new[] { over } : r.sharedMaterials).Any(m => m != null && m.renderQueue >= f.renderQueueRange.lowerBound && m.renderQueue <= f.renderQueueRange.upperBound));
            Rec($"DrawRenderers({string.Join("|", drawingSettings.tags ?? new List<string>())}, {drawingSettings.sortingSettings.criteria}, queue {f.renderQueueRange.lowerBound}-{f.renderQueueRange.upperBound}, layers 0x{f.layerMask:X}, renderingLayers 0x{f.renderingLayerMask:X}" +
                (drawingSettings.overrideMaterial != null ? ", override " + drawingSettings.overrideMaterial.name : "") + "): " + string.Join(", ", drawn.Select(r => r.name)));
        }
    }

    public enum GizmoSubset { PreImageEffects = 0, PostImageEffects = 1 }
    public enum ComputeQueueType { Default = 0, Background = 1, Urgent = 2 }
    [Flags] public enum CullingOptions { None = 0, ForceEvenIfCameraIsNotActive = 1, OcclusionCull = 2, NeedsLighting = 4, NeedsReflectionProbes = 8, Stereo = 16, DisablePerObjectCulling = 32, ShadowCasters = 64 }

    public partial struct ScriptableCullingParameters
    {
        internal Camera camera;
        public uint cullingMask { get; set; }
        public CullingOptions cullingOptions { get; set; }
        public int cullingPlaneCount { get; set; }
        public bool isOrthographic { get; set; }
        public float shadowDistance { get; set; }
        // Cull keeps every renderer visible, so the planes are not kept.
        public void SetCullingPlane(int index, Plane plane) { }
    }

    public partial struct CullingResults
    {
        internal sealed class Set
        {
            public readonly List<Renderer> renderers = new List<Renderer>();
            public readonly List<Light> lights = new List<Light>();
            public readonly List<ReflectionProbe> probes = new List<ReflectionProbe>();
            public int[] lightIndexMap;
        }
        internal Set m_Data;
        internal Set Data => m_Data ??= new Set();

        public NativeArray<VisibleLight> visibleLights => new NativeArray<VisibleLight>(Data.lights.Select(l => new VisibleLight(l)).ToArray(), Allocator.Temp);
        public NativeArray<VisibleReflectionProbe> visibleReflectionProbes => new NativeArray<VisibleReflectionProbe>(Data.probes.Select(p => new VisibleReflectionProbe { reflectionProbe = p }).ToArray(), Allocator.Temp);
        public NativeArray<int> GetLightIndexMap(Allocator allocator) => new NativeArray<int>(Data.lightIndexMap ?? Enumerable.Range(0, Data.lights.Count).ToArray(), allocator);
        public void SetLightIndexMap(NativeArray<int> lightIndexMap) => Data.lightIndexMap = lightIndexMap.ToArray();

        /// <summary>
        /// lightIndex is ignored: the bounds cover every shadow-casting renderer that Cull kept,
        /// unlike Unity, which gives the bounds of the casters affected by that light.
        /// </summary>
        public bool GetShadowCasterBounds(int lightIndex, out Bounds outBounds)
        {
            outBounds = default;
            bool any = false;
            foreach (var r in Data.renderers)
            {
                if (r.shadowCastingMode == ShadowCastingMode.Off) continue;
                if (any) outBounds.Encapsulate(r.bounds); else outBounds = r.bounds;
                any = true;
            }
            return any;
        }

        // Directional light: view looks along the light, orthographic projection covers the split's sphere.
        public bool ComputeDirectionalShadowMatricesAndCullingPrimitives(int activeLightIndex, int splitIndex, int splitCount, Vector3 splitRatio, int shadowResolution, float shadowNearPlaneOffset, out Matrix4x4 viewMatrix, out Matrix4x4 projMatrix, out ShadowSplitData shadowSplitData)
        {
            // splitIndex, splitCount, splitRatio and shadowResolution are ignored here, so every
            // cascade gets the same sphere around all casters, unlike Unity, which fits each split
            // to its own slice of the camera frustum.
            shadowSplitData = default;
            viewMatrix = projMatrix = Matrix4x4.identity;
            if (activeLightIndex < 0 || activeLightIndex >= Data.lights.Count || !GetShadowCasterBounds(activeLightIndex, out var b)) return false;
            var light = Data.lights[activeLightIndex].transform;
            float radius = b.extents.magnitude;
            var center = b.center;
            shadowSplitData.cullingSphere = new Vector4(center.x, center.y, center.z, radius);
            var eye = center - light.forward * (radius + shadowNearPlaneOffset);
            viewMatrix = Matrix4x4.Scale(new Vector3(1, 1, -1)) * Matrix4x4.TRS(eye, light.rotation, Vector3.one).inverse;
            projMatrix = Matrix4x4.Ortho(-radius, radius, -radius, radius, 0.01f, 2f * radius + shadowNearPlaneOffset);
            return true;
        }
    }

    public partial struct VisibleLight
    {
        internal VisibleLight(Light l)
        {
            light = l; lightType = l.type; range = l.range;
            finalColor = l.color * l.intensity;
            localToWorldMatrix = l.transform.localToWorldMatrix;
        }
        public Light light { get; set; }
        public LightType lightType { get; set; }
        public Color finalColor { get; set; }
        public Matrix4x4 localToWorldMatrix { get; set; }
        public float range { get; set; }
    }

    public partial struct VisibleReflectionProbe
    {
        public ReflectionProbe reflectionProbe { get; set; }
        public Texture texture => reflectionProbe ? reflectionProbe.texture : null;
    }

    public partial struct ShadowSplitData
    {
        public Vector4 cullingSphere { get; set; }
    }

    public partial struct ShadowDrawingSettings
    {
        public ShadowDrawingSettings(CullingResults cullingResults, int lightIndex) : this() { this.cullingResults = cullingResults; this.lightIndex = lightIndex; splitData = default; }
        public CullingResults cullingResults { get; set; }
        public int lightIndex { get; set; }
        public ShadowSplitData splitData { get; set; }
        public bool useRenderingLayerMaskTest { get; set; }
    }

    public partial struct ShaderTagId : IEquatable<ShaderTagId>
    {
        public ShaderTagId(string name) { this.name = name; }
        public string name { get; }
        public bool Equals(ShaderTagId other) => name == other.name;
        public override bool Equals(object o) => o is ShaderTagId t && Equals(t);
        public override int GetHashCode() => name?.GetHashCode() ?? 0;
        public override string ToString() => name;
    }

    public partial struct RenderQueueRange
    {
        public RenderQueueRange(int lowerBound, int upperBound) { this.lowerBound = lowerBound; this.upperBound = upperBound; }
        public int lowerBound { get; set; }
        public int upperBound { get; set; }
        public static RenderQueueRange all => new RenderQueueRange(0, 5000);
        public static RenderQueueRange opaque => new RenderQueueRange(0, 2500);
        public static RenderQueueRange transparent => new RenderQueueRange(2501, 5000);
    }

    public partial struct FilteringSettings
    {
        /// <summary>
        /// excludeMotionVectorObjects is accepted but not kept, unlike Unity, whose
        /// FilteringSettings store it.
        /// </summary>
        public FilteringSettings(RenderQueueRange? renderQueueRange = null, int layerMask = -1, uint renderingLayerMask = uint.MaxValue, int excludeMotionVectorObjects = 0)
        { this.renderQueueRange = renderQueueRange ?? RenderQueueRange.all; this.layerMask = layerMask; this.renderingLayerMask = renderingLayerMask; }
        public RenderQueueRange renderQueueRange { get; set; }
        public int layerMask { get; set; }
        public uint renderingLayerMask { get; set; }
    }

    [Flags] public enum SortingCriteria { None = 0, SortingLayer = 1, RenderQueue = 2, BackToFront = 4, QuantizedFrontToBack = 8, OptimizeStateChanges = 16, CanvasOrder = 32, RendererPriority = 64, CommonOpaque = 59, CommonTransparent = 23 }

    public partial struct SortingSettings
    {
        public SortingSettings(Camera camera) { criteria = SortingCriteria.None; }
        public SortingCriteria criteria { get; set; }
    }

    [Flags] public enum PerObjectData { None = 0, LightProbe = 1, ReflectionProbes = 2, LightProbeProxyVolume = 4, Lightmaps = 8, LightData = 16, MotionVectors = 32, LightIndices = 64, ReflectionProbeData = 128, OcclusionProbe = 256, OcclusionProbeProxyVolume = 512, ShadowMask = 1024 }

    public partial struct DrawingSettings
    {
        internal List<string> tags;
        public DrawingSettings(ShaderTagId shaderPassName, SortingSettings sortingSettings)
        {
            tags = new List<string> { shaderPassName.name };
            this.sortingSettings = sortingSettings;
            overrideMaterial = null; overrideMaterialPassIndex = 0; perObjectData = PerObjectData.None; enableInstancing = false;
        }
        public void SetShaderPassName(int index, ShaderTagId shaderPassName)
        {
            tags ??= new List<string>();
            while (tags.Count <= index) tags.Add("");
            tags[index] = shaderPassName.name;
        }
        public SortingSettings sortingSettings { get; set; }
        public Material overrideMaterial { get; set; }
        public int overrideMaterialPassIndex { get; set; }
        public PerObjectData perObjectData { get; set; }
        public bool enableInstancing { get; set; }
    }
}
