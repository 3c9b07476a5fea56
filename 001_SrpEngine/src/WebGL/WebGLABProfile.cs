/*
 * Records asset-bundle activity between Start and Stop. The cache, use and unload hooks each look
 * up or create the bundle's row through GetItem, which also stamps the current frame, and they are
 * ignored while the profile is closed. Stop closes recording and uploads the CSV through the host
 * loader. GenerateReport uploads the same CSV and, once the upload callback fires, appends a
 * summary to the shared report before passing the result on. Rows are kept after Stop, so a later
 * Start keeps adding to the same counts.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SrpEngine.Modules;

namespace SrpEngine.WebGL
{
    /// <summary>
    /// Counts, per bundle, how often it was cached, used and unloaded while open, with its size,
    /// and uploads one CSV row per bundle.
    /// </summary>
    public class WebGLABProfile : WebGLBaseProfile
    {
        /// <summary>
        /// One CSV row: size holds bytes from the latest cache call, and frame is the last frame
        /// any hook touched the bundle.
        /// </summary>
        public class ABItem
        {
            public string bundleName;
            public int size;
            public int cacheCount;
            public int useCount;
            public int unloadCount;
            public int frame;
        }

        private bool isOpen;
        private Dictionary<string, ABItem> abItemDic = new Dictionary<string, ABItem>();

        public override void Start()
        {
            isOpen = true;
        }

        public override void Stop(Action<bool, string> callback)
        {
            isOpen = false;
            Report(callback);
        }

        private ABItem GetItem(string bundleName)
        {
            if (!abItemDic.TryGetValue(bundleName, out var item))
            {
                item = new ABItem() { bundleName = bundleName };
                abItemDic.Add(bundleName, item);
            }
            item.frame = SRPTime.GetFrameCount();
            return item;
        }

        public void OnCacheAssetBundle(string bundleName, int size)
        {
            if (!isOpen)
                return;
            var item = GetItem(bundleName);
            // Size is overwritten, not summed, so a bundle cached twice reports its latest size.
            item.size = size;
            item.cacheCount++;
        }

        public void OnUseBundle(string bundleName)
        {
            if (!isOpen)
                return;
            GetItem(bundleName).useCount++;
        }

        public void OnUnloadAssetBundle(string bundleName)
        {
            if (!isOpen)
                return;
            GetItem(bundleName).unloadCount++;
        }

        private void Report(Action<bool, string> callback)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("AssetBundle, Size(kb), CacheCount, UseCount, UnloadCount, frame\n");
            foreach (var item in abItemDic.Values)
            {
                // Sizes are divided with integer division, so 1,500,000 bytes print as 1464 kb.
                sb.AppendFormat("{0}, {1}, {2}, {3}, {4}, {5}\n", item.bundleName, item.size / 1024, item.cacheCount, item.useCount, item.unloadCount, item.frame);
            }
            WebGLLoadUtility.iWebglLoad.UploadFile(string.Format("{0}_assetbundle.csv", WebGLProfiles.GetTitle()), sb.ToString(), "application/csv", callback);
        }

        public override void GenerateReport(StringBuilder stringBuilder, Action<bool, string> callBack)
        {
            Report((isSucc, info) =>
            {
                int totalSize = 0;
                foreach (var item in abItemDic.Values)
                {
                    totalSize += item.size;
                }
                stringBuilder.AppendLine();
                stringBuilder.AppendLine("【Res-AssetBundle】");
                // Total megabytes truncate: a 3,000,000-byte total gives 2929 after the first
                // division and prints as 2m.
                stringBuilder.AppendLine($"AssetBundle:{abItemDic.Count}, {totalSize / 1024 / 1024}m");
                callBack(isSucc, info);
            });
        }
    }
}
