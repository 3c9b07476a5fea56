/*
 * Keeps a registry of SRPEffect instances and, once per main-camera render, walks them under a
 * per-frame cost budget to apply the quality level, screen-size culling and quality LOD settings
 * from ModulesSetting. The singleton is built lazily and registers itself as an executer.
 * AddEffect and RemoveEffect maintain a dictionary from each effect to its slot and a slot list
 * with recycled holes, which the budgeted walk indexes with a cursor that carries over between
 * frames. Enable and disable callbacks keep a soft-particle count that decides whether a depth map
 * is requested, and AddEffect also assigns renderer sort offsets grouped by effect name.
 */
using System;
using System.Collections.Generic;
using SrpEngine.Attribute;
using UnityEngine;
using SrpEngine.WebGL;

namespace SrpEngine.Modules
{
    public class Effects : IExecute
    {
        /// <summary>
        /// Maps each registered effect to its slot in effectList; the slot stays fixed until the
        /// effect is removed.
        /// </summary>
        public Dictionary<SRPEffect, int> effectDic = new Dictionary<SRPEffect, int>();
        /// <summary>
        /// Slot-indexed list walked by the culling cursor; removed effects leave null holes instead
        /// of shifting later entries, so stored slot indices stay valid.
        /// </summary>
        List<SRPEffect> effectList = new List<SRPEffect>();
        /// <summary>
        /// Stack of null slots in effectList, reused last-in first-out by GetFreeSlotIndex.
        /// </summary>
        List<int> freeSlotIndices = new List<int>();
        /// <summary>
        /// Overwritten from budgetPerFrame at the start of every budgeted walk, so the initial
        /// 10000 only holds until the first main-camera render.
        /// </summary>
        int maxStrideCost = 10000;
        /// <summary>
        /// Base order offset handed out per effect name, so all effects that share a name get the
        /// same base.
        /// </summary>
        Dictionary<string, int> offsetOrderDic = new Dictionary<string, int>();


        static Effects impl = null;
        /// <summary>
        /// Created and initialized on first access; Initialize guards against registering as an
        /// executer twice.
        /// </summary>
        public static Effects Instance
        {
            get
            {
                if (null == impl)
                {
                    impl = new Effects();
                    impl.Initialize();
                }

                return impl;
            }
        }
        private bool isInitialized = false;

        public void Initialize()
        {
            if (isInitialized)
            {
                return;
            }
            isInitialized = true;
            // 需要添加而不是ExecuteAtRuntime，因为renderer可能改变了layer到Distortion层
            Executers.Instance.AddExecuter(this, true);
        }
        /// <summary>
        /// Clears the two mode flags and unregisters from executers; registered effects and slot
        /// data are left as they are.
        /// </summary>
        public void Dispose()
        {
            if (!isInitialized)
            {
                return;
            }
            isInitialized = false;

            isDisableOptimizeInUI = false;
            isDynamicSimulationSpeedOff = false;

            Executers.Instance.RemoveExectuter(this);
        }

        /// <summary>
        /// Requests the depth map only while at least one enabled effect carries the SoftParticle
        /// mask, as counted by OnEffectEnable and OnEffectDisable.
        /// </summary>
        public AttributeFlag GetAttributeFlag(PipelineContext pipelineContext)
        {
            if(softParticleEffect <= 0)
            {
                return AttributeFlag.None;
            }

            return AttributeFlag.DepthMap;
        }

        public static bool isUseLodTexture = true;

        /// <summary>
        /// Index of the next slot the budgeted walk visits; it resets to 0 when settings go dirty
        /// or when the walk reaches the end.
        /// </summary>
        int cullingUpdateOffset         = 0;
        /// <summary>
        /// Number of enabled soft-particle effects; the count stays correct only if each enable is
        /// matched by exactly one disable.
        /// </summary>
        int softParticleEffect          = 0;

        /// <summary>
        /// Next base order offset for a new effect name; it advances by the range each new name
        /// reports.
        /// </summary>
        int curOrderOffset              = 0;
        
        bool isDisableOptimizeInUI      = false;
        bool isDynamicSimulationSpeedOff = false;


        /// <summary>
        /// An effect already in the dictionary keeps its slot; only new effects take a recycled or
        /// appended slot. Example: with slots [A,B,C], removing B nulls slot 1 and frees it, so
        /// adding D stores D at index 1 instead of appending it.
        /// </summary>
        public void AddEffect(SRPEffect effect)
        {
            // 如果为空重新添加只更换FX值，这样方便删除一些数量进行Profile
            int FX;

            if (!effectDic.TryGetValue(effect, out FX))
            {
                FX = GetFreeSlotIndex();
                effectDic.Add(effect, FX);
                // A recycled index is below Count and overwrites a null hole; otherwise the index
                // equals Count and the effect is appended.
                if(FX < effectList.Count)
                {
                    effectList[FX] = effect;
                }
                else
                {
                    effectList.Add(effect);
                }
            }

            TryUpateRendererOrder(effect);

            // Effects added while UI mode is active receive the same switch that
            // DisableOptimizeInUI already sent to registered effects.
            if(isDisableOptimizeInUI)
            {
                effect.DisableOptimizeInUI();
            }
        }
        /// <summary>
        /// EffectRenderer Destroy后调用该方法才能更新Culling
        /// </summary>
        public void RemoveEffect(SRPEffect effect)
        {
            // Unknown effects are ignored, so a second removal of the same effect does nothing.
            if(effectDic.TryGetValue(effect, out int fX))
            {
                effectDic.Remove(effect);

                if (fX >= 0 && fX < effectList.Count)
                {
                    // Nulls the slot instead of removing it, which keeps other effects' indices
                    // and the culling cursor aligned.
                    effectList[fX] = null;
                    freeSlotIndices.Add(fX);
                }
            }
        }
        public void OnEffectEnable(SRPEffect effect)
        {
            WebGLProfiles.OnEffectEnable(effect);
            if((effect.assetMask & AssetMaskFlag.SoftParticle) != 0)
            {
                softParticleEffect++;
            }
        }
        public void OnEffectDisable(SRPEffect effect)
        {
            WebGLProfiles.OnEffectDisable(effect);
            if ((effect.assetMask & AssetMaskFlag.SoftParticle) != 0)
            {
                softParticleEffect--;
            }
        }
        public void OnEffectDestroy(SRPEffect effect)
        {
            WebGLProfiles.OnEffectDestroy(effect);
        }

        public void DisableOptimizeInUI()
        {
            // Returns early on a repeated call, so the switch is not sent to every effect again.
            if (isDisableOptimizeInUI) { return; }

            isDisableOptimizeInUI = true;
            foreach (var pair in effectDic)
            {
                if(null != pair.Key)
                {
                    pair.Key.DisableOptimizeInUI();
                }
            }
        }        
        public void ResumeOptimizeInUI()
        {
            if (!isDisableOptimizeInUI) { return; }

            isDisableOptimizeInUI = false;
            foreach (var pair in effectDic)
            {
                if (null != pair.Key)
                {
                    pair.Key.ResumeOptimizeInUI();
                }
            }
        }

        public void SetIsDynamicSimulationSpeedOff(bool value)
        {
            isDynamicSimulationSpeedOff = value;
        }
        public bool GetIsDynamicSimulationSpeedOff()
        {
            return isDynamicSimulationSpeedOff;            
        }

        int GetFreeSlotIndex()
        {
            // Defaults to appending at the end when no freed slot is waiting.
            int index = effectList.Count;
            if (freeSlotIndices.Count > 0)
            {
                index = freeSlotIndices[freeSlotIndices.Count - 1];
                freeSlotIndices.RemoveAt(freeSlotIndices.Count - 1);
            }
            return index;
        }

        public void Execute(ProcessStep processStep, PipelineContext pipelineContext)
        {
            // Runs culling work once per frame by reacting only to the main camera's render-begin
            // step.
            if(ProcessStep.CameraRenderBegin == processStep &&  pipelineContext.isMainCamera)
            {
                UpdateScreenSizeCulling(pipelineContext);
            }
        }

        /// <summary>
        /// Assigns sort offsets only when useOrder is on and the effect lacks the Scene mask.
        /// </summary>
        public void TryUpateRendererOrder(SRPEffect sRPEffect)
        {
            ModulesSetting moduleSetting = SRPEngine.GetPipelineAsset().modulesSetting;
            if (!moduleSetting.effect.useOrder) { return; }

            // 场景特效请在预制里调，这样可以代码选中该预制Override到Sence
            // SceneFx无法实现动态排序，因为代码里的Order一旦选中只被序列化一次，暂时未发现用该方式更新场景特效层级
            if ((sRPEffect.assetMask & AssetMaskFlag.Scene) != 0)
            {
                return;
            }

            // offset0  ===      renderer.fx         +      renderer.sh
            // fx+sh          === renderer.mat.order +      renderer.mat.order
            // offset0 + fx+sh + renderer.mat.order

            string key = sRPEffect.name;

            // The first effect with a given name fixes that name's offset; later effects with the
            // same name reuse it and do not advance curOrderOffset. Example: with curOrderOffset
            // at 0, a new name A that returns range 5 gets offset 0, and the next new name gets
            // offset 5.
            bool isNewKey = !offsetOrderDic.TryGetValue(key, out int offset);
            if (isNewKey)
            {
                offset = curOrderOffset;
                offsetOrderDic.Add(key, offset);
            }

            int orderRange = sRPEffect.UpdateRendererOrder(offset);
            if (isNewKey)
            {
                curOrderOffset += orderRange;
            }
            // Wraps the running offset to -30000 once it reaches 30000, so later names start again
            // from the negative end.
            if(curOrderOffset >= 30000)
            {
                curOrderOffset = -30000;
            }

            return;
        }

        /// <summary>
        /// 按每帧预算(budgetPerFrame)分批更新特效的品控、裁剪和LOD;
        /// 预算用完后下一帧从上次的位置继续
        /// </summary>
        void UpdateScreenSizeCulling(PipelineContext pipelineContext)
        {
            ModulesSetting.EffectSetting effectSetting = pipelineContext.modulesSetting.effect;
            bool isDirty = effectSetting.isDirty;

            // A settings change restarts the walk from slot 0 and marks every effect for
            // recomputation. The two blocks below then switch culling or quality LOD off on all
            // effects when those options are now disabled, because the budgeted walk skips
            // disabled features entirely.
            if(isDirty)
            {
                effectSetting.isDirty = false;
                cullingUpdateOffset = 0;
                foreach (var pair in effectDic)
                {
                    pair.Key.SetDirtyScreenSizeCulling();
                }
            }
            
            if(isDirty && !effectSetting.useCulling)
            {
                foreach (var pair in effectDic)
                {
                    pair.Key.TryDisableScreenSizeCulling(true);
                }
            }
            if (isDirty && !effectSetting.useQualityLod)
            {
                foreach (var pair in effectDic)
                {
                    pair.Key.TryDisableQualityLod();
                }
            }

            maxStrideCost = effectSetting.budgetPerFrame;

            // Each processed effect subtracts the cost its calls report, while null and inactive
            // slots cost nothing. Example: a budget of 10000 and a cost of 3000 per effect leaves
            // 1000 after three effects and -2000 after the fourth, so four effects are handled
            // this frame and the cursor resumes at the fifth on the next frame.
            int resetStrideCost = maxStrideCost;
            int count = effectList.Count; 
            SRPQualityLevel qualityLevel = pipelineContext.quality.qualityLevel;
            while(cullingUpdateOffset < count)
            {
                SRPEffect effect = effectList[cullingUpdateOffset];
                // The cursor advances before any skip or break, so the effect that exhausts the
                // budget is not revisited on the next frame.
                cullingUpdateOffset++;

                if (null == effect) { continue; }

                if (!effect.IsActive()) { continue; }

                resetStrideCost -= effect.SetQualityLevel(qualityLevel);

                if (effectSetting.useCulling)
                {
                    resetStrideCost -= effect.TryCalcBounds(effectSetting);
                    resetStrideCost -= effect.TryEnableScreenSizeCulling(effectSetting);
                }

                if (effectSetting.useQualityLod)
                {
                    resetStrideCost -= effect.UpdateQualityLod(effectSetting, Cameras.cameraCullingPosition, qualityLevel);
                }

                if (resetStrideCost <= 0)
                {
                    break;
                }
            }
            // Once every slot has been visited, the next frame starts over from slot 0.
            if(cullingUpdateOffset >= count)
            {
                cullingUpdateOffset = 0;
            }
        }


    }
}
