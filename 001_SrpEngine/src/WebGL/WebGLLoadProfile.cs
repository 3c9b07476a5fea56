/*
 * Logs asset loads in the order they are first requested, with named events interleaved as marker
 * rows. OnLoadStart creates one item per bundle and asset pair and appends it to loadList.
 * OnLoadComplete and ChangeLoadPriority update that same item through abAssetLoadDic, and only
 * while the session is open. Start clears everything for a new session, and Stop or GenerateReport
 * upload loadList as a CSV in that order.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Rendering;
using System.Linq;
using SrpEngine.Modules;

namespace SrpEngine.WebGL
{
    /// <summary>
    /// 加载资源的日志
    /// </summary>
    public class WebGLLoadProfile
        : WebGLBaseProfile
    {
        public enum RecordType
        {
            LoadAsset,
            Event,
        }
        public class LoadItem
        {
            public RecordType recordType = RecordType.LoadAsset;
            public string bundleName;
            public string assetName;
            public WebGLLoadUtility.LoadPriority loadPriority;
            public bool isAsync;
            public int waitDownloadFrame;
            public int waitLoadFrame;
            public int roleLevel;
            public int count;
            public float time;
        }

        /// <summary>
        /// abAssetLoadDic finds an item by bundle, then by asset. loadList holds the same items
        /// plus the event markers in creation order, which is the report's row order.
        /// </summary>
        private Dictionary<string, Dictionary<string, LoadItem>> abAssetLoadDic = new Dictionary<string, Dictionary<string, LoadItem>>();
        private List<LoadItem> loadList = new List<LoadItem>();

        public bool isOpen;


        private bool isInsertEvent = true;
        /// <summary>
        /// Event names already inserted this session. Only Start clears it, so each name appears at
        /// most once per session.
        /// </summary>
        private HashSet<string> eventSet = new HashSet<string>();

        #region Profiler

        public override void Start()
        {
            abAssetLoadDic.Clear();
            loadList.Clear();
            eventSet.Clear();
            this.isOpen = true;
        }

        public override void Stop(Action<bool, string> callback)
        {
            isOpen = false;
            Report(callback);
        }
        public override void AddEventName(string eventName)
        {
            if (!isOpen || !isInsertEvent)
                return;
            if (eventSet.Contains(eventName))   //有重复事件则不插入
                return;
            // Event items never set time or roleLevel, so their rows show 0.000 and Lv.0.
            LoadItem item = new LoadItem();
            item.assetName = string.Format("【Event】{0}", eventName);
            loadList.Add(item);
            eventSet.Add(eventName);
            item.recordType = RecordType.Event;
        }

        public void OnLoadStart(string bundleName, string assetName, WebGLLoadUtility.LoadPriority loadPriority, bool isAsync)
        {
            if (!isOpen)
                return;
            if (!this.abAssetLoadDic.TryGetValue(bundleName, out Dictionary<string, LoadItem> subDic))
            {
                subDic = new Dictionary<string, LoadItem>();
                abAssetLoadDic.Add(bundleName, subDic);
            }
            // Only the first request for a pair creates an item. Later requests are ignored, even
            // with another priority or async mode, so time and roleLevel describe the first
            // request.
            if (!subDic.TryGetValue(assetName, out LoadItem loadItem))
            {
                loadItem = new LoadItem();
                loadItem.bundleName = bundleName;
                loadItem.assetName = assetName;
                loadItem.loadPriority = loadPriority;
                loadItem.isAsync = isAsync;
                loadItem.waitDownloadFrame = 0;
                loadItem.waitLoadFrame = 0;
                loadItem.roleLevel = WebGLGameEngineEvent.roleLevel;
                loadItem.time = SRPTime.GetFrameTime();
                subDic.Add(assetName, loadItem);
                loadList.Add(loadItem);
            }
        }

        public void OnLoadComplete(string bundleName, string assetName, int waitDownloadFrame, int waitLoadFrame)
        {
            if (!isOpen)
                return;
            // Completions for pairs not started in this session are ignored, for example loads
            // requested before Start.
            if (!this.abAssetLoadDic.TryGetValue(bundleName, out Dictionary<string, LoadItem> subDic))
            {
                return;
            }
            if (!subDic.TryGetValue(assetName, out LoadItem loadItem))
            {
                return;
            }
            loadItem.count++;
            // count tallies completions, but the wait frames keep the values of the first
            // completion only.
            if (loadItem.count == 1)
            {
                loadItem.waitDownloadFrame = waitDownloadFrame;
                loadItem.waitLoadFrame = waitLoadFrame;
            }
        }

        /// <summary>
        /// 切换优先级只对新的请求有效，对已经正在加载的资源（比如正在下载或者异步加载中）是没有作用的
        /// </summary>
        /// <param name="bundleName"></param>
        /// <param name="assetName"></param>
        /// <param name="loadPriority"></param>
        public void ChangeLoadPriority(string bundleName, string assetName, WebGLLoadUtility.LoadPriority loadPriority)
        {
            if (!isOpen)
                return;
            if (!this.abAssetLoadDic.TryGetValue(bundleName, out Dictionary<string, LoadItem> subDic))
            {
                return;
            }
            if (!subDic.TryGetValue(assetName, out LoadItem loadItem))
            {
                return;
            }
            //已经加载的则不能被改了
            if (loadItem.count == 0)
                loadItem.loadPriority = loadPriority;
        }

        private void Report(Action<bool, string> callback)
        {
            string fileName = string.Format("{0}_load.csv", WebGLProfiles.GetTitle());
            StringBuilder sb = new StringBuilder();
            sb.Append("Index, Name, AssetBundle, Time(s), WaitDownloadFrame, WaitLoadFrame, Async, Priority, RoleLevel, Count\n");
            // Index is the position in loadList, so event rows take index numbers too.
            for (int i = 0; i < loadList.Count; i++)
            {
                var item = loadList[i];
                if (item.recordType == RecordType.LoadAsset)
                {
                    // The time uses InvariantCulture with three decimals so that a comma decimal
                    // separator cannot split the CSV field: 12.34567 becomes 12.346.
                    sb.AppendFormat("{0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}, Lv.{8}, {9}\n", i,
                    item.assetName, item.bundleName, item.time.ToString("0.000", System.Globalization.CultureInfo.InvariantCulture),
                        item.waitDownloadFrame, item.waitLoadFrame,
                        item.isAsync, item.loadPriority.ToString(),
                        item.roleLevel, item.count);
                }
                else if (item.recordType == RecordType.Event)
                {
                    sb.AppendFormat("{0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}, Lv.{8}, {9}\n", i,
                    item.assetName, "-", item.time.ToString("0.000", System.Globalization.CultureInfo.InvariantCulture),
                        "-", "-",
                        "-", "-",
                        item.roleLevel, "-");
                }
            }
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
            stringBuilder.AppendLine("【Load】");
            stringBuilder.AppendLine("待完善");
        }
        #endregion
    }
}
