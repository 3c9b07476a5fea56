/*
 * Records per-asset activity between Start and Stop, keyed by bundle and asset name, so the same
 * asset name in two bundles gets two rows. The load, use and unload hooks share GetItem, which
 * creates the row the first time an asset is seen and stamps the current frame; the hooks do
 * nothing while the profile is closed. Stop closes recording and uploads the CSV. GenerateReport
 * uploads the same CSV and, in the upload callback, appends the asset count to the shared report.
 * Counts survive Stop and keep growing after a later Start.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SrpEngine.Modules;

namespace SrpEngine.WebGL
{
    /// <summary>
    /// Counts, per asset, loads, uses and unloads while open, with the asset's type and memory,
    /// and uploads one CSV row per asset.
    /// </summary>
    public class WebGLAssetProfile : WebGLBaseProfile
    {
        /// <summary>
        /// Type and mem come from the most recent load; frame is the last frame any hook touched
        /// this asset.
        /// </summary>
        public class AssetItem
        {
            public string bundleName;
            public string assetName;
            public string type;
            public int mem;
            public int loadCount;
            public int useCount;
            public int unloadCount;
            public int frame;
        }

        private bool isOpen;
        private Dictionary<string, AssetItem> assetItemDic = new Dictionary<string, AssetItem>();

        public override void Start()
        {
            isOpen = true;
        }

        public override void Stop(Action<bool, string> callback)
        {
            isOpen = false;
            Report(callback);
        }

        private AssetItem GetItem(string bundleName, string assetName)
        {
            string key = bundleName + "/" + assetName;
            if (!assetItemDic.TryGetValue(key, out var item))
            {
                item = new AssetItem() { bundleName = bundleName, assetName = assetName };
                assetItemDic.Add(key, item);
            }
            item.frame = SRPTime.GetFrameCount();
            return item;
        }

        public void OnLoadAsset(string bundleName, string assetName, UnityEngine.Object asset, int mem)
        {
            if (!isOpen)
                return;
            var item = GetItem(bundleName, assetName);
            // The null check uses Unity's overloaded operator, so a destroyed asset is also
            // recorded with the type "null".
            item.type = null != asset ? asset.GetType().Name : "null";
            item.mem = mem;
            item.loadCount++;
        }

        public void OnUseAsset(string bundleName, string assetName)
        {
            if (!isOpen)
                return;
            GetItem(bundleName, assetName).useCount++;
        }

        public void OnUnloadAsset(string bundleName, string assetName)
        {
            if (!isOpen)
                return;
            GetItem(bundleName, assetName).unloadCount++;
        }

        private void Report(Action<bool, string> callback)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("Name, AssetBundle, Type, Mem(kb), LoadCount, UseCount, UnloadCount, frame\n");
            foreach (var item in assetItemDic.Values)
            {
                // Memory prints in whole kilobytes by integer division: 5000 bytes becomes 4.
                sb.AppendFormat("{0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}\n", item.assetName, item.bundleName, item.type, item.mem / 1024, item.loadCount, item.useCount, item.unloadCount, item.frame);
            }
            WebGLLoadUtility.iWebglLoad.UploadFile(string.Format("{0}_asset.csv", WebGLProfiles.GetTitle()), sb.ToString(), "application/csv", callback);
        }

        public override void GenerateReport(StringBuilder stringBuilder, Action<bool, string> callBack)
        {
            Report((isSucc, info) =>
            {
                stringBuilder.AppendLine();
                stringBuilder.AppendLine("【Res-Asset】");
                // The summary gives only the row count; per-asset details are in the uploaded CSV.
                stringBuilder.AppendLine($"Asset:{assetItemDic.Count}");
                callBack(isSucc, info);
            });
        }
    }
}
