// Stand-in for Unity's render-pipeline plumbing (RenderPipeline, RenderPipelineAsset, RenderPipelineManager,
// GraphicsSettings) and the player loop's render step; plus the frame log that stands in for the GPU.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Rendering;

namespace UnityEngine.Rendering
{
    // What was executed each frame: command buffers, draws, submits. Tests and the host read it.
    public static partial class FrameLog
    {
        public sealed partial class Frame { public int frame; public readonly List<string> entries = new List<string>(); }
        public static readonly List<Frame> frames = new List<Frame>();
        public static int maxFrames = 300;
        public static Frame current
        {
            get
            {
                int f = PlayerLoop.frameCount;
                if (frames.Count == 0 || frames[frames.Count - 1].frame != f)
                {
                    frames.Add(new Frame { frame = f });
                    if (frames.Count > maxFrames) frames.RemoveAt(0);
                }
                return frames[frames.Count - 1];
            }
        }
        public static void Add(string entry) => current.entries.Add(entry);
        public static IEnumerable<string> All => frames.SelectMany(f => f.entries);
        public static void Clear() => frames.Clear();
        public static string Summary()
        {
            var counts = All.Select(e => e.TrimStart()).Select(e => { int i = e.IndexOfAny(new[] { '(', ' ', ':' }); return i > 0 ? e.Substring(0, i) : e; })
                .GroupBy(n => n).Select(g => g.Key + "=" + g.Count());
            return $"frames={frames.Count} entries={All.Count()} " + string.Join(" ", counts);
        }
    }

    public abstract partial class RenderPipeline
    {
        public bool disposed { get; private set; }
        protected abstract void Render(ScriptableRenderContext context, Camera[] cameras);
        protected virtual void Render(ScriptableRenderContext context, List<Camera> cameras) => Render(context, cameras.ToArray());
        internal void InternalRender(ScriptableRenderContext context, List<Camera> cameras)
        {
            // beginFrameRendering and endFrameRendering are raised here around every Render call;
            // in Unity they fire only when the pipeline itself calls BeginFrameRendering and
            // EndFrameRendering.
            RenderPipelineManager.Raise(true, context, cameras.ToArray());
            Render(context, cameras);
            RenderPipelineManager.Raise(false, context, cameras.ToArray());
        }
        protected static void BeginCameraRendering(ScriptableRenderContext context, Camera camera) => RenderPipelineManager.Raise(true, context, camera);
        protected static void EndCameraRendering(ScriptableRenderContext context, Camera camera) => RenderPipelineManager.Raise(false, context, camera);
        protected virtual void Dispose(bool disposing) { }
        internal void InternalDispose() { if (disposed) return; Dispose(true); disposed = true; }
    }

    public abstract partial class RenderPipelineAsset : ScriptableObject
    {
        protected abstract RenderPipeline CreatePipeline();
        internal RenderPipeline InternalCreatePipeline() => CreatePipeline();
        protected virtual void OnValidate() { }
        public virtual Material defaultMaterial => null;
        public virtual Material defaultParticleMaterial => null;
        public virtual Material defaultTerrainMaterial => null;
        public virtual Material defaultUIMaterial => null;
        public virtual Shader defaultShader => null;
        public virtual Shader terrainDetailGrassShader => null;
        public virtual string[] renderingLayerMaskNames => null;
        public virtual string[] prefixedRenderingLayerMaskNames => null;
    }

    public static partial class RenderPipelineManager
    {
        public static RenderPipeline currentPipeline { get; internal set; }
        internal static RenderPipelineAsset s_asset;
        public static event Action<ScriptableRenderContext, Camera[]> beginFrameRendering, endFrameRendering;
        public static event Action<ScriptableRenderContext, Camera> beginCameraRendering, endCameraRendering;
        internal static void Raise(bool begin, ScriptableRenderContext c, Camera[] cams) => (begin ? beginFrameRendering : endFrameRendering)?.Invoke(c, cams);
        internal static void Raise(bool begin, ScriptableRenderContext c, Camera cam) => (begin ? beginCameraRendering : endCameraRendering)?.Invoke(c, cam);
        internal static void DisposePipeline()
        {
            currentPipeline?.InternalDispose();
            currentPipeline = null;
            s_asset = null;
        }
        internal static void Render(List<Camera> cameras)
        {
            var asset = QualitySettings.renderPipeline ?? GraphicsSettings.renderPipelineAsset;
            if (!ReferenceEquals(asset, s_asset) || currentPipeline == null || currentPipeline.disposed) DisposePipeline();
            // With no pipeline asset, Unity falls back to its built-in renderer; here the frame
            // only logs NoPipeline and nothing is drawn.
            if (asset == null) { FrameLog.Add("NoPipeline"); return; }
            if (currentPipeline == null) { s_asset = asset; currentPipeline = asset.InternalCreatePipeline(); }
            if (currentPipeline == null) return;
            FrameLog.Add("Render(" + string.Join(", ", cameras.Select(c => c.name)) + ")");
            try { currentPipeline.InternalRender(new ScriptableRenderContext(), cameras); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }

    public static partial class GraphicsSettings
    {
        static RenderPipelineAsset s_asset;
        public static RenderPipelineAsset renderPipelineAsset
        {
            get => s_asset;
            set { s_asset = value; if (value == null) RenderPipelineManager.DisposePipeline(); }
        }
        public static bool useScriptableRenderPipelineBatching { get; set; }
        public static bool lightsUseLinearIntensity { get; set; }
    }
}

namespace UnityEngine
{
    public static partial class PlayerLoop
    {
        static partial void RenderFrame()
        {
            RenderPipelineManager.Render(Camera.allCameras.ToList());
        }
    }
}
