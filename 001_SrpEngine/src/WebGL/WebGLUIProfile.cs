/*
 * Tracks UI views opened and closed through event names of the form "OpenView name" and "CloseView
 * name", measuring how long each stays open and the highest draw call count reported while it was
 * the top view. Open views live in openUIDic and openViewList as pooled UIItems; closing one folds
 * it into a per-name RecordItem in recordDic. Stop passes the open view names to OnCloseView and
 * uploads recordDic as a CSV, and Start calls OnOpenView for names left in stoppedViewNames.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine.Events;
using SrpEngine.Modules;

namespace SrpEngine.WebGL
{
    /// <summary>
    /// Dc、UI数量、打开时间
    /// </summary>
    public class WebGLUIProfile : WebGLBaseProfile
    {
        /// <summary>
        /// Shared by all instances; the callback given to the pool calls Clear on an item.
        /// </summary>
        private static ObjectPool<UIItem> uiItemPool = new ObjectPool<UIItem>((UIItem l) =>{ l.Clear(); });
        /// <summary>
        /// Each instance keeps its own stack of open views; the last entry is treated as the
        /// top view.
        /// </summary>
        private List<UIItem> openViewList = new List<UIItem>();
        /// <summary>
        /// Names saved by Stop for Start to open again; OnCloseView removes a name from it.
        /// </summary>
        private List<string> stoppedViewNames = new List<string>();

        /// <summary>
        /// Cumulative per-name totals that no code here clears, so every upload reports all
        /// closings so far.
        /// </summary>
        private Dictionary<string, RecordItem> recordDic = new Dictionary<string, RecordItem>();
        /// <summary>
        /// Keyed by view name, so a name can be open only once at a time.
        /// </summary>
        private Dictionary<string, UIItem> openUIDic = new Dictionary<string, UIItem>();

        /// <summary>
        /// Gates only RecordGLRenderInfo; view tracking through AddEventName runs whether or not
        /// the profile is open.
        /// </summary>
        private bool isOpen = false;

        public override void Start()
        {
            isOpen = true;
            foreach (var name in stoppedViewNames)
            {
                OnOpenView(name);
            }
            stoppedViewNames.Clear();
        }
        public override void Stop(Action<bool, string> callback)
        {
            isOpen = false;
            stoppedViewNames.AddRange(openUIDic.Keys);
            foreach (var name in stoppedViewNames)
            {
                OnCloseView(name);
            }
            Report(callback);
        }

        public override void AddEventName(string eventName)
        {
            if(eventName.StartsWith("OpenView "))
            {
                // "OpenView " is 9 characters, so "OpenView Bag" yields "Bag"; "CloseView " is 10.
                OnOpenView(eventName.Substring(9));
            }
            else if(eventName.StartsWith("CloseView "))
            {
                OnCloseView(eventName.Substring(10));
            }
        }
        private void OnOpenView(string viewName)
        {
            // A second open of an already open name is ignored and keeps the first open time.
            if(openUIDic.TryGetValue(viewName, out var item))
            {
                return;
            }

            item = uiItemPool.Get();
            item.name = viewName;
            item.openTime = SRPTime.GetFrameTime();
            openUIDic.Add(viewName, item);
            openViewList.Add(item);
        }
        private void OnCloseView(string viewName)
        {
            stoppedViewNames.Remove(viewName);
            if(!openUIDic.TryGetValue(viewName, out var item))
            {
                return;
            }

            // Removed by reference, so the previous open view becomes the top.
            openViewList.Remove(item);
            if (!recordDic.TryGetValue(viewName, out var record))
            {
                record = new RecordItem();
                record.name = viewName;
                recordDic.Add(viewName, record);
            }

            // Example: opened at 10.0 s and closed at 14.5 s adds 4.5 to totalTime; dc keeps the
            // highest peak over all openings.
            record.openCount++;
            record.totalTime += SRPTime.GetFrameTime() - item.openTime;
            record.dc = (item.dc > record.dc ? item.dc : record.dc);

            openUIDic.Remove(viewName);
            // The item goes back to the pool only after its values are read, since the pool
            // callback clears them.
            uiItemPool.Release(item);
        }

        /// <summary>
        /// Attributes the given draw call count to the last opened view still open, keeping its
        /// maximum, so 120 then 80 leaves 120; ignored while closed or with no view open.
        /// </summary>
        public void RecordGLRenderInfo(int dc)
        {
            if(!isOpen)
            {
                return;
            }

            if(openViewList.Count <= 0)
            {
                return;
            }

            //归赖最上层
            UIItem item = openViewList[openViewList.Count -1];
            item.dc = (dc > item.dc ? dc : item.dc);
        }

        private void Report(Action<bool, string> callback)
        {
            //写入文件
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.AppendLine("name, openCount, totalTime(s), dc");
            foreach (var pair in recordDic)
            {
                RecordItem item = pair.Value;
                // totalTime is truncated to whole seconds, e.g. 12.7 prints 12.
                stringBuilder.Append(string.Format("{0},{1},{2},{3}\n", item.name, item.openCount, (int)item.totalTime, item.dc));
            }

            string filePath = string.Format("{0}_ui.csv", WebGLProfiles.GetTitle());
            WebGLLoadUtility.iWebglLoad.UploadFile(filePath, stringBuilder.ToString(),"application/csv", callback);
        }

        /// <summary>
        /// Uploads first, then appends the UI section to the caller's builder inside the upload
        /// callback and passes the result on.
        /// </summary>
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
            stringBuilder.AppendLine("【UI】");
            stringBuilder.AppendLine("待完善");
        }

        public class UIItem
        {
            public string name;
            public float openTime;
            public int dc;

            public void Clear()
            {
                name = string.Empty;
                openTime = 0f;
                dc = 0;
            }
        }

        public class RecordItem
        {
            public string name;
            public int openCount;
            public float totalTime;
            public int dc;
        }
    }
} 
