/*
 * Groups the LOD settings for mesh loading, CPU-side and GPU-side LOD selection and culling, and a
 * debug switch that turns LOD off. Each nested class is a serialized block edited in the
 * inspector, and Range attributes bound its values. Editor changes go through OnValidate to
 * MarkDirty, which only sets the non-serialized isDirty flag for other code to read.
 */
using System;
using UnityEngine;

namespace SrpEngine
{
    [CreateAssetMenu(menuName = "SrpEngine/LodSetting")]
    public class LodSetting : ScriptableObject, ISetting
    {
        [Tooltip("是否使用GPUDriven，当平台不支持时自动切换到CPU")]
        public bool useGPUDriven = true;
        [Tooltip("加载设置")]
        public LoadSetting loadSetting;
        [Tooltip("CPULOD裁剪")]
        public CpuCullingSetting cpuCullingSetting;
        [Tooltip("GPULOD裁剪")]
        public GpuCullingSetting gpuCullingSetting;
        [Tooltip("用于开发调试的选项")]
        public LodAnalyze analyze;

        [Serializable]
        public class LoadSetting
        {
            /// <summary>
            /// The tooltip treats 0 as no limit; the default of 5 allows at most five mesh loads in
            /// one frame.
            /// </summary>
            [Tooltip("一帧最多加载多少个Mesh(0表示为无上限)"), Range(0, 100)]
            public int loadMeshPerFrame = 5;
            [Tooltip("异步加载线程数量"), Range(1, 16)]
            public int asyncLoadThreadCount = 5;
            /// <summary>
            /// The tooltip treats -1 as keeping meshes resident; any other value is a cache time in
            /// seconds, 120 by default.
            /// </summary>
            [Tooltip("Mesh缓存多少秒(-1表示常驻)"), Range(-1, 600)]
            public int cacheTime = 120;
        }

        [Serializable]
        public class CpuCullingSetting
        {
            /// <summary>
            /// The range is -3 to 3, and the default of 0 applies no offset to the chosen LOD
            /// level.
            /// </summary>
            [Tooltip("LOD偏移值"), Range(-3, 3)]
            public int levelOffset;
            [Tooltip("延迟几帧开启一个新Job"), Range(0, 60)]
            public int jobDelayFrame ;
            [Tooltip("投影面积大小系数, 在根据屏幕大小计算LOD时使用的系数，该值越大将越容易取到更粗糙的模型"), Range(0.1f, 10)]
            public float screenSizeMulFactor = 1.0f;
            [Tooltip("投影面积裁剪系数，在计算尺寸裁剪剔除时使用的系数，该值越小将越容易被剔除"), Range(1f, 100)]
            public float cullMulFactor = 1.0f;
            [Tooltip("一帧最多更新多少个物体(0表示为无上限)"), Range(0, 1000)]
            public int updateSceneObjPerFrame = 50;
            [Tooltip("使用lod模型的最低距离(低于这个距离强制使用高模)"), Range(0,200)]
            public float minDistance = 25;
        }

        [Serializable]
        public class GpuCullingSetting
        {
            [Tooltip("用于裁剪ComputeShader")]
            public ComputeShader cullingShader;
            [Tooltip("投影面积大小系数, 在根据屏幕大小计算LOD时使用的系数，该值越大将越容易取到更粗糙的模型"), Range(0.1f, 10)]
            public float screenSizeMulFactor = 1.0f;
            [Tooltip("投影面积裁剪系数，在计算尺寸裁剪剔除时使用的系数，该值越小将越容易被剔除"), Range(1f, 100)]
            public float cullMulFactor = 1.0f;
            /// <summary>
            /// Per the tooltip, renderers beyond this distance get the ForwardMid rendering layer
            /// mask; this only helps when useForwardMidLod is on in the optimize settings.
            /// </summary>
            [Tooltip("当物体超过该距离时, 将会把Render的RenderLayerMask设为ForwardMid。结合管线开启ForwardMid优化后，将会应用ForwardMid的ShaderPasss，当场景或Shader复杂时将有效提升GPU性能"), Range(0f, 500f)]
            public float shaderMidLodDistance = 100;
            [Tooltip("ShaderMid面积大小系数, 在根据屏幕大小计算ShaderMid时使用的系数，该值越大将越容易使用到MidShader。注意基数使用的是CullingSize"), Range(0.1f, 50)]
            public float shaderMidLodScreenSizeMulFactor = 1.0f;
            [Tooltip("阴影投射面积大小系数, 在根据屏幕大小投射物体时使用的系数，该值越大将越不参与投射，基于越小的物体越不需要参与投射的理念。注意基数使用的是CullingSize"), Range(0.1f, 50)]
            public float shadowCasterScreenSizeMulFactor = 1.0f;
            /// <summary>
            /// One loop iteration counts as a cost of 1; a lower budget spreads the same work over
            /// more frames.
            /// </summary>
            [Tooltip("每帧的执行预算，假设for一次为开销1, 值越小占用CPU越小，但相应数据更新更慢")]
            public int budgetPerFrame = 10000;
            [Tooltip("使用lod模型的最低距离(低于这个距离强制使用高模)"), Range(0, 200)]
            public float minDistance = 25;
        }

        [Serializable]
        public class LodAnalyze
        {
            [Tooltip("是否关掉LOD")]
            public bool off;
        }

        [NonSerialized]
        public bool isDirty;
        public void OnValidate()
        {
            MarkDirty();
        }

        public void MarkDirty()
        {
            isDirty = true;
        }
    }
}
