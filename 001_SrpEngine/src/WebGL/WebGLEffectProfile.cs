/*
 * Tracks particle effects per asset while open: peak number of instances active at once, total
 * active time, renderer and particle system counts, a scale-adjusted overdraw figure and a
 * sorting-order material mismatch flag. These are uploaded as CSV on Stop. An effect first seen on
 * enable is parked in a wait set, and Update later maps it to a shared EffectItem keyed by bundle
 * and asset name. Enable and disable then move an active counter on that shared item, so instances
 * of the same asset add up. Destroy drops only the instance mapping; the per-asset item stays in
 * the report.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using System;
using SrpEngine.Modules;

namespace SrpEngine.WebGL
{
    public class WebGLEffectProfile : WebGLBaseProfile
    {
        private bool isOpen;
        /// <summary>
        /// Two-level map from bundle name to asset name to item, with one item per asset shared by
        /// all its instances.
        /// </summary>
        private Dictionary<string, Dictionary<string, EffectItem>> abEffectsDic = new Dictionary<string, Dictionary<string, EffectItem>>();
        /// <summary>
        /// Maps each live instance to its shared per-asset item.
        /// </summary>
        private Dictionary<SRPEffect, EffectItem> effectDic = new Dictionary<SRPEffect, EffectItem>();
        /// <summary>
        /// Instances enabled before they were mapped. A set means several enables before the next
        /// Update queue the instance once.
        /// </summary>
        private HashSet<SRPEffect> waitEffectSet = new HashSet<SRPEffect>();

        public override void Start()
        {
            this.isOpen = true;
        }

        public override void Stop(Action<bool, string> callback)
        {
            this.isOpen = false;
            this.Report(callback);
        }

        public void OnEffectEnable(SRPEffect effect)
        {
            if (!this.isOpen)
            {
                return;
            }

            // An unknown instance is not counted here. Update counts it later only if it is still
            // active.
            if (!this.effectDic.TryGetValue(effect, out var effectItem))
            {
                this.waitEffectSet.Add(effect);
                return;
            }
            else
            {
                effectItem.activeCount++;
                effectItem.maxActiveCount = effectItem.activeCount > effectItem.maxActiveCount ? effectItem.activeCount : effectItem.maxActiveCount;
                // Timing starts only when the first instance becomes active, so overlapping
                // instances measure the span in which any one is active. For example, A on at 1.0,
                // B on at 2.0, A off at 3.0 and B off at 4.0 add 3.0.
                if (effectItem.activeCount == 1)
                {
                    effectItem.lastEnableTime = SRPTime.GetFrameTime();
                }
            }
        }

        public void OnEffectDisable(SRPEffect effect)
        {
            if (!this.isOpen)
            {
                return;
            }

            // Drops a pending instance so Update skips it; a later enable queues it again.
            this.waitEffectSet.Remove(effect);
            if (this.effectDic.TryGetValue(effect, out var effectItem))
            {
                effectItem.activeCount--;
                if (effectItem.activeCount == 0)
                {
                    float time = SRPTime.GetFrameTime() - effectItem.lastEnableTime;
                    effectItem.lastEnableTime = 0f;
                    effectItem.totalActiveTime += time;
                }
            }
        }

        public void OnEffectDestroy(SRPEffect effect)
        {
            if (!this.isOpen)
            {
                return;
            }

            // Only the instance mapping goes away; the per-asset statistics stay in abEffectsDic
            // for the report.
            this.effectDic.Remove(effect);
        }

        public override void Update()
        {
            if (!this.isOpen || waitEffectSet.Count <= 0)
            {
                return;
            }

            foreach (var effect in this.waitEffectSet)
            {
                // Unity's null comparison also catches instances destroyed since they were queued.
                if (null == effect)
                {
                    continue;
                }

                // Null when the GameObject cannot be mapped to a bundle and asset. Such instances
                // are dropped when the set is cleared below.
                var effectItem = this.TryGetEffectItem(effect);
                if (effectItem != null)
                {
                    this.effectDic.TryAdd(effect, effectItem);
                    // The enable event was not counted when it was queued, so it is counted here
                    // only if the instance is still active.
                    if (effect.IsActive())
                    {
                        effectItem.activeCount++;
                        effectItem.maxActiveCount = effectItem.activeCount > effectItem.maxActiveCount ? effectItem.activeCount : effectItem.maxActiveCount;
                        if (effectItem.activeCount == 1)
                        {
                            effectItem.lastEnableTime = SRPTime.GetFrameTime();
                        }
                    }
                }
            }
            // Cleared after the loop, whether each entry was mapped or not.
            this.waitEffectSet.Clear();
        }

        private EffectItem TryGetEffectItem(SRPEffect effect)
        {
            if (!GameObjects.TryGetGoAbAssetName(effect.gameObject, out string abName, out string assetName))
            {
                return null;
            }

            if (!this.abEffectsDic.TryGetValue(abName, out var assetsDic))
            {
                assetsDic = new Dictionary<string, EffectItem>();
                this.abEffectsDic.Add(abName, assetsDic);
            }

            if (!assetsDic.TryGetValue(assetName, out var effectItem))
            {
                effectItem = new EffectItem();
                effectItem.abName = abName;
                effectItem.assetName = assetName;
                assetsDic.Add(assetName, effectItem);

                // Static figures come from the first instance seen for an asset; later instances
                // reuse them.
                this.CalcEffectInfo(effect, effectItem);
            }

            return effectItem;
        }

        private void CalcEffectInfo(SRPEffect effect, EffectItem effectItem)
        {
            effectItem.rendererCount = effect.cullingRendererList.Count;
            Vector3 scale = effect.transform.lossyScale;
            // The smallest lossyScale axis, capped at 1, scales the overdraw. For example, scale
            // (0.5, 2, 1) and overdraw 10 give 5. Scales above 1 leave it unchanged, and the int
            // cast truncates.
            float scale0 = Mathf.Min(scale.x, scale.y);
            float scale1 = Mathf.Min(scale0, scale.z);
            effectItem.overdraw = (int)(Mathf.Min(scale1, 1f) * effect.overdraw);

            // Counts renderers whose GameObject also has a ParticleSystem; null renderers are
            // skipped.
            for (int i = 0; i < effect.cullingRendererList.Count; i++)
            {
                var renderer = effect.cullingRendererList[i].renderer;
                if (null == renderer)
                {
                    continue;
                }
                var particle = renderer.GetComponent<ParticleSystem>();
                if (null != particle)
                {
                    effectItem.particleSystemCount++;
                }
            }

            this.CalcEffectOrderError(effect, effectItem);
        }

        /// <summary>
        /// Scratch map from sorting order to the first material id seen at that order, reused and
        /// cleared on each call.
        /// </summary>
        private Dictionary<int, int> sortingMatDic = new Dictionary<int, int>();
        /// <summary>
        /// Flags orderError when renderers share a sortingOrder but use different materialIds. For
        /// example, order 5 with material 1 and then order 5 with material 2 sets the flag. Effects
        /// without MaterialAttach are never flagged.
        /// </summary>
        private void CalcEffectOrderError(SRPEffect effect, EffectItem effectItem)
        {
            var matAttach = effect.GetComponent<MaterialAttach>();
            if (null == matAttach)
            {
                return;
            }

            sortingMatDic.Clear();
            foreach (var rendererItem in matAttach.renderers)
            {
                if (null == rendererItem.renderer)
                {
                    continue;
                }
                int sortingOrder = rendererItem.renderer.sortingOrder;
                if (!this.sortingMatDic.TryGetValue(sortingOrder, out int matId))
                {
                    matId = rendererItem.materialId;
                    this.sortingMatDic.Add(sortingOrder, matId);
                }

                if (rendererItem.materialId != matId)
                {
                    effectItem.orderError = true;
                }
            }
        }

        private void Report(Action<bool, string> callback = null)
        {
            var stringBuilder = new StringBuilder();
            stringBuilder.Append("abName, assetName, rendererCount, particleSystemCount, overdraw, maxActiveCount, totalActiveTime, orderError\n");
            foreach (var abKV in this.abEffectsDic)
            {
                foreach (var assetKV in abKV.Value)
                {
                    var item = assetKV.Value;
                    // The order error is reported only for assets that had more than one instance
                    // active at the same time.
                    bool orderError = item.maxActiveCount > 1 && item.orderError;
                    // totalActiveTime is written truncated to an int.
                    stringBuilder.AppendFormat("{0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}\n", item.abName, item.assetName, item.rendererCount, item.particleSystemCount, item.overdraw, item.maxActiveCount, (int)item.totalActiveTime, orderError);
                }
            }

            var fileName = $"{WebGLProfiles.GetTitle()}_effect.csv";
            WebGLLoadUtility.iWebglLoad.UploadFile(fileName, stringBuilder.ToString(), "application/csv", callback);
        }



        //--------------------------------- 分析逻辑

        public override void GenerateReport(StringBuilder stringBuilder, Action<bool, string> callBack)
        {
            // The analysis text is appended only after the upload callback fires, whatever its
            // result.
            Report((bool isSucc, string info) =>
            {
                AnalyzeReport(stringBuilder);
                callBack(isSucc, info);
            });
        }

        private void AnalyzeReport(StringBuilder stringBuilder)
        {
            stringBuilder.AppendLine();
            stringBuilder.AppendLine("【Effect】");
            stringBuilder.AppendLine("待完善");
        }

        //--------------------------------- 类型定义

        public class EffectItem
        {
            public string abName;
            public string assetName;
            public int rendererCount;
            public int particleSystemCount;
            public int overdraw;
            public int activeCount;
            public int maxActiveCount;
            public bool orderError;
            public float lastEnableTime;
            public float totalActiveTime;
        }
    }
}
