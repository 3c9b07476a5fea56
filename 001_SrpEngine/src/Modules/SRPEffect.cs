/*
 * Turns every renderer in an effect's culling list on or off by combining several independent
 * checks: screen-size visibility, distance-based quality LOD, global quality tiers, average
 * particle size and a forced-off switch. Each renderer carries a bit mask of check results, and a
 * separate mask selects which checks count. Public entry points set bits or consulted checks and
 * then re-evaluate renderers through UpdateRendererActive, CalcIsRendererActive and
 * SetRenderActive, which force renderers off, pause, play or stop particle systems, and keep
 * active counters. Update gates renderers on material readiness and adjusts particle simulation
 * speed. A static helper reads and writes the quality tier bits in renderingLayerMask.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SrpEngine.WebGL;
using SrpEngine.Particle;
using Unity.Mathematics;

namespace SrpEngine.Modules
{
    /// <summary>
    /// 特效特殊设置的组件
    /// 必须挂在特效的Root节点上
    /// </summary>
    [DisallowMultipleComponent]
    public class SRPEffect : MonoBehaviour, IBoundsCullingObserver
    {
        /// <summary>
        /// 资源标记
        /// </summary>
        [Tooltip("资源标记，可在Modules文件中新增配置，该值可用于过滤资源检验策略和性能优化等")]
        [SrpEngine.Attribute.AssetMaskAtrribute]
        public AssetMaskFlag assetMask = AssetMaskFlag.Default;

        /// <summary>
        /// 激活状态，用于效率优化
        /// </summary>
        private enum ActiveState : int
        {
            /// <summary>
            /// None means the component has never been enabled; OnEnable does its one-time setup
            /// only from this state and then switches between Enable and Disable.
            /// </summary>
            None,
            Enable,
            Disable,
        }

        /// <summary>
        /// 该component是否运行状态
        /// </summary>
        private ActiveState activeState = ActiveState.None;
        

        /// <summary>
        /// 裁剪标记
        /// </summary>
        [Tooltip("裁剪标记")]
        [EnumMulti]
        public CullingFlag cullingFlag = CullingFlag.ScreenSize | CullingFlag.QualityLod | CullingFlag.ParticleAvageSize;

        /// <summary>
        /// A value of 0 means CalcCullingSetting's defaultCullingNear is passed to the bounds
        /// service instead.
        /// </summary>
        [Tooltip("距离摄象机最近多远处开始才裁剪，当不为0时将覆盖全局配置")]
        [Range(0.0f, 300.0f)]
        public float cullingNear;

        /// <summary>
        /// A value of 0 means defaultCullingSize is used instead; both fallbacks are chosen per
        /// renderer in TryEnableScreenSizeCulling and TryCalcBounds.
        /// </summary>
        [Tooltip("裁剪的屏幕占比, 当不为0时将覆盖全局配置")]
        [Range(0.0f, 1.0f)]
        public float screenSizeCulling;
        
        public int overdraw = 0;

        /// <summary>
        /// Static and shared by all instances: Awake adds this effect's list length and OnDestroy
        /// subtracts it, so it counts listed renderers of live effects.
        /// </summary>
        public static int totalParticleSystemCount = 0;

        /// <summary>
        /// Static sum of actParticleSystemCount over enabled instances; OnEnable and OnDisable add
        /// or remove the whole instance count, and SetRenderActive moves it by one per renderer
        /// toggle.
        /// </summary>
        public static int totalActParticleSystemCount = 0;

        /// <summary>
        /// Set to the list length on first enable, matching rendereringActives starting all true,
        /// then moved by one whenever a renderer's applied visibility flips.
        /// </summary>
        private int actParticleSystemCount = 0;

        /// <summary>
        /// 默认全局配置
        /// </summary>
        private float defaultCullingNear = 0.0f;
        /// <summary>
        /// Filled by CalcCullingSetting from the first matching global culling entry; if no entry
        /// matches, the previous values (initially 0) remain.
        /// </summary>
        private float defaultCullingSize = 0.0f;

        /// <summary>
        /// 裁剪item
        /// </summary>
        [Serializable]
        public struct RenderCullingItem
        {
            /// <summary>
            /// size is a full extent: it is halved per axis and multiplied by the renderer's
            /// lossyScale to give half extents, e.g. size 2 with scale (1, 2, 1) gives (1, 2, 1).
            /// </summary>
            public Renderer renderer;
            public float size;
        }
        
        /// <summary>
        /// Index i of this list is the key for renderingFlags, rendereringActives,
        /// materialActiveStates and cullingIds, and is the param passed back through
        /// OnCullingInvoke.
        /// </summary>
        public List<RenderCullingItem> cullingRendererList = null;


        /// <summary>
        /// Bounds ids returned by WebGLBoundsCullings, index-aligned with cullingRendererList; null
        /// whenever screen-size culling is torn down.
        /// </summary>
        private List<int> cullingIds = null;


        /// <summary>
        /// 屏幕尺寸占比的相关
        /// </summary>

        private bool isDirtyScreenSizeCulling = false;

        /// <summary>
        /// Root position and scale from the last TryCalcBounds pass; when both are unchanged the
        /// per-renderer bounds updates are skipped.
        /// </summary>
        private Vector3 oldPositionWS = Vector3.zero;

        private Vector3 oldScaleWS = Vector3.zero;

        /// <summary>
        /// Makes UpdateRendererOrder one-shot so the start offset is never added twice to the same
        /// sortingOrder.
        /// </summary>
        private bool isRenderOrdered = false;

        /// <summary>
        /// 根据设定，哪些渲染被关闭，用于效率优化
        /// </summary>
        private SRPQualityLevel qualityLevel = SRPQualityLevel.Perfect;

        /// <summary>
        /// -1 means no override; a value of 0 or more replaces the quality level in
        /// SetOverrideQualityLevel and UpdateQualityLod.
        /// </summary>
        private int overrideQualityLevel = -1;

        /// <summary>
        /// Last level applied by UpdateQualityLod; an unchanged result returns early without
        /// touching any renderer.
        /// </summary>
        private SRPQualityLevel qualityLodLevel = SRPQualityLevel.Perfect;

        
        /// <summary>
        /// These bit values are also the bit positions inside each renderingFlags entry; the
        /// literals 1 &lt;&lt; 1, 1 &lt;&lt; 2 and 1 &lt;&lt; 4 used later are ScreenSize,
        /// QualityLod and ParticleSize.
        /// </summary>
        public enum CalcRenderingFlag : int
        {
            Quality = 1 << 0,
            ScreenSize = 1 << 1,
            QualityLod = 1 << 2,

            /// <summary>
            /// 强行渲染关闭
            /// </summary>
            ForceRenderingOff = 1 << 3,

            ParticleSize = 1 << 4,

        }

        /// <summary>
        /// Inspector mask with its own bit layout, unrelated to CalcRenderingFlag: it only decides
        /// whether screen-size culling, quality LOD and the average size check may run at all.
        /// </summary>
        public enum CullingFlag : int
        {
            ScreenSize = 1 << 0,
            QualityLod = 1 << 1,
            ParticleAvageSize = 1 << 2,
        }

        /// <summary>
        /// Per-renderer result bits: a set bit means that check allows the renderer to show.
        /// Entries start at -1, all bits set, so every check passes until something clears a bit.
        /// </summary>
        private List<int> renderingFlags;
        /// <summary>
        /// Last visibility actually applied to each renderer; starts true and lets SetRenderActive
        /// skip unchanged states.
        /// </summary>
        private List<bool> rendereringActives;

        /// <summary>
        /// Checks currently consulted; a cleared bit in renderingFlags only hides a renderer when
        /// the same bit is set here.
        /// </summary>
        private CalcRenderingFlag usingCalcRenderingFlag;

        /// <summary>
        /// -1 means usingCalcRenderingFlag is used; any other value replaces it entirely, so
        /// DisableOptimizeInUI's 0 makes no check able to hide a renderer.
        /// </summary>
        private int overrideCalcRenderingFlag = -1;

        /// <summary>
        /// 材质状态
        /// </summary>
        private enum MaterialActiveState : int
        {
            /// <summary>
            /// Per-renderer material lifecycle: None or Disable moves to EnableAndLoading or
            /// EnableAndLoaded when the renderer should show, Loading moves to Loaded once the
            /// material can render, and either Enable state moves to Disable when the renderer is
            /// hidden.
            /// </summary>
            None,
            EnableAndLoading,
            EnableAndLoaded,
            Disable,
        }

        /// <summary>
        /// Created lazily from the pool by UpdateMaterialStates; materialAttach comes from
        /// GetComponent in Awake, and when it is absent all material handling is skipped.
        /// </summary>
        private List<MaterialActiveState> materialActiveStates = null;
        private MaterialAttach materialAttach;

        /// <summary>
        /// Set while DisableOptimizeInUI is in effect; keeps simulation speed at 1 and turns off
        /// the far-LOD material disable.
        /// </summary>
        private bool isUsingInUI = false;

        /// <summary>
        /// 加速播放速度效果
        /// </summary>
        private float simulationSpeed = 0.0f;

        private bool hideParticleSystem = false;

        /// <summary>
        /// 是否需要刷新材质可视状态
        /// </summary>
        private bool isNeedUpdateMatActState = true;

        /// <summary>
        /// Registers each listed renderer as an effect renderer and counts them;
        /// cullingRendererList is dereferenced directly here and in OnDestroy.
        /// </summary>
        public void Awake()
        {
            materialAttach = GetComponent<MaterialAttach>();

            totalParticleSystemCount += cullingRendererList.Count;

            if (SystemInfos.GetIsAssetBundle() && SRPEngine.GetPipelineAsset().modulesSetting.webGLEffect.useDynaimcSimulationSpeed)
            {
                simulationSpeed = 1.0f;
            }

            foreach(var item in cullingRendererList)
            {
                Renderers.Add(item.renderer, Renderers.RendererTag.Effect);
            }

            MaterialPropertyBlocks.OnEffectAwake(this);
        }


        /// <summary>
        /// Undoes Awake's registration and counting, unregisters visibility tracking, and leaves
        /// the effect manager.
        /// </summary>
        public void OnDestroy()
        {
            totalParticleSystemCount -= cullingRendererList.Count;
            foreach (var item in cullingRendererList)
            {
                Renderers.Remove(item.renderer);
                RendererVisibles.UnRegister(item.renderer);
            }

            MaterialPropertyBlocks.OnEffectDestroy(this);

            Effects.Instance.OnEffectDestroy(this);
            Effects.Instance.RemoveEffect(this);

            // false removes the bounds entries without re-showing renderers, since the object is
            // going away.
            TryDisableScreenSizeCulling(false);

            // Pooled lists go back to their pools and the fields are nulled so no released list is
            // touched again.
            if (renderingFlags != null)
            {
                ListPool<int>.Release(renderingFlags);
                renderingFlags = null;
            }

            if (rendereringActives != null)
            {
                ListPool<bool>.Release(rendereringActives);
                rendereringActives = null;
            }

            if (materialActiveStates != null)
            {
                ListPool<MaterialActiveState>.Release(materialActiveStates);
                materialActiveStates = null;
            }
        }

        public void OnEnable()
        {
            // The first enable does one-time setup; later enables only add the instance's current
            // active count back to the static total.
            if(activeState == ActiveState.None)
            {
                activeState = ActiveState.Enable;

                // Assumes every renderer starts active, matching rendereringActives being
                // initialised to true.
                actParticleSystemCount = cullingRendererList.Count;
                totalActParticleSystemCount += actParticleSystemCount;

                // Effects carrying the UI mask bit skip manager registration, global quality tiers
                // and the average size check.
                if ((assetMask & AssetMaskFlag.UI) == 0)
                {
                    Effects.Instance.AddEffect(this);
                    SetQualityLevel(SRPEngine.GetPipelineAsset().quality.qualityLevel);
                    CalcPartilceAvageSize();
                }
            }
            else
            {
                activeState = ActiveState.Enable;
                totalActParticleSystemCount += actParticleSystemCount;
            }

            // Marks screen-size culling dirty so the next TryEnableScreenSizeCulling rebuilds the
            // bounds entries for this enable.
            SetDirtyScreenSizeCulling();

            Effects.Instance.OnEffectEnable(this);

            RenderPipelineUtil.TryUseEditorShaderInEditorAbMode(gameObject);

            // Resetting every material state to None makes UpdateMaterialStates re-enable each
            // visible renderer's material as if new.
            isNeedUpdateMatActState = true;
            if(materialActiveStates != null)
            {
                for (int i = 0; i < materialActiveStates.Count; i++)
                {
                    materialActiveStates[i] = MaterialActiveState.None;
                }
            }
        
            // With LOD textures in use, renderers are first forced off for the Material reason;
            // UpdateMaterialStates later switches each one back on once its material can render.
            if(Effects.isUseLodTexture)
            {
                TrySetAllMaterialRenderingOff();
            }
            else
            {
                UpdateMaterialStates();
            }
        }

        public void OnDisable()
        {
            // Bounds are not removed here: the dirty flag makes the next
            // TryEnableScreenSizeCulling see IsCanEnableCulling fail and tear them down.
            activeState = ActiveState.Disable;

            SetDirtyScreenSizeCulling();

            Effects.Instance.OnEffectDisable(this);

            totalActParticleSystemCount -= actParticleSystemCount;
        }

        public bool IsActive()
        {
            return activeState == ActiveState.Enable;
        }

        private void Update()
        {
            // Speed runs before materials each frame; both return immediately when their feature
            // is off or nothing has changed.
            UpdateSimulationSpeed();
            UpdateMaterialStates();
        }


        public void SetDirtyScreenSizeCulling()
        {
            isDirtyScreenSizeCulling = true;
        }

        public int GetActParticleSystemCount()
        {
            return actParticleSystemCount;
        }
    
        /// <summary>
        /// Clears the forced-off state and then sets overrides so that quality is treated as
        /// Perfect and, with a consulted mask of 0, no check can hide a renderer.
        /// </summary>
        public void DisableOptimizeInUI()
        {
            isUsingInUI = true;
            SetForceRendereringOff(false);
            SetOverrideQualityLevel((int)SRPQualityLevel.Perfect);
            SetOverrideCalcRenderingFlag(0);
        }

        /// <summary>
        /// Restores the normal quality level and consulted checks; ForceRenderingOff is not
        /// re-applied here.
        /// </summary>
        public void ResumeOptimizeInUI()
        {
            isUsingInUI = false;
            SetOverrideQualityLevel(-1);
            SetOverrideCalcRenderingFlag(-1);
        }

        /// <summary>
        /// Creates the per-renderer bit lists only once, sized to the list at that moment; every
        /// path that indexes renderingFlags calls this first.
        /// </summary>
        public void TryCreateRenderingFlags()
        {
            if(renderingFlags != null || cullingRendererList == null)
            {
                return;
            }

            renderingFlags = ListPool<int>.Get();
            rendereringActives = ListPool<bool>.Get();

            for (int i = 0; i < cullingRendererList.Count; i++)
            {
                renderingFlags.Add(-1);
                rendereringActives.Add(true);
            }
        }

        /// <summary>
        /// Any override change re-evaluates every renderer, since the consulted mask decides which
        /// stored bits count.
        /// </summary>
        public void SetOverrideCalcRenderingFlag(int overrideCalcRenderingFlag)
        {
            if(this.overrideCalcRenderingFlag == overrideCalcRenderingFlag)
            {
                return;
            }

            this.overrideCalcRenderingFlag = overrideCalcRenderingFlag;

            TryCreateRenderingFlags();

            for (int i = 0; i < cullingRendererList.Count; i++)
            {
                UpdateRendererActive(i, cullingRendererList[i].renderer);
            }
        }

        /// <summary>
        /// 设置单个强制质量level
        /// </summary>
        /// <param name="overrideQualityLevel"></param>
        public void SetOverrideQualityLevel(int overrideQualityLevel)
        {
            if(this.overrideQualityLevel == overrideQualityLevel)
            {
                return;
            }

            this.overrideQualityLevel = overrideQualityLevel;
            if(this.overrideQualityLevel == (int)this.qualityLevel)
            {
                return;
            }
            
            TryCreateRenderingFlags();
            // The Quality check becomes consulted from here on, and the per-renderer Quality bits
            // are rewritten for the chosen level.
            usingCalcRenderingFlag |= CalcRenderingFlag.Quality;

            var qualityLevel = overrideQualityLevel >= 0 ? (SRPQualityLevel)overrideQualityLevel : this.qualityLevel;

            CalcRenderersQualityActive(qualityLevel, CalcRenderingFlag.Quality);
        }

        /// <summary>
        /// Only renderers that have a ParticleSystem component are hidden by this switch; the check
        /// happens in UpdateRendererActive.
        /// </summary>
        public void SetHideParticleSystem(bool hideParticleSystem)
        {
            if (this.hideParticleSystem != hideParticleSystem)
            {
                this.hideParticleSystem = hideParticleSystem;

                TryCreateRenderingFlags();

                for (int i = 0; i < cullingRendererList.Count; i++)
                {
                    UpdateRendererActive(i, cullingRendererList[i].renderer);
                }
            }
        }

        /// <summary>
        /// The consulted bit is stored even while the component is not enabled, but renderers are
        /// only re-evaluated while enabled. The check has no per-renderer result: when consulted it
        /// hides every renderer.
        /// </summary>
        public void SetForceRendereringOff(bool forceRendereringOff)
        {
            if (forceRendereringOff)
            {
                usingCalcRenderingFlag |= CalcRenderingFlag.ForceRenderingOff;
            }
            else
            {
                usingCalcRenderingFlag &= ~CalcRenderingFlag.ForceRenderingOff;
            }

            if(activeState != ActiveState.Enable)
            {
                return;
            }

            TryCreateRenderingFlags();

            for (int i = 0; i < cullingRendererList.Count; i++)
            {
                var renderer = cullingRendererList[i].renderer;
                if (null == renderer)
                {
                    continue;
                }

                UpdateRendererActive(i, renderer);
            }
        }

        /// <summary>
        /// 计算平均粒子尺寸，用于粒子混合体检验
        /// </summary>
        public void CalcPartilceAvageSize()
        {
            if ((cullingFlag & CullingFlag.ParticleAvageSize) == 0)
            {
                return;
            }

            var effectSetting = SRPEngine.GetPipelineAsset().modulesSetting.webGLEffect;
            // The check runs only when the list has more entries than avageSizeCountLimit; with 4
            // renderers and a limit of 4 it is skipped.
            if (!effectSetting.useParticleAvageSizeCulling || cullingRendererList.Count <= 0 || cullingRendererList.Count <= effectSetting.avageSizeCountLimit)
            {
                return;
            }

            float totalSize = 0;
            int totalSizeValidCount = 0;
            for (int i = 0; i < cullingRendererList.Count; i++)
            {
                if(cullingRendererList[i].size < effectSetting.avageSizeCalceSizeLimit)
                {
                    totalSize += cullingRendererList[i].size;
                    totalSizeValidCount++;
                }
            }

            // If every size is at or above the size limit there is no average, and nothing is
            // consulted or changed.
            if(totalSizeValidCount <= 0)
            {
                return;
            }

            float avageSize = totalSize / totalSizeValidCount;

            TryCreateRenderingFlags();
            usingCalcRenderingFlag |= CalcRenderingFlag.ParticleSize;

            float limitSize = avageSize * effectSetting.avageSizePercent;
            for (int i = 0; i < cullingRendererList.Count; i++)
            {
                if (cullingRendererList[i].size < limitSize)
                {
                    // Bit 1 << 4 is the ParticleSize bit: cleared below the limit and set
                    // otherwise, so re-running the check can also re-show renderers.
                    renderingFlags[i] &= ~(1 << 4) ;
                }
                else
                {
                    renderingFlags[i] |= (1 << 4);
                }

                UpdateRendererActive(i, cullingRendererList[i].renderer);
            }
        }


        /// <summary>
        /// quality分级
        /// </summary>
        public int SetQualityLevel(SRPQualityLevel qualityLevel)
        {
            int qualityLodBias = SRPEngine.GetPipelineAsset().modulesSetting.webGLEffect.qualityLodBias;
            qualityLevel = (SRPQualityLevel)((int)qualityLevel + qualityLodBias);
            if ((int)qualityLevel > (int)SRPQualityLevel.Low)
            {
                qualityLevel = SRPQualityLevel.Low;
            }

            if (this.qualityLevel == qualityLevel)
            {
                return 0;
            }

            this.qualityLevel = qualityLevel;
           
            if (overrideQualityLevel >= 0)
            {
                return 0;
            }

            TryCreateRenderingFlags();
            usingCalcRenderingFlag |= CalcRenderingFlag.Quality;

            return CalcRenderersQualityActive(qualityLevel, CalcRenderingFlag.Quality);
        }

        /// <summary>
        /// Adds startOrder to each non-null renderer's existing sortingOrder once, e.g. start 100
        /// and order 3 give 103, and returns how many renderers were changed.
        /// </summary>
        public int UpdateRendererOrder(int startOrder)
        {
            if (isRenderOrdered || cullingRendererList == null || cullingRendererList.Count <= 0)
            {
                return 0;
            }

            int updateCount = 0;
            foreach(var item in cullingRendererList)
            {
                if(item.renderer != null)
                {
                    item.renderer.sortingOrder = startOrder +  item.renderer.sortingOrder;
                    updateCount++;
                }
            }

            isRenderOrdered = true;
            return updateCount; //返回更新数量
        }

        /// <summary>
        /// Screen-size culling needs the component enabled, the ScreenSize culling flag set, and at
        /// least one listed renderer.
        /// </summary>
        private bool IsCanEnableCulling()
        {
            if (activeState != ActiveState.Enable || (cullingFlag & CullingFlag.ScreenSize) == 0)
            {
                return false;
            }

            if (cullingRendererList == null || cullingRendererList.Count <= 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The first entry whose mask shares a bit with assetMask wins, so the order of the
        /// cullings list matters.
        /// </summary>
        private void CalcCullingSetting(ModulesSetting.EffectSetting effectSetting)
        {
            foreach(var item in effectSetting.cullings)
            {
                if((item.assetMask & (int)assetMask) != 0)
                {
                    defaultCullingNear = item.cullingNear;
                    defaultCullingSize = item.screenSizeCulling;
                    return;
                }
            }
        }

        /// <summary>
        /// 计算特效的剔除包围盒
        /// </summary>
        /// <returns></returns>
        public int TryCalcBounds(ModulesSetting.EffectSetting effectCullingSetting)
        {
            if (cullingIds == null || cullingIds.Count <= 0 || !IsCanEnableCulling())
            {
                return 0;
            }

            int time = 5;

            var positionWS = transform.position;
            var sclaleWS = transform.lossyScale;
            if (positionWS == oldPositionWS && sclaleWS == oldScaleWS)
            {
                return time;
            }

            oldPositionWS = positionWS;
            oldScaleWS = sclaleWS;

            CalcCullingSetting(effectCullingSetting);

            time += 5;

            // cullingIds is index-aligned with cullingRendererList, so i addresses both lists.
            for (int i = 0; i < cullingIds.Count; i++)
            {

                var renderCullItem = cullingRendererList[i];
                if (null == renderCullItem.renderer)
                {
                    continue;
                }

                int id = cullingIds[i];
                float near = (cullingNear > 0.0f) ? cullingNear : defaultCullingNear;
                float screenCulling = screenSizeCulling > 0.0f ? screenSizeCulling : defaultCullingSize;

                float3 positon = renderCullItem.renderer.transform.position;
                float3 size = new float3(renderCullItem.size * 0.5f, renderCullItem.size * 0.5f, renderCullItem.size * 0.5f) * renderCullItem.renderer.transform.lossyScale;

                WebGLBoundsCullings.Instance.UpdateCullingBounds(id, positon, size, near, screenCulling);

                time += 100;
            }

            return time;
        }

        /// <summary>
        /// Consumes the dirty flag and always removes existing bounds first. Renderers are reset to
        /// visible only when culling can no longer run, because otherwise they would stay hidden by
        /// stale results. It then registers one entry per renderer, passing this and index i so the
        /// service can call OnCullingInvoke with that index.
        /// </summary>
        public int TryEnableScreenSizeCulling(ModulesSetting.EffectSetting effectSetting)
        {
            if (!isDirtyScreenSizeCulling)
            {
                return 0;
            }

            isDirtyScreenSizeCulling = false;
            int time = 1;

            var isCanCull = IsCanEnableCulling();
            // Tally: 1, plus teardown cost, plus 100 per registered renderer and 1 per null entry.
            time += TryDisableScreenSizeCulling(!isCanCull);

            if (!isCanCull)
            {
                return time;
            }


            CalcCullingSetting(effectSetting);

            TryCreateRenderingFlags();
            cullingIds = ListPool<int>.Get();

            for (int i = 0; i < cullingRendererList.Count; i++)
            {
                var renderCullItem = cullingRendererList[i];

                // Each renderer starts with its ScreenSize bit set, so it stays visible until the
                // culling service reports otherwise.
                renderingFlags[i] |= (1 << 1);
                UpdateRendererActive(i, renderCullItem.renderer);

                // A null renderer gets id -1 (ignored by the culling service), so cullingIds stays
                // index-aligned with cullingRendererList.
                if (null == renderCullItem.renderer)
                {
                    cullingIds.Add(-1);
                    time++;
                    continue;
                }

                float near = (cullingNear > 0.0f) ? cullingNear : defaultCullingNear;
                float screenCulling = screenSizeCulling > 0.0f ? screenSizeCulling : defaultCullingSize;

                float3 positon = renderCullItem.renderer.transform.position;
                float3 size = new float3(renderCullItem.size * 0.5f, renderCullItem.size * 0.5f, renderCullItem.size * 0.5f) * renderCullItem.renderer.transform.lossyScale;

                var id = WebGLBoundsCullings.Instance.AddCullingBounds(positon, size,  near, screenCulling, this, i);

                cullingIds.Add(id);
                time += 100;

            }

            // A null renderer still adds an id, so Count equals the list length here, which
            // IsCanEnableCulling has already required to be above 0.
            if(cullingIds.Count > 0)
            {
                usingCalcRenderingFlag |= CalcRenderingFlag.ScreenSize;
            }

            return time;
        }

        /// <summary>
        /// The ScreenSize check stops being consulted before the ids are released, so later
        /// re-evaluations ignore screen size. With isResetRender true, each index also gets its
        /// ScreenSize bit set again and is re-evaluated, adding its cost.
        /// </summary>
        public int TryDisableScreenSizeCulling(bool isResetRender)
        {
            int time = 0;
            
            usingCalcRenderingFlag &= ~CalcRenderingFlag.ScreenSize;

            if (cullingIds != null)
            {
                for (int i = 0; i < cullingIds.Count; i++)
                {
                    // Ids recorded as -1 for null renderers are passed to RemoveCullingBounds as
                    // well.
                    WebGLBoundsCullings.Instance.RemoveCullingBounds(cullingIds[i]);
                    if (isResetRender)
                    {
                        time += SetRendererCullingState(i, true);
                    }
                }

                time++;
                ListPool<int>.Release(cullingIds);
                cullingIds = null;
            }

            return time;
        }
    

        /// <summary>
        /// param is the renderer index given to AddCullingBounds, and active is that renderer's new
        /// screen-size visibility.
        /// </summary>
        public int OnCullingInvoke(bool active, int param)
        {
            return SetRendererCullingState(param, active);
        }

        /// <summary>
        /// 设置renderer的剔除状态
        /// </summary>
        /// <param name="rendererIndex"></param>
        /// <param name="active"></param>
        /// <returns></returns>
        private int SetRendererCullingState(int rendererIndex, bool active)
        {
            int time = 1;//至少有一次遍历计时
            if (cullingRendererList == null || rendererIndex < 0 || rendererIndex >= cullingRendererList.Count)
            {
                return time;
            }

            Renderer renderer = cullingRendererList[rendererIndex].renderer;
            if (null == renderer)
            {
                return time;
            }

            if (active)
            {
                renderingFlags[rendererIndex] |= (1 << 1);
            }
            else
            {
                renderingFlags[rendererIndex] &= ~(1 << 1);
            }

            return UpdateRendererActive(rendererIndex, renderer);
        }

        private bool IsCanEnableQualityLod()
        {
            if (activeState != ActiveState.Enable || (cullingFlag & CullingFlag.QualityLod) == 0)
            {
                return false;
            }

            if (cullingRendererList == null || cullingRendererList.Count <= 0)
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// quality距离分级
        /// </summary>
        public int UpdateQualityLod(ModulesSetting.EffectSetting effectSetting, Vector3 cameraPos, SRPQualityLevel qualityLevel)
        {
            if (!IsCanEnableQualityLod())
            {
                return 0;
            }

            if (overrideQualityLevel >= 0)
            {
                qualityLevel = (SRPQualityLevel)overrideQualityLevel;
            }

            var curQualityLevel = qualityLevel;

            //计算距离        
            var distance = Vector3.Distance(cameraPos, this.transform.position);
            int time = 1;
            for(int i = 0; i < effectSetting.qualityLods.Count; i++)
            {
                var item = effectSetting.qualityLods[i];
                if ((item.assetMask & (int)this.assetMask) != 0 && distance > item.distance && (int)item.QualityLevel > (int)qualityLevel)
                {
                    curQualityLevel = item.QualityLevel;
                    break;
                }
            }

            // Returns 1 when the level is unchanged; otherwise 1 plus the recompute cost.
            if (qualityLodLevel == curQualityLevel)
            {
                return time;
            }

        
            TryCreateRenderingFlags();
            usingCalcRenderingFlag |= CalcRenderingFlag.QualityLod;

            qualityLodLevel = curQualityLevel;
            
            time += CalcRenderersQualityActive(curQualityLevel, CalcRenderingFlag.QualityLod);

            return time;
        }

        /// <summary>
        /// Resets the applied level to Perfect, stops consulting the check, and clears every
        /// renderer's QualityLod bit (1 &lt;&lt; 2) before re-evaluating; cleared bits do not hide
        /// anything once the check is not consulted.
        /// </summary>
        public void TryDisableQualityLod()
        {
            qualityLodLevel = SRPQualityLevel.Perfect;
            usingCalcRenderingFlag &= ~CalcRenderingFlag.QualityLod;

            if (cullingRendererList == null || renderingFlags == null)
            {
                return;
            }

            for (int i = 0; i < cullingRendererList.Count; i++ )
            {
                renderingFlags[i] &= ~(1 << 2);
                UpdateRendererActive(i, cullingRendererList[i].renderer);
            }
        }

        /// <summary>
        /// Reads the tier bits 5, 6 and 7 that HideRenderer writes into renderingLayerMask. At Low
        /// or worse any tiered renderer is hidden, at Normal or worse bits 5 and 6 hide, and at
        /// Good or worse bit 5 hides. Renderers with none of these bits stay visible at every
        /// level. The result goes into the renderingFlag bit passed in.
        /// </summary>
        private int CalcRenderersQualityActive(SRPQualityLevel qualityLevel, CalcRenderingFlag renderingFlag)
        {
            int time = 0;

            for (int i = 0; i < cullingRendererList.Count; i++)
            {
                Renderer renderer = cullingRendererList[i].renderer;
                if (null == renderer)
                {
                    continue;
                }

                bool isActive = true;
                var layerMask = renderer.renderingLayerMask;
                var isLow = (layerMask & (1 << 5)) != 0;
                var isNormal = (layerMask & (1 << 6)) != 0;
                var isGood = (layerMask & (1 << 7)) != 0;

                // Example: a renderer with bit 6 fails only the Normal-or-worse branch, so it
                // shows at Good and hides at Normal.
                if((int)qualityLevel >= (int)SRPQualityLevel.Low && (isLow || isNormal || isGood))
                {
                    isActive = false;
                }
                else if((int)qualityLevel >= (int)SRPQualityLevel.Normal && (isNormal || isLow))
                {
                    isActive = false;
                }

                if((int)qualityLevel >= (int)SRPQualityLevel.Good && isLow)
                {
                    isActive = false;
                }

                if (isActive)
                {
                    renderingFlags[i] |= (int)renderingFlag;
                }
                else
                {
                    renderingFlags[i] &= ~(int)renderingFlag;
                }

                // Each non-null renderer adds 10 to the tally through UpdateRendererActive.
                time += UpdateRendererActive(i, renderer);
            }

            return time;
        }

        /// <summary>
        /// Precondition: renderingFlags and rendereringActives exist at this index. A renderer
        /// hidden while Quality, ForceRenderingOff or ParticleSize is consulted and failing has its
        /// particle system stopped; hiding for screen size or LOD leaves the pause or play choice
        /// to SetRenderActive. Always costs 10 for a non-null renderer.
        /// </summary>
        private int UpdateRendererActive(int rendererIndex, Renderer renderer)
        {
            if(null == renderer)
            {
                return 0;
            }

            var calcRenderingFlag = (int)(overrideCalcRenderingFlag >= 0 ? (CalcRenderingFlag)overrideCalcRenderingFlag : usingCalcRenderingFlag);

            var renderingFlag = renderingFlags[rendererIndex];


            var isRendererActive = CalcIsRendererActive(rendererIndex);

            bool forceStopParticleSystem = false;
            if(!isRendererActive && 
                ((calcRenderingFlag & (int)CalcRenderingFlag.Quality) != 0) &&
                ((renderingFlag & (int)CalcRenderingFlag.Quality) == 0))
            {
                forceStopParticleSystem = true;
            }

            if (!isRendererActive && ((calcRenderingFlag & (int)CalcRenderingFlag.ForceRenderingOff) != 0))
            {
                forceStopParticleSystem = true;
            }
            
            if(!isRendererActive &&
                ((calcRenderingFlag & (int)CalcRenderingFlag.ParticleSize) != 0) &&
                ((renderingFlag & (int)CalcRenderingFlag.ParticleSize) == 0))
            {
                forceStopParticleSystem = true;
            }

            // hideParticleSystem hides only renderers that pass every check and have a
            // ParticleSystem, and it never requests a stop.
            if (hideParticleSystem && isRendererActive && renderer.GetComponent<ParticleSystem>() != null)
            {
                isRendererActive = false;
            }

            SetRenderActive(rendererIndex, renderer, isRendererActive, forceStopParticleSystem);

            return 10;
        }

        /// <summary>
        /// With no flags yet every renderer shows. Each check hides only when it is consulted and
        /// its bit is cleared. Example: consulted ScreenSize and Quality, renderer bits with only
        /// Quality set, means ScreenSize fails and the renderer is hidden.
        /// </summary>
        private bool CalcIsRendererActive(int rendererIndex)
        {
            if (renderingFlags == null)
            {
                return true;
            }

            var calcRenderingFlag = (int)(overrideCalcRenderingFlag >= 0 ? (CalcRenderingFlag)overrideCalcRenderingFlag : usingCalcRenderingFlag);

            var renderingFlag = renderingFlags[rendererIndex];

            bool isRenderingShow = true;

            if ((calcRenderingFlag & (int)CalcRenderingFlag.ScreenSize) != 0 && (renderingFlag & (int)CalcRenderingFlag.ScreenSize) == 0)
            {
                isRenderingShow = false;
            }
            else if(isRenderingShow && (calcRenderingFlag & (int)CalcRenderingFlag.QualityLod) != 0 && (renderingFlag & (int)CalcRenderingFlag.QualityLod) == 0)
            {
                isRenderingShow = false;
            }

            if (isRenderingShow && (calcRenderingFlag & (int)CalcRenderingFlag.Quality) != 0)
            {
                isRenderingShow = (renderingFlag & (int)CalcRenderingFlag.Quality) != 0 ? true : false;
            }

            if (isRenderingShow && (calcRenderingFlag & (int)CalcRenderingFlag.ForceRenderingOff) != 0)
            {
                isRenderingShow = false;
            }

            if (isRenderingShow && (calcRenderingFlag & (int)CalcRenderingFlag.ParticleSize) != 0)
            {
                isRenderingShow = (renderingFlag & (int)CalcRenderingFlag.ParticleSize) != 0 ? true : false;
            }

            return isRenderingShow;
        }

        /// <summary>
        /// 设置当前粒子是否处于激活状态
        /// </summary>
        private void SetRenderActive(int rendererIndex, Renderer renderer, bool active, bool forceStopParticleSystem)
        {
            if (null == renderer)
            {
                return;
            }

            if(rendereringActives[rendererIndex] == active)
            {
                return;
            }

            actParticleSystemCount = active ? actParticleSystemCount + 1 : actParticleSystemCount - 1;
            totalActParticleSystemCount = active ? totalActParticleSystemCount + 1 : totalActParticleSystemCount - 1;

            rendereringActives[rendererIndex] = active;

            // Visibility is applied through RendererVisibles with the Culling reason, separately
            // from the Material reason used by the material state code.
            RendererVisibles.SetForceRenderingOff(renderer, !active, RendererVisibles.RenderingReason.Culling);
            isNeedUpdateMatActState = true;

            var particleSystem = renderer.GetComponent<ParticleSystem>();
            if (null == particleSystem)
            {
                return;
            }

            // A forced stop skips the speed and culling-mode handling; re-showing the renderer
            // later does not call Play on this path.
            if (forceStopParticleSystem)
            {
                if (!active)
                {
                    particleSystem.Stop(false);
                }

                return;
            }

            var main = particleSystem.main;

            //可能是延迟注入
            if (simulationSpeed > 0.0f)
            {
                // Renderers becoming visible pick up the current dynamic speed, since
                // UpdateSimulationSpeed only updates renderers that are active.
                main.simulationSpeed = simulationSpeed;
            }

            // Looping systems in Automatic culling mode, and any system in Pause mode, are paused
            // when hidden and played when shown; other systems only have their renderer switched.
            if (main.cullingMode == ParticleSystemCullingMode.Automatic && main.loop)
            {
                if (!active)
                {
                    particleSystem.Pause(false);
                }
                else
                {
                    particleSystem.Play(false);
                }

                return;
            }

            if (main.cullingMode == ParticleSystemCullingMode.Pause)
            {
                if (!active)
                {
                    particleSystem.Pause(false);
                }
                else
                {
                    particleSystem.Play(false);
                }

                return;
            }
        }


        /// <summary>
        /// Runs only once dynamic speed is on and the flag lists exist. The target is 0.1 for a
        /// non-UI effect that is not in UI while the main camera is disabled, and 1 otherwise, or
        /// when the manager reports dynamic speed off. Only on a change are active renderers
        /// updated, through either their ParticleSystem or their MeshParticleRenderer.
        /// </summary>
        private void UpdateSimulationSpeed()
        {
            if (simulationSpeed <= 0.0f || cullingRendererList == null || rendereringActives == null)
            {
                return;
            }

            bool isTargetFrameRateHigh = SystemInfos.GetTargetFrameRate() > 30;
            bool isNotRealTime = Cameras.IsMainCameraEnable();
            var isUIEffect = (assetMask & AssetMaskFlag.UI) != 0 ? true : false;

            float tSimulationSpeed = 1.0f;

            //一般加速后只能使用0.1
            if (!isUIEffect && !isUsingInUI && isNotRealTime && isTargetFrameRateHigh)
            {
                tSimulationSpeed = 1.0f;
            }

            if (!isUIEffect && !isUsingInUI && !isNotRealTime)
            {
                tSimulationSpeed = 0.1f;
            }

            if (Effects.Instance.GetIsDynamicSimulationSpeedOff())
            {
                tSimulationSpeed = 1.0f;
            }


            if (tSimulationSpeed == simulationSpeed)
            {
                return;
            }

            simulationSpeed = tSimulationSpeed;

            for (int i = 0; i < cullingRendererList.Count; i++)
            {
                Renderer renderer = cullingRendererList[i].renderer;
                if (null == renderer)
                {
                    continue;
                }

                if (!rendereringActives[i])
                {
                    continue;
                }

                var particleSystem = renderer.GetComponent<ParticleSystem>();
                if (null != particleSystem)
                {
                    var main = particleSystem.main;
                    main.simulationSpeed = simulationSpeed;
                }
                else
                {
                    var meshParticleRenderer = renderer.GetComponent<MeshParticleRenderer>();
                    if (null != meshParticleRenderer)
                    {
                        meshParticleRenderer.simulationSpeed = simulationSpeed;
                    }
                }
            }
        }


        /// <summary>
        /// When the attached material uses an LOD placeholder, renderers are not blanket-hidden;
        /// the normal per-renderer material pass runs instead.
        /// </summary>
        private void TrySetAllMaterialRenderingOff()
        {
            if(cullingRendererList == null || null == materialAttach)
            {
                return;
            }

            if(materialAttach.isUseLodPlaceHolder)
            {
                UpdateMaterialStates();
                return;
            }

            for (int i = 0; i < cullingRendererList.Count; i++)
            {
                Renderer renderer = cullingRendererList[i].renderer;
                if (null == renderer)
                {
                    continue;
                }

                RendererVisibles.SetForceRenderingOff(renderer, true, RendererVisibles.RenderingReason.Material);
            }
        }

        /// <summary>
        /// Walks each renderer through MaterialActiveState. Hidden renderers release their
        /// material; visible ones enable it and stay forced off for the Material reason until it
        /// can render. materialReadyCount counts only renderers moved to EnableAndLoaded during
        /// this call, and the work flag clears only when that count reaches the list length.
        /// </summary>
        private void UpdateMaterialStates()
        {
            if (cullingRendererList == null || null == materialAttach)
            {
                return;
            }

            if (!isNeedUpdateMatActState)
            {
                return;
            }

            if (materialActiveStates == null)
            {
                materialActiveStates = ListPool<MaterialActiveState>.Get();
                for (int i = 0; i < cullingRendererList.Count; i++)
                {
                    materialActiveStates.Add(MaterialActiveState.None);
                }
            }
            
            // The far-LOD material disable applies only with LOD textures on, and never for UI
            // effects or while used in UI.
            bool isDisableFarLod = false;
            if (Effects.isUseLodTexture)
            {
                //只有场景流程上同时开启lod和远景直接使用优化材质，才会disable远距离时直接禁用材质的渲染
                isDisableFarLod = true;
                var isUIEffect = (assetMask & AssetMaskFlag.UI) != 0 ? true : false;
                if (isUsingInUI || isUIEffect)
                {
                    isDisableFarLod = false;
                }
            }

            int materialReadyCount = 0;
            for (int i = 0; i < cullingRendererList.Count; i++)
            {
                Renderer renderer = cullingRendererList[i].renderer;
                if (null == renderer)
                {
                    continue;
                }

                var isRenderingActive = CalcIsRendererActive(i);

                var materialState = materialActiveStates[i];
                if (isRenderingActive)
                {
                    if (materialState == MaterialActiveState.None || materialState == MaterialActiveState.Disable)
                    {
                        var material = Singleton<MaterialMgr>.Instance.GetSharedMaterial(renderer);
                        
                        materialAttach.EnableMaterial(material, MaterialAttach.EnableTriggerFlag.SRPEffect, isDisableFarLod);

                        if (!materialAttach.IsMaterialCanRendering(material))
                        {
                            materialState = MaterialActiveState.EnableAndLoading;
                            RendererVisibles.SetForceRenderingOff(renderer, true, RendererVisibles.RenderingReason.Material);
                        }
                        else
                        {
                            materialState = MaterialActiveState.EnableAndLoaded;
                            materialReadyCount++;
                            RendererVisibles.SetForceRenderingOff(renderer, false, RendererVisibles.RenderingReason.Material);
                        }
                    }
                }
                else
                {
                    if (materialState == MaterialActiveState.EnableAndLoading || materialState == MaterialActiveState.EnableAndLoaded)
                    {
                        var material = Singleton<MaterialMgr>.Instance.GetSharedMaterial(renderer);
                        materialState = MaterialActiveState.Disable;
                        
                        materialAttach.DisableMaterial(material, MaterialAttach.EnableTriggerFlag.SRPEffect);
                    }
                }

                // Renderers still loading are polled here on every pass, including one whose state
                // was just set this pass.
                if (materialState == MaterialActiveState.EnableAndLoading)
                {
                    var material = Singleton<MaterialMgr>.Instance.GetSharedMaterial(renderer);
                    if (materialAttach.IsMaterialCanRendering(material))
                    {
                        materialState = MaterialActiveState.EnableAndLoaded;
                        materialReadyCount++;
                        RendererVisibles.SetForceRenderingOff(renderer, false, RendererVisibles.RenderingReason.Material);
                    }

                }

                // The local state is written back once per renderer, after all transitions for
                // this pass.
                materialActiveStates[i] = materialState;
            }

            if(materialReadyCount >= cullingRendererList.Count)
            {
                isNeedUpdateMatActState = false;
            }
        }
    }


    /// <summary>
    /// Tier encoding in renderingLayerMask: bit 0 shows at every level, bit 5 shows only at Perfect
    /// or better, bit 6 up to Good, bit 7 up to Normal, and a renderer with none of these bits is
    /// reported hidden at every level. Checks go in that order, so the lowest set bit decides.
    /// </summary>
    public class SRPQualityUtility
    {
        public static bool RendererIsShowInQualityLevel(Renderer renderer, SRPQualityLevel qualityLevel)
        {
            if ((renderer.renderingLayerMask & 1) != 0)
            {
                return true;
            }

            if ((renderer.renderingLayerMask & (1 << 5)) != 0)
            {
                return (int)qualityLevel <= (int)SRPQualityLevel.Perfect;
            }
            else if ((renderer.renderingLayerMask & (1 << 6)) != 0)
            {
                return (int)qualityLevel <= (int)SRPQualityLevel.Good;
            }
            else if ((renderer.renderingLayerMask & (1 << 7)) != 0)
            {
                return (int)qualityLevel <= (int)SRPQualityLevel.Normal;
            }

            return false;
        }

        /// <summary>
        /// Mask按Quality进行了扩展，目前不支持Hide, 因为会影响主节点的运行
        /// </summary>
        /// <param name="renderer"></param>
        /// <param name="qualityLevel"></param>
        public static void HideRenderer(Renderer renderer, SRPQualityLevel qualityLevel)
        {
            // Clears bit 0 and all tier bits, then sets one tier: Good gives bit 5, Normal bit 6
            // and Low bit 7, while Perfect leaves none. Example: Good sets bit 5, which
            // CalcRenderersQualityActive hides at Good or worse.
            renderer.renderingLayerMask &= ~((uint)(1 | 1 << 5 | 1 << 6 | 1 << 7));
            
            if (qualityLevel == SRPQualityLevel.Perfect)
            {
                renderer.renderingLayerMask |= 0;
            }

            if(qualityLevel == SRPQualityLevel.Good)
            {
                renderer.renderingLayerMask |= 1 << 5;
            }
            else if(qualityLevel == SRPQualityLevel.Normal)
            {
                renderer.renderingLayerMask |= 1 << 6;
            }

            if (qualityLevel == SRPQualityLevel.Low)
            {
                renderer.renderingLayerMask |= 1 << 7;
            }
        }
        /// <summary>
        /// Appends to the caller's list without clearing it, keeping renderers
        /// RendererIsShowInQualityLevel reports as shown; includeInactive is passed straight to
        /// GetComponentsInChildren.
        /// </summary>
        public static void GetShowRenderersInQualityLevel(GameObject effect, SRPQualityLevel qualityLevel, List<Renderer> list, bool includeInactive = false)
        {
            var renderers = effect.GetComponentsInChildren<Renderer>(includeInactive);
            foreach (var item in renderers)
            {
                if (SRPQualityUtility.RendererIsShowInQualityLevel(item, qualityLevel))
                {
                    list.Add(item);
                }
            }
        }

        /// <summary>
        /// Appends the complement of GetShowRenderersInQualityLevel for the same level, also
        /// without clearing the list.
        /// </summary>
        public static void GetHideRenderersInQualityLevel(GameObject effect, SRPQualityLevel qualityLevel, List<Renderer> list, bool includeInactive = false)
        {
            var renderers = effect.GetComponentsInChildren<Renderer>(includeInactive);
            foreach (var item in renderers)
            {
                if (!SRPQualityUtility.RendererIsShowInQualityLevel(item, qualityLevel))
                {
                    list.Add(item);
                }
            }
        }
    }
}
