/*
 * Serves as the asset that creates CaldadexRenderPipeline and carries its configuration. The
 * pipeline reads the settings through GetSetting. GetSetting copies every configured field into a
 * PipelineContext and rebuilds the registered render features when the asset or an earlier feature
 * is dirty. It then updates the shadow setting with the filled context. MarkDirty triggers that
 * rebuild and also dirties the terrain, cluster, LOD and modules settings; CreatePipeline and
 * OnValidate both call it. The default material and shader getters prefer userResources and fall
 * back to builtinResources. Both layer-name getters fill one shared static array.
 */
using UnityEngine;
using UnityEngine.Rendering;
using System.Collections.Generic;
using SrpEngine.Components.Control;

namespace SrpEngine
{
    [CreateAssetMenu(menuName = "SrpEngine/Pipeline")]
    public class CaldadexRenderPipelineAsset : RenderPipelineAsset
    {
        /// <summary>
        /// GetSetting stores this in the context as depthMapOption; the tooltip on the field below
        /// describes each mode.
        /// </summary>
        public enum DepthMapOption
        {
            Auto,
            PerDraw,
            DelayBlit
        }

        [SerializeField]
        public SrpEngine.PipelineResources builtinResources = null;

        /// <summary>
        /// Optional; when it is null, every default material and shader getter reads
        /// builtinResources only.
        /// </summary>
        [SerializeField, Tooltip("项目组使用的Resrouces")]
        public SrpEngine.BasePipelineResources userResources = null;

        [SerializeField]
        public SrpFeaturesProfile srpFeaturesSetting = null;

        [SerializeField]
        public FeaturesSettings featuresSetting;

        [SerializeField]
        public bool useSRPBatch = true;

        [SerializeField]
        public TerrainSetting terrainSetting;

        [SerializeField]
        public ClusterSetting clusterSetting;

        [SerializeField]
        public SrpEngine.Culling.CullingSetting cullingSetting;

        [SerializeField]
        public SrpEngine.Modules.ModulesSetting modulesSetting;

        [SerializeField]
        public LodSetting lodSetting;

        [SerializeField]
        public PipelineOptimizeSetting optimizeSetting;

        [SerializeField, Tooltip("当在硬件支持的情况下，勾选后将使用GPUDriven的渲染管线"), EnumMulti]
        public GPUDrivenFlag gpuDrivenFlag;

        [SerializeField, Tooltip("Auto: 管线会根据各个Feature提供的AttributeFlag决定是否开启深度图以及以哪种方式实现\nPerDraw: 当实在需要在不透明度物体里直接使用深度图时使用该选项。这直接会让DC翻倍\nDelayBlit: 当渲染完不透明物体时，将会执行深度缓冲拷贝")]
        public DepthMapOption depthmap = DepthMapOption.Auto;

        [SerializeField]
        public PipelineShadowSetting shadow;

        [SerializeField]
        public PipelinePostProcessingSetting postProcessing;

        [SerializeField]
        public PipelineQualitySetting quality;

        [SerializeField]
        public PipelineAnalyzeSetting analyzeSetting;

        /// <summary>
        /// Runs TryAddConfigureFeatures before clearing isDirty so a pending MarkDirty still
        /// triggers one rebuild, and calls shadow.Update last so it sees the fully filled context.
        /// </summary>
        public void GetSetting(PipelineContext pipelineContext)
        {
            pipelineContext.resources = builtinResources;
            pipelineContext.quality = quality;
            pipelineContext.optimize = optimizeSetting;
            pipelineContext.postProcessing = postProcessing;
            pipelineContext.featuresSetting = featuresSetting;
            pipelineContext.srpFeaturesSettings = srpFeaturesSetting;

            pipelineContext.terrainSetting = terrainSetting;
            pipelineContext.clusterSetting = clusterSetting;
            pipelineContext.cullingSetting = cullingSetting;
            pipelineContext.modulesSetting = modulesSetting;
            pipelineContext.lodSetting = lodSetting;
            pipelineContext.depthMapOption = depthmap;
            pipelineContext.shadowSetting = shadow;
            pipelineContext.analyzeSetting = analyzeSetting;
            pipelineContext.renderFeatures = renderFeatures;
            pipelineContext.gpuDrivenFlag = gpuDrivenFlag;

            TryAddConfigureFeatures();

            // After this, later calls rebuild nothing until MarkDirty, OnValidate or a previously
            // started feature sets a dirty flag again.
            isDirty = false;

            shadow.Update(pipelineContext);
        }

        [SerializeField]
        public List<BaseScriptableRender> renderFeatures = new List<BaseScriptableRender>();

        /// <summary>
        /// Holds the features started by the last rebuild; they are removed from Features.Instance
        /// before the next rebuild starts the current list.
        /// </summary>
        List<BaseScriptableRender> lastRenderFeautes = new List<BaseScriptableRender>();

        /// <summary>
        /// Starts true so the first GetSetting starts the configured features even if MarkDirty was
        /// never called.
        /// </summary>
        bool isDirty = true;

        /// <summary>
        /// Rebuilds only when isDirty is set or any feature in lastRenderFeautes reports isDirty. A
        /// rebuild removes every previously started feature, then starts and records each non-null
        /// entry of renderFeatures. For example, with renderFeatures [A, null, B] the rebuild
        /// starts A and B, and lastRenderFeautes becomes [A, B]. The features' own isDirty flags
        /// are not cleared here.
        /// </summary>
        private void TryAddConfigureFeatures()
        {
            if (lastRenderFeautes == null)
            {
                return;
            }
            for (int i = 0; i < lastRenderFeautes.Count; i++)
            {
                if (lastRenderFeautes[i].isDirty)
                {
                    isDirty = true;
                }
            }
            if (!isDirty)
                return;

            foreach (var feature in lastRenderFeautes)
            {
                Features.Instance.RemoveFeature(feature);
            }

            lastRenderFeautes.Clear();

            foreach (var feature in renderFeatures)
            {
                if (null != feature)
                {
                    feature.Startup();
                    lastRenderFeautes.Add(feature);
                }
            }
        }

        [Tooltip("是否限制Feature或后处理帧率")]
        public bool enableLimitFrameRate = true;
        [Tooltip("帧率限制缓冲时间")]
        public float resetFrameTime = 0.1f;

       

        /// <summary>
        /// Marks everything dirty so the next GetSetting restarts the render features and the four
        /// sub-settings see a dirty flag.
        /// </summary>
        protected override RenderPipeline CreatePipeline()
        {
            MarkDirty();
            
            return new CaldadexRenderPipeline(this);
        }

        /// <summary>
        /// The user resources win when present and their value is non-null; otherwise the builtin
        /// ones are used. The five getters below follow the same pattern.
        /// </summary>
        public override Material defaultMaterial
        {
            get
            {
                if(null == userResources)
                {
                    return builtinResources.defaultMaterial;
                }
                return userResources.defaultMaterial ?? builtinResources.defaultMaterial;
            }
        }

        public override Material defaultParticleMaterial
        {
            get
            {
                if (null == userResources)
                {
                    return builtinResources.defaultParticleMaterial;
                }
                return userResources.defaultParticleMaterial ?? builtinResources.defaultParticleMaterial;
            }
        }

        public override Material defaultTerrainMaterial
        {
            get 
            { 
                if(null == userResources)
                {
                    return builtinResources.defaultTerrainMaterial;
                }
                return userResources.defaultTerrainMaterial ?? builtinResources.defaultTerrainMaterial;
            }
        }

        public override Material defaultUIMaterial
        {
            get
            {
                if(null == userResources)
                {
                    return builtinResources.defaultUIMaterial;
                }
                return userResources.defaultUIMaterial ?? builtinResources.defaultUIMaterial;
            }
        }


        public override Shader defaultShader 
        {
            get
            {
                if(null == userResources)
                {
                    return builtinResources.defaultShader;
                }
                return userResources.defaultShader ?? builtinResources.defaultShader;
            }
        }

        public override Shader terrainDetailGrassShader
        {
            get 
            { 
                if(null == userResources)
                {
                    return builtinResources.terrainDetailGrassShader;
                }
                return userResources.terrainDetailGrassShader ?? builtinResources.terrainDetailGrassShader;
            }   
        }


        /// <summary>
        /// One 32-entry array shared by every instance of this asset; both layer-name getters fill
        /// and return this same array.
        /// </summary>
        static string[] layerMaskNames = new string[32];
        public override string[] renderingLayerMaskNames
        {
            get
            {
                // Builtin names are written first and user names second, so any entry the user
                // resources write replaces the builtin one.
                builtinResources.GetRenderingLayerMaskNames(layerMaskNames);
                if (null != userResources)
                {
                    userResources.GetRenderingLayerMaskNames(layerMaskNames);
                }

                return layerMaskNames;

            }
        }

        /// <summary>
        /// Returns exactly the same filled array as renderingLayerMaskNames; no prefix is added
        /// here.
        /// </summary>
        public override string[] prefixedRenderingLayerMaskNames
        {
            get
            {
                builtinResources.GetRenderingLayerMaskNames(layerMaskNames);
                if (null != userResources)
                {
                    userResources.GetRenderingLayerMaskNames(layerMaskNames);
                }

                return layerMaskNames;
            }
        }

        /// <summary>
        /// Unity calls this after inspector edits, so a changed field makes the next GetSetting
        /// rebuild the features.
        /// </summary>
        protected override void OnValidate()
        {
            MarkDirty();
        }

        /// <summary>
        /// Only these four sub-settings receive the flag; the shadow, quality and post-processing
        /// settings do not.
        /// </summary>
        public void MarkDirty()
        {
            isDirty = true;
            terrainSetting.MarkDirty();
            clusterSetting.MarkDirty();
            lodSetting.MarkDirty();
            modulesSetting.MarkDirty();
        }
    }
}
