/*
 * Defines the ModulesSetting asset, which groups serializable configuration for module-level
 * optimizations: bounds culling, effect culling and quality LOD, WebGL effect limits, scene object
 * culling, actor LOD and dynamic resolution. Editing the asset in the inspector runs OnValidate,
 * which raises non-serialized dirty flags on the effect and actor sections. Effects reads and
 * clears the effect flag on its next main-camera render and restarts its work with the new values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SrpEngine.Attribute;

namespace SrpEngine.Modules
{
    /// <summary>
    /// 这里放经常更改的资源，减小频繁的Bundle变更
    /// 不添加Distortion
    /// </summary>
    [CreateAssetMenu(menuName = "SrpEngine/ModulesSetting")]
    public class ModulesSetting : ScriptableObject, ISetting
    {
        [Tooltip("包围盒剔除，该剔除不同于管线的Culling系统，只为模块的的Culling服务")]
        public BoundsCullingSetting boundsCPUCulling;
        /// <summary>
        /// Read by Effects for ordering, culling, quality LOD and its per-frame budget.
        /// </summary>
        public EffectSetting effect;
        [Tooltip("WebGL下对特效的优化要求很大，这里单独设置")]
        public WebGLEffectSetting webGLEffect;
        [Tooltip("场景对象包围盒剔除，该剔除服务逻辑层创建的场景对象，例如MoveableObj、FollowUI")]
        public SceneObjBoundsCullingSetting sceneObjBoundsCullingSetting;
        public ActorSetting actorSetting;
        [Tooltip("动态分辨率调整，可以尽可能在玩家不易察觉时进行降分辨率，这将有利于提高GPU性能，节省功耗")]
        public DynamicResoluctionSetting dynamicResoluction;

        public List<string> assetMaskNames;

        /// <summary>
        /// Free-form description edited in a multi-line inspector field.
        /// </summary>
        [TextArea]
        public string desc = "放置各项目组的通用功能模块设置，这些模块一般不处理业务逻辑, 只对性能优化或资源检测负责";

        /// <summary>
        /// Called by Unity after inspector edits, so any change forces the dependent modules to
        /// refresh.
        /// </summary>
        public void OnValidate()
        {
            MarkDirty();
        }

        /// <summary>
        /// Both sections must exist, because their flags are set without a null check.
        /// </summary>
        public void MarkDirty()
        {
            effect.isDirty = true;
            actorSetting.isDirty = true;
        }



        /// <summary>
        /// Entry in EffectSetting.cullings; the whole list reaches effects through the
        /// EffectSetting passed to their culling calls.
        /// </summary>
        [Serializable]
        public class CullingItem
        {
            [Tooltip("资源标记，可在Modules文件中新增配置，该值可用于过滤资源检验策略和性能优化等")]
            [AssetMaskAtrribute]
            public int assetMask = 1;
            [Tooltip("距离摄象机最近多远处开始才裁剪，防止近处被关注的Renderer被Cull掉")]
            public float cullingNear = 30.0f;
            [Tooltip("屏幕占比低于N值将剔除")]
            [Range(0f, 1f)]
            public float screenSizeCulling = 0.1f;
        }

        /// <summary>
        /// 品控LoD
        /// </summary>
        [Serializable]
        public class QualityLodItem
        {
            /// <summary>
            /// Entry in EffectSetting.qualityLods, which reaches effects through UpdateQualityLod
            /// together with the camera culling position.
            /// </summary>
            [Tooltip("距离摄象机最多远处开始使用Quality")]
            public float distance = 0;
            [Tooltip("使用哪种品控")]
            public SRPQualityLevel QualityLevel;

            [Tooltip("资源标记，可在Modules文件中新增配置，该值可用于过滤资源检验策略和性能优化等")]
            [AssetMaskAtrribute]
            public int assetMask = 1;
        }

        /// <summary>
        /// Serializable group for the modules' CPU bounds culling switch and its per-frame budget.
        /// </summary>
        [Serializable]
        public class BoundsCullingSetting
        {
            [Tooltip("是否使用包围盒的CPU裁剪")]
            public bool useBoundsCpuCulling = true;
            [Tooltip("每帧的执行预算，假设for一次为开销1, 值越小占用CPU越小，但相应数据更新更慢")]
            public int budgetPerFrame = 10000;
        }


        [Serializable]
        public class EffectSetting
        {
            /// <summary>
            /// Not serialized, so it is false whenever the asset loads; MarkDirty sets it, and
            /// Effects clears it after restarting its walk from slot 0.
            /// </summary>
            [NonSerialized]
            public bool isDirty = false; // 只有在编辑状态下，才可将它设为True

            [Tooltip("是否对特效重新排序，排序将增大动态合批效率")]
            public bool useOrder = false;
            /// <summary>
            /// Turning this off while the dirty flag is set makes Effects call
            /// TryDisableScreenSizeCulling on every registered effect.
            /// </summary>
            [Tooltip("是否开启裁剪")]
            public bool useCulling = false;
            /// <summary>
            /// Turning this off while the dirty flag is set makes Effects call TryDisableQualityLod
            /// on every registered effect.
            /// </summary>
            [Tooltip("是否开启品控LOD")]
            public bool useQualityLod = false;
            /// <summary>
            /// Becomes the cost allowance Effects spends per main-camera frame; a value of 0 or
            /// less still processes one active effect per frame, because the check follows the
            /// work.
            /// </summary>
            [Tooltip("特效系统的执行预算，假设for一次为开销1, 值越小占用CPU越小，但相应数据更新更慢")]
            public int budgetPerFrame = 10000;
            [Tooltip("裁剪配置")]
            public List<CullingItem> cullings = new List<CullingItem>();
            [Tooltip("品控列表，根据距离切换到不同的LOD级别，该距离必须从大到小")]
            public List<QualityLodItem> qualityLods = new List<QualityLodItem>();
        }

        /// <summary>
        /// Serializable group of WebGL-only effect limits and particle-size culling thresholds.
        /// </summary>
        [Serializable]
        public class WebGLEffectSetting
        {
            [Tooltip("品控偏移值，值越大将越容易取到低品控LOD")]
            [Range(0f, 3f)]
            public int qualityLodBias;

            [Tooltip("是否开启粒子平均大小的裁剪，当粒子低于平均粒子大小时直接裁剪掉")]
            public bool useParticleAvageSizeCulling= false;
            [Tooltip("是否使用动态模拟速度")]
            public bool useDynaimcSimulationSpeed = false;
            [Tooltip("最大的循环粒子特效，循环粒子特效一般是玩家比较关注，一般不适宜直接效失")]
            public int maxLoopParticleCount = 100;
            [Tooltip("最大的一次性粒子特效")]
            public int maxParticleCount = 1000;

            [Tooltip("粒子数超过N个才开启粒子平均大小的裁剪")]
            public int avageSizeCountLimit = 3;
            [Tooltip("粒子大小低于N才参与计算平均值，有些面积太大导致avage不能得到真实体现")]
            public int avageSizeCalceSizeLimit = 20;
            [Tooltip("粒子大小的裁剪的平均比率，低于平均粒子大小比率，值越大越容易被裁掉")]
            [Range(0f, 1f)]
            public float avageSizePercent = 1.0f;
        }

        [Serializable]
        public class SceneObjBoundsCullingSetting
        {
            [Tooltip("是否使用包围盒裁剪")]
            public bool useBoundsCulling = true;
            [Tooltip("每帧的执行预算，假设for一次为开销1, 值越小占用CPU越小，但相应数据更新更慢")]
            public int budgetPerFrame = 10000;
        }

        [Serializable]
        public class ActorSetting
        {
            /// <summary>
            /// Set by MarkDirty together with the effect flag.
            /// </summary>
            [NonSerialized]
            public bool isDirty = false; // 只有在编辑状态下，才可将它设为True

            [Tooltip("Low:强制低模")]
            public ActorLodFlag flag;
            [Tooltip("是否开启Actor Lod")]
            public bool useActorLod = true;
            [Tooltip("屏幕尺寸系数，值越大越容易触发lod")]
            [Range(0.1f, 10f)]
            public float screenSizeFactor = 1f;
            [Tooltip("摄像机距离多远才开始计算屏幕尺寸")]
            [Range(0f, 100f)]
            public float minDistance = 10f;
            [Tooltip("每帧的执行预算，假设for一次为开销1, 值越小占用CPU越小，但相应数据更新更慢")]
            public int budgetPerFrame = 1000;

            /// <summary>
            /// Auto is 0, so a newly created section defaults to automatic LOD.
            /// </summary>
            public enum ActorLodFlag
            {
                Auto = 0,
                Low,
            }

        }

        /// <summary>
        /// Serializable group for dynamic resolution; the Range attributes bound each value in the
        /// inspector.
        /// </summary>
        [Serializable]
        public class DynamicResoluctionSetting
        {
            [Tooltip("是否开启动态分辨率功能")]
            public bool useDynaimcResoluction = false;
            [Tooltip("是否允许在镜头移动时自动降低分辨率")]
            public bool useAutoScaleInCameraMove = false;
            [Tooltip("自动降低分辨率在大小")]
            [Range(0.5f, 1f)]
            public float autoScaleMin = 0.7f;
            [Tooltip("自动降低分辨率速度")]
            [Range(0f, 0.1f)]
            public float autoScaleSpeed = 0.01f;
            [Tooltip("自动恢复分辨率在大小")]
            [Range(0f, 0.1f)]
            public float autoResumeSpeed = 0.1f;
        }
    }
}
