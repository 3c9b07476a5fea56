/*
 * Holds the state one pipeline instance carries across frames and cameras: settings derived from
 * the pipeline asset, per-camera values cleared at the start of each camera render, and a cache of
 * materials shared by all passes. The asset is given to the constructor, and AssemblySetting
 * derives the runtime settings from it. OnMonitorRenderBegin and OnCameraRenderBegin clear
 * per-frame and per-camera values, and OnPipelineDispose destroys the cached materials. Passes
 * read their settings and the current camera from the same instance, so a value written by one
 * step is seen by every later step of that camera render.
 */
using Nirvana;
using System.Collections.Generic;
using Unity.Collections;
using Unity.Mathematics;
using UnityEngine;
using UnityEngine.Rendering;

namespace SrpEngine
{
    public class PipelineContext
    {
        /// <summary>
        /// 每帧渲染的计数器（只有自建管线才有该计数器）
        /// </summary>
        public int cameraRenderIndex = -1;
        /// <summary>
        /// 管线设置(编辑器赋值，说明该管线的所有全局设置值)
        /// </summary>
        public CaldadexRenderPipelineAsset setting = null;
        /// <summary>
        /// 全局资源(编辑器赋值，说明该管线全局资源集合)
        /// </summary>
        public PipelineResources resources;
        /// <summary>
        /// 用户自定义资源(编辑器赋值，说明该管线全局用户自定义资源集合)
        /// </summary>
        public BasePipelineResources userResources;

        public Components.Control.SrpFeaturesProfile srpFeaturesSettings;
        /// <summary>
        /// 特性开关设置（需要运行时计算管线特性是否开闭）
        /// </summary>
        public FeaturesSettings featuresSetting = null;
        /// <summary>
        /// 地形设置
        /// </summary>
        public TerrainSetting terrainSetting = null;
        /// <summary>
        /// 集群渲染设置（需要运行时计算该相机是否可以开启集群设置）
        /// </summary>
        public ClusterSetting clusterSetting = null;
        /// <summary>
        /// 裁剪设置数据
        /// </summary>
        public Culling.CullingSetting cullingSetting = null;
        /// <summary>
        /// 模型渲染设置（需要运行时计算，根据模型工程根据水位线）
        /// </summary>
        public Modules.ModulesSetting modulesSetting = null;
        /// <summary>
        /// lod设置（需要运行时计算）
        /// </summary>
        public LodSetting lodSetting = null;
        /// <summary>
        /// 全局画质设置
        /// </summary>
        public PipelineQualitySetting quality = null;
        /// <summary>
        /// 优化设置（需要运行时计算，根据全局设置和设备类型得出）
        /// </summary>
        public PipelineOptimizeSetting optimize = null;
        /// <summary>
        /// 后处理设置（需要运行时计算，根据全局设置和设备类型得出）
        /// </summary>
        public PipelinePostProcessingSetting postProcessing = null;
        /// <summary>
        /// 阴影设置
        /// </summary>
        public PipelineShadowSetting shadowSetting = null;
        /// <summary>
        /// (运行时计算，预留)
        /// </summary>
        public PipelineAnalyzeSetting analyzeSetting = null;

        /// <summary>
        /// 需要执行的渲染特性（运行时计算）
        /// </summary>
        public List<BaseScriptableRender> renderFeatures = null;
        /// <summary>
        /// DepthMap渲染选项（运行时计算）
        /// </summary>
        public CaldadexRenderPipelineAsset.DepthMapOption depthMapOption;
        /// <summary>
        /// gpu驱动模式开关（运行时计算）
        /// </summary>
        public GPUDrivenFlag gpuDrivenFlag;

        /// <summary>
        /// 缓存该帧管线上下文，方便单个函数调用时使用（需要运行时计算）
        /// </summary>
        public ScriptableRenderContext context;
        /// <summary>
        /// 当前相机（需要运行时计算）
        /// </summary>
        public Camera camera;
        /// <summary>
        /// （相机标签，用于确定相机类别在UI逻辑，cutscene等逻辑不同可能会提前退出操作）
        /// </summary>
        public CameraTag cameraTag = CameraTag.None;
        /// <summary>
        /// （提供外部管线需要判断该组相机是否主场景相机）
        /// </summary>
        public bool isMainCamera = false;
        /// <summary>
        /// 是否关卡编辑摄相机（需要运行时计算，辅助逻辑开启）
        /// </summary>
        public bool isEditModeCamera = false;
        /// <summary>
        /// 是否ui相机（需要运行时计算，辅助逻辑开启）
        /// </summary>
        public bool isUIcamera = false;
        /// <summary>
        /// 是否编辑器ui相机（需要运行时计算，辅助逻辑开启）
        /// </summary>
        public bool isUISceneCamera = false;
        /// <summary>
        /// 收集的只规避灯光信息，给集群渲染使用（运行时需要引擎接口计算）
        /// </summary>
        public NativeArray<VisibleLight> visibleLights;
        /// <summary>
        /// 0代表无主灯，大于等于0表示有主灯（需要运行时计算，管线特性依赖该参数）
        /// </summary>
        public int mainLightIndex;
        /// <summary>
        /// 0代表无附加灯，大于0有附加灯（需要运行时计算，管线特性依赖该参数）
        /// </summary>
        public int additionalLightCount = 0;
        /// <summary>
        /// 剪裁结果（需要运行时计算，渲染命令消耗性能的关键）
        /// </summary>
        public CullingResults cullingResults = new CullingResults();
        /// <summary>
        /// (运行时计算)
        /// </summary>
        public CameraCalcedFlag calcedFlag = CameraCalcedFlag.None;
        /// <summary>
        /// (运行时计算，引擎输入，决定了引擎的渲染逻辑)
        /// </summary>
        public AttributeFlag camerasAttributeFlag;
        /// <summary>
        /// (运行时计算)
        /// </summary>
        public AttributeFlag nextCamerasAttributeFlag;
        /// <summary>
        /// 当前相机渲染标记（运行时计算，渲染过程中确定了相机渲染，延伸渲染等）
        /// </summary>
        public AttributeFlag curCameraAtrributeFlag;
        /// <summary>
        /// （存储上一帧hiz mipmap仅当相机是deffered才有效）
        /// </summary>
        public RenderTexture lastHizMipmap = null;
        /// <summary>
        /// （存储上一帧vp矩阵仅当相机是deffered才有效）
        /// </summary>
        public Matrix4x4 lastVpMatrix;

        /// <summary>
        /// Only the asset is stored; every derived setting stays null until AssemblySetting runs,
        /// so that must happen before any pass reads quality, optimize or postProcessing.
        /// </summary>
        public PipelineContext(CaldadexRenderPipelineAsset asset)
        {
            setting = asset;
        }

        /// <summary>
        /// Sets the counter back to -1 at the start of a frame, before any camera of that frame is
        /// rendered.
        /// </summary>
        public void OnMonitorRenderBegin()
        {
            cameraRenderIndex = -1;
        }

        /// <summary>
        /// Clears what the previous camera left behind: the camera reference, the light results
        /// (main light index -1, no additional lights) and the calculated flags. Per-frame settings
        /// and the material cache are left as they are.
        /// </summary>
        public void OnCameraRenderBegin()
        {
            camera = null;
            mainLightIndex = -1;
            additionalLightCount = 0;

            calcedFlag = CameraCalcedFlag.None;
        }

        /// <summary>
        /// Maps each shader, after runtime or editor substitution, to the one material created for
        /// it. Entries live until OnPipelineDispose, so every pass using the same shader shares one
        /// material and its property values.
        /// </summary>
        private Dictionary<Shader, Material> sharedMaterials = new Dictionary<Shader, Material>();
        public void OnPipelineDispose()
        {
            // Destroys every cached material and empties the map, so a later TryGetSharedMaterial
            // call creates fresh materials instead of returning destroyed objects.
            foreach (var it in sharedMaterials)
            {
                CoreUtils.Destroy(it.Value);
            }
            sharedMaterials.Clear();
            camera = null;
        }

        public void AssemblySetting()
        {
            // GetSetting receives this instance and must leave quality and optimize set, because
            // the next two lines read them without a null check.
            setting.GetSetting(this);

            // The shader quality value is cast straight to the global shader LOD, so its enum
            // values act as LOD numbers.
            Shader.globalMaximumLOD = (int)quality.shaderQuality;
            RenderBufferAction.isEnableOptimize = optimize.useRenderBuffAction;
        }

        /// <summary>
        /// Returns the cached material for a shader, creating it on first request. The shader is
        /// first passed through the runtime/editor substitution, so both the lookup and the
        /// creation use the substituted shader as the key.
        /// </summary>
        public Material TryGetSharedMaterial(Shader shader)
        {
            shader = RenderPipelineUtil.TryUseRuntimeShaderOrEditorShader(shader);
            Material mat;
            if (!sharedMaterials.TryGetValue(shader, out mat))
            {
                mat = CoreUtils.CreateEngineMaterial(shader);
                sharedMaterials.Add(shader, mat);
            }
            return mat;
        }
    }
}
