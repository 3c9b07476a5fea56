#if UNITY_WEBGL
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using SrpEngine.Modules;
using UnityEngine.UI;
using System;
using System.Text;

namespace SrpEngine.WebGL
{
    public class WebGLParticleSystemProfile : WebGLBaseProfile
    {
        private class EffectItem
        {
            public bool isActive = false;
            public SRPEffect effect;
            public float lastEnableTime; //最近一次激活的时候，用于计算isActive==true的totalActiveTime
            public float totalActiveTime; //isActive的时间

            public void Clear()
            {
                isActive = false;
                effect = null;
                lastEnableTime = 0;
                totalActiveTime = 0;
            }
        }

        private class ParticleRecordItem
        {
            public string name; //粒子名
            public float totalActiveTime; //isActive的时间
            public int maxParticleCount; //最大粒子数
            public int triangleCount; //三角面数
        }
        ObjectPool<EffectItem> effectItemPool = new ObjectPool<EffectItem>((l) => l.Clear());
        Dictionary<SRPEffect, EffectItem> effectDic = new Dictionary<SRPEffect, EffectItem>();
        Dictionary<string, List<ParticleRecordItem>> effectParticleRecordsDic = new Dictionary<string, List<ParticleRecordItem>>();

        bool isOpen = false;
        public override void Start()
        {
            isOpen = true;
        }

        public override void Stop(Action<bool, string> callback)
        {
            isOpen = false;
            Report(callback);
        }

        public override void OnGameStop()
        {
            isOpen = false;
            effectDic.Clear();
            effectParticleRecordsDic.Clear();
        }

        public void OnEffectEnable(SRPEffect effect)
        {
            if (!isOpen)
            {
                return;
            }

            EffectItem item;
            if (!effectDic.TryGetValue(effect, out item))
            {
                item = effectItemPool.Get();
                item.effect = effect;
                effectDic.Add(effect, item);
            }

            item.isActive = true;
            item.lastEnableTime = SRPTime.GetFrameTime();
        }

        public void OnEffectDisable(SRPEffect effect)
        {
            if (!isOpen)
            {
                return;
            }

            EffectItem item;
            if (!effectDic.TryGetValue(effect, out item))
            {
                return;
            }

            if (!item.isActive)
            {
                return;
            }
            item.isActive = false;
            item.totalActiveTime += SRPTime.GetFrameTime() - item.lastEnableTime;
        }

        public void OnEffectDestroy(SRPEffect effect)
        {
            if (!isOpen)
            {
                return;
            }

            EffectItem item;
            if (!effectDic.TryGetValue(effect, out item))
            {
                return;
            }

            if (item.isActive)
            {
                item.isActive = false;
                item.totalActiveTime += SRPTime.GetFrameTime() - item.lastEnableTime;
            }
            effectDic.Remove(effect);
            CalcParticleSystems(item);
            effectItemPool.Release(item);
        }

        private void CalcParticleSystems(EffectItem effectItem)
        {
            SRPEffect effect = effectItem.effect;
            if (null == effect)
            {
                return;
            }

            string effectName = effect.name.Replace("(Clone)", "");
            int recordIndex = 0; //直接使用刚查出来的0，1，2，3，以防重名无法区分
            foreach (SRPEffect.RenderCullingItem ri in effect.cullingRendererList)
            {
                ParticleSystemRenderer renderer = ri.renderer as ParticleSystemRenderer;
                if (null == renderer)
                {
                    continue;
                }

                ParticleSystem ps = renderer.GetComponent<ParticleSystem>();
                if (null == ps)
                {
                    continue;
                }

                List<ParticleRecordItem> psRecordLists;
                if (!effectParticleRecordsDic.TryGetValue(effectName, out psRecordLists))
                {
                    psRecordLists = new List<ParticleRecordItem>();
                    effectParticleRecordsDic.Add(effectName, psRecordLists);
                }
                if(recordIndex >= psRecordLists.Count)
                {
                    var main = ps.main;
                    ParticleRecordItem psRecordItem = new ParticleRecordItem()
                    {
                        name = ps.gameObject.name,
                        maxParticleCount = main.maxParticles,
                    };
                    if (null != renderer.mesh)
                    {
                        psRecordItem.triangleCount = (int)renderer.mesh.GetIndexCount(0) / 3;
                    }
                    psRecordLists.Add(psRecordItem);
                }

                var psRecord = psRecordLists[recordIndex];
                recordIndex++;
                psRecord.totalActiveTime += effectItem.totalActiveTime;
            }
            // The time is now in the records, so a later report or destroy does not add it again.
            effectItem.totalActiveTime = 0;
        }

        private void Report(Action<bool, string> callback = null)
        {
            foreach (var keyValue in effectDic)
            {
                EffectItem item = keyValue.Value;
                if (item.isActive)
                {
                    item.totalActiveTime += (SRPTime.GetFrameTime() - item.lastEnableTime);
                    item.lastEnableTime = SRPTime.GetFrameTime();
                }
                CalcParticleSystems(item);
            }

            string fileName = string.Format("{0}_particlesystem.csv", WebGLProfiles.GetTitle());
            StringBuilder sb = new StringBuilder();
            sb.Append("power, goName, particleName, totalActiveTime(s), maxParticleCount, triangleCount\n");
            foreach(var goAndParticleKv in effectParticleRecordsDic)
            {
                var goName = goAndParticleKv.Key;
                foreach(var psRecordItem in goAndParticleKv.Value)
                {
                    double powerNum = System.Math.Round(psRecordItem.totalActiveTime);
                    int triNum = psRecordItem.triangleCount;
                    double comsumNum = powerNum / 60 * 0.6f + triNum / 1000f * 0.4f;
                    string comsumStr = comsumNum.ToString("0.0");
                    sb.AppendFormat("{0}, {1}, {2}, {3}, {4}, {5}\n", comsumStr, goName, psRecordItem.name, powerNum, psRecordItem.maxParticleCount, psRecordItem.triangleCount);
                }
            }

            WebGLLoadUtility.iWebglLoad.UploadFile(fileName, sb.ToString(), "application/csv", callback);
        }

        public override void GenerateReport(StringBuilder stringBuilder, Action<bool, string> callBack)
        {
            Report((bool isSucc, string info) =>
            {
                AnalyzeReport(stringBuilder);
                callBack(isSucc, info);
            });
        }

        private void AnalyzeReport(StringBuilder stringBuilder)
        {
            stringBuilder.AppendLine();
            stringBuilder.AppendLine("【WebGLParticleSystemProfile】");
            stringBuilder.AppendLine("待完善");
        }
    }
}
#endif
