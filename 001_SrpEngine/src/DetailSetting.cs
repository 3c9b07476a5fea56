/*
 * Serializable configuration for detail-object rendering. At the top level it chooses between the
 * GPU-driven and CPU paths, with count thresholds. GpuSetting and CpuSetting each hold their own
 * density-culling, size-culling and LOD groups, built from the nested classes below. The class
 * carries only data and inspector attributes and runs no logic of its own.
 */
using UnityEngine;
using System;
using SrpEngine.Attribute;

namespace SrpEngine{
    [System.Serializable]
    public class DetailSetting{

        /// <summary>
        /// The nested-class fields here have no initializer, so an instance created with new in
        /// code holds null for gpuSetting and cpuSetting until they are assigned or filled by
        /// deserialization.
        /// </summary>
        [Tooltip("GPU模式选项")]
        public GpuSetting gpuSetting;

        [Tooltip("CPU模式选项")]
        public CpuSetting cpuSetting;
        
        /// <summary>
        /// DetailAnalyze is a struct, so analyze is copied by value; reading it into a local and
        /// changing off leaves this setting unchanged.
        /// </summary>
        [Tooltip("用于开发调试的选项")]
        public DetailAnalyze analyze;

        /// <summary>
        /// Range only bounds the inspector slider, so values written from code are not clamped to
        /// 0..1024; the field starts at 0.
        /// </summary>
        [Tooltip("使用GPUDriven的数量阀值，当数量较少时使用CPU会更有性能优势。【注意：只在PlayMode中有效果】")]
        [Range(0,1024)]
        public int gpuDrivenThresholdCount;

        [Tooltip("是否使用提前ZPass")]
        public bool usePreZPass;
        
        [Tooltip("是否使用GPUDriven，当平台不支持时自动切换到CPU")]
        public bool useGPUDriven = true;

        [Tooltip("使用GPUInstance的数量阀值，当数量较少时使用SRPBatcher会更有性能优势【注意：只在PlayMode中有效果】")]
        [Range(0,64)]
        public int instaningThresoldCount = 32;
        
        [System.Serializable]
        public class MeshLod{
            
            [Tooltip("是否使用MeshLod")]
            public bool useMeshLod;

            /// <summary>
            /// The attribute supplies the 0..1000 editing range, and the initializer supplies the
            /// 200/300 pair used until an asset overrides it.
            /// </summary>
            [Attribute.MinMaxFloat(0f, 1000.0f, "基于越远越不重要，因此设置不同的距离使用不同的Lod级，大于min使用Lod1，大于max使用lod2")]
            public Attribute.MinMaxFloat cameraDistance = new Attribute.MinMaxFloat(200,300);
        }

        [System.Serializable]
        public class ShaderLod{
            
            [Tooltip("是否使用ShaderLod")]
            public bool useShaderLod;
            
            [Attribute.MinMaxFloat(0f, 1000.0f,  "基于越远越不重要，因此设置不同的距离使用不同的品质来提升性能，ShaderPass名字必须是【Forward_Mid】【Forward_Low】")]
            public Attribute.MinMaxFloat cameraDistance = new Attribute.MinMaxFloat(200,300);
        }

        /// <summary>
        /// DetailLod has the same shape as MeshLod and ShaderLod; GpuSetting uses it as one
        /// combined group, while CpuSetting keeps mesh LOD and shader LOD as two separate groups.
        /// </summary>
        [System.Serializable]
        public class DetailLod{
            
            [Tooltip("是否使用LOD")]
            public bool useLod;
            
            [Attribute.MinMaxFloat(0f, 1000.0f,  "基于越远越不重要，因此设置不同的距离使用不同的Lod级，大于min使用Lod1，大于max使用lod2")]
            public Attribute.MinMaxFloat cameraDistance = new Attribute.MinMaxFloat(200,300);
        }

        [System.Serializable]
        public class DetailDensityCulling{
            
            [Tooltip("是否使用密度裁剪")]
            public bool useDensityCulling;
            
            [Attribute.MinMaxFloat(0f, 500.0f, "Culling 处理的密度裁剪距离")]
            public Attribute.MinMaxFloat distance = new Attribute.MinMaxFloat(32, 256f);

            [Attribute.MinMaxFloat(0f, 1.0f,  "处理裁剪的密度，最小密度和最大密度")]
            public Attribute.MinMaxFloat density = new Attribute.MinMaxFloat(0.2f, 1);
            
            [Tooltip("控制整体密度")]
            [Range(0.1f,1.0f)]
            public float mulDensity = 1.0f;

            [Tooltip("格子的大小, 计算草的密度时是使用格子上的密度作为计算")]
            [Range(1, 16)]
            public int tileSize = 4;
        }

        [System.Serializable]
        public class SizeCulling{
            
            [Tooltip("是否使用Size剔除")]
            public bool useSizeCulling;

            [Tooltip("距离摄象机最近多远处开始才裁剪，防止近处被关注的Renderer被Cull掉")]
            public float cullingNear = 100.0f;
            
            [Tooltip("屏幕占比低于N值将剔除")]
            [Range(0f,.2f)]
            public float screenSizeCulling = 0.01f;
        }

        /// <summary>
        /// GpuSetting and CpuSetting each own separate DetailDensityCulling and SizeCulling fields,
        /// so the two modes are tuned independently.
        /// </summary>
        [System.Serializable]
        public class GpuSetting{

            [Tooltip("用于裁剪的ComputeShader")]
            public ComputeShader cullingShader;

            [Tooltip("密度裁剪设置")]
            public DetailDensityCulling densityCulling;
            
            [Tooltip("投影面积大小裁剪设置")]
            public SizeCulling sizeCulling;
            
            [Tooltip("细节物体的Lod，为了减少DC，合并MeshLod和Shader的LOD")]
            public DetailLod detailLod;
            
            [Tooltip("每一种类型的细节物体的最大数量")]
            [Range(0, 65535)]
            public int maxCount = 65535; // gpu模式下每一个GPUInstance的最大数量
        }

        [System.Serializable]
        public class CpuSetting{

            [Tooltip("密度裁剪设置")]
            public DetailDensityCulling densityCulling;

            [Tooltip("投影面积大小裁剪设置")]
            public SizeCulling sizeCulling;
            
            [Tooltip("MeshLod的设置，管线仅支持最多3个层级")]
            public MeshLod meshLod;

            [Tooltip("ShaderLod的设置, 管线仅支持最多3个层级")]
            public ShaderLod shaderLod;
            
            /// <summary>
            /// With no initializer, maxStrideCost is 0 unless the inspector or a serialized asset
            /// sets it.
            /// </summary>
            [Tooltip("在Job完成后每步处理的最大开销，假设for一次为开销1, 值越小占用CPU越小，但相应数据更新更慢")]
            public int maxStrideCost;

            /// <summary>
            /// HideInInspector only hides the field; as a public field of a Serializable class it
            /// is still serialized with the rest.
            /// </summary>
            [HideInInspector]
            public bool isSync;
        }
        
        [System.Serializable]
        public struct DetailAnalyze{
            
            [Tooltip("关掉所有Pacth的渲染")]
            public bool off;
        }
    }
};
