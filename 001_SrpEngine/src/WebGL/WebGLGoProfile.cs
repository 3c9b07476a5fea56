/*
 * Counts how often each asset of each bundle is turned into a GameObject while the profile is
 * open. It keeps the particle count of the first instance and the frame of the latest one. Stop
 * closes the session and uploads one CSV row per bundle and asset pair, and GenerateReport uploads
 * the same file before appending a summary section. Start does not clear goItemDic, so counts
 * carry over from earlier sessions.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace SrpEngine.WebGL
{
    public class WebGLGoProfile
        : WebGLBaseProfile
    {
        public class GoItem
        {
            public string bundleName;
            public string assetName;
            public int instantiateCount;
            public int frame;
            public int particleCount;
            public WebGLLoadUtility.LoadPriority priority;
        }

        private bool isOpen;
        /// <summary>
        /// Keyed by bundle name, then by asset name. It is public, so other code can read the
        /// collected items.
        /// </summary>
        public Dictionary<string, Dictionary<string, GoItem>> goItemDic = new Dictionary<string, Dictionary<string, GoItem>>();

        public override void Start()
        {
            this.isOpen = true;
        }

        public override void Stop(Action<bool, string> callback)
        {
            isOpen = false;
            Report(callback);
        }

        /// <summary>
        /// Priority and particle count are fixed when a pair is first seen. Later calls with
        /// another priority or a different GameObject only raise instantiateCount and move frame.
        /// go must be non-null the first time, because GetComponent is called on it.
        /// </summary>
        public void OnCreateGameObject(string bundleName, string assetName, GameObject go, WebGLLoadUtility.LoadPriority loadPriority)
        {
            if (!isOpen)
                return;
            if (!goItemDic.TryGetValue(bundleName, out Dictionary<string, GoItem> subDic))
            {
                subDic = new Dictionary<string, GoItem>();
                goItemDic.Add(bundleName, subDic);
            }
            if (!subDic.TryGetValue(assetName, out GoItem goItem))
            {
                int childParticleCount = 0;
                SrpEngine.Modules.SRPEffect effect = go.GetComponent<SrpEngine.Modules.SRPEffect>();
                if (null != effect)
                {
                    // Without an SRPEffect component the particle count stays 0.
                    childParticleCount = effect.cullingRendererList.Count;
                }
                goItem = new GoItem()
                {
                    bundleName = bundleName,
                    assetName = assetName,
                    priority = loadPriority,
                    particleCount = childParticleCount,
                };
                subDic.Add(assetName, goItem);
            }
            goItem.instantiateCount++;
            goItem.frame = SRPEngine.FrameCount;
        }

        private void Report(Action<bool, string> callback)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("Name, AssetBundle, InstantCount, Priority, ParticleCount, frame\n");
            // Rows follow dictionary enumeration order, grouped by bundle, not the order of
            // instantiation.
            foreach (var kv in goItemDic)
            {
                foreach (var kv2 in kv.Value)
                {
                    GoItem item = kv2.Value;
                    sb.AppendFormat("{0}, {1}, {2}, {3}, {4}, {5}\n",
                        item.assetName,
                        item.bundleName,
                        item.instantiateCount,
                        item.priority, item.particleCount, item.frame);
                }
            }

            string fileName = string.Format("{0}_go.csv", WebGLProfiles.GetTitle());
            string content = sb.ToString();
            WebGLLoadUtility.iWebglLoad.UploadFile(fileName, content, "application/csv", callback);
        }

        public override void GenerateReport(StringBuilder stringBuilder, Action<bool, string> callBack)
        {
            Report((isSucc, info) =>
             {
                 AnalyzeReport(stringBuilder);
                 callBack(isSucc, info);
             });
        }

        private void AnalyzeReport(StringBuilder stringBuilder)
        {
            stringBuilder.AppendLine();
            stringBuilder.AppendLine("【Res-GameObject】");
            stringBuilder.AppendLine("待完善");
        }
    }
}
