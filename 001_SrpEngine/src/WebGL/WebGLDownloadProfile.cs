/*
 * Records a timeline of resource downloads, event markers and Lzma unpack entries while the
 * profile is open, then writes them as CSV rows and uploads the file when stopped. Start sets the
 * open flag. OnDownloadStart creates one record per shortened name, and OnDownloadComplete fills
 * in cost time and size on the first completion while counting any later ones. Event and Lzma
 * calls append their own records. All records share one list in call order, and a record's
 * position in it becomes the Index column; the dictionary indexes only download records by name.
 */
using System.Text;
using System.Collections.Generic;
using System;
using SrpEngine.Modules;

namespace SrpEngine.WebGL
{
    public class WebGLDownloadProfile : WebGLBaseProfile
    {
        /// <summary>
        /// Gates every recording method. Stop clears it before building the report, so later calls
        /// add no rows.
        /// </summary>
        public bool isOpen;
        /// <summary>
        /// Holds all three record kinds in arrival order. Report walks it by index.
        /// </summary>
        private List<DownloadItem> downloadList = new List<DownloadItem>();
        /// <summary>
        /// Keyed by the shortened name, so a full URL on either update host and its relative form
        /// share one record.
        /// </summary>
        public Dictionary<string, DownloadItem> downloadDic = new Dictionary<string, DownloadItem>();

        public override void Start()
        {
            this.isOpen = true;
        }

        public override void Stop(Action<bool, string> callback)
        {
            this.isOpen = false;
            this.Report(callback);
        }

        private string GetShortName(string name)
        {
            if (name.StartsWith("http"))
            {
                if (name.StartsWith(WebGLUpdateUrl.UpdateUrl1))
                {
                    return name.Substring(WebGLUpdateUrl.UpdateUrl1.Length + 1);
                }
                if (name.StartsWith(WebGLUpdateUrl.UpdateUrl2))
                {
                    return name.Substring(WebGLUpdateUrl.UpdateUrl2.Length + 1);
                }
            }
            return name;
        }

        #region Event

        private bool isInsertEvent = true;
        /// <summary>
        /// Keeps each event name to a single row; repeated names are dropped.
        /// </summary>
        private HashSet<string> eventSet = new HashSet<string>();

        public override void AddEventName(string eventName)
        {
            if (!isOpen || !isInsertEvent || this.eventSet.Contains(eventName))
            {
                return;
            }

            // recordType is set explicitly here because the default enum value is Download.
            var item = new DownloadItem();
            item.name = $"【Event】{eventName}";
            item.recordType = RecordType.Event;
            item.reqDownloadTime = SRPTime.GetFrameTime();
            this.downloadList.Add(item);
            eventSet.Add(eventName);
        }
        #endregion

        #region Download
        public void OnDownloadStart(string name, int waitFrameInQueue = 0, WebGLLoadUtility.LoadPriority loadPriority = WebGLLoadUtility.LoadPriority.Normal)
        {
            if (!this.isOpen)
            {
                return;
            }

            // Local file loads are not tracked at all.
            if (name.StartsWith("file://"))
            {
                return;
            }
            name = GetShortName(name);
            // Only the first start for a name creates a record; later starts keep the original
            // request time, priority and queue wait.
            if (!this.downloadDic.TryGetValue(name, out var item))
            {
                // recordType is left at its default, Download, which is the branch Report uses for
                // these rows.
                item = new DownloadItem();
                item.name = name;
                item.loadPriority = loadPriority;
                item.waitFrameInQueue = waitFrameInQueue;
                item.reqDownloadTime = SRPTime.GetFrameTime();
                item.roleLevel = WebGLGameEngineEvent.roleLevel;

                this.downloadDic.Add(name, item);
                this.downloadList.Add(item);
            }
        }

        public void OnDownloadComplete(string name, int byteSize)
        {
            if (!this.isOpen)
            {
                return;
            }

            if (name.StartsWith("file://"))
            {
                return;
            }
            name = GetShortName(name);
            // A completion without a matching start is ignored.
            if (!this.downloadDic.TryGetValue(name, out var item))
            {
                return;
            }
            item.count++;

            // Only the first completion sets timing and size. For example, a start at 2.0 and a
            // completion at 2.5 give costTime 0.5, and later completions only raise count.
            if (item.count == 1)
            {
                item.costTime = SRPTime.GetFrameTime() - item.reqDownloadTime;
                item.size = byteSize;
            }
        }
        #endregion

        #region Lzma 解压资源
        /// <summary>
        /// Each call appends a new row with no deduplication, so the same file unpacked twice
        /// appears twice.
        /// </summary>
        public void OnUnCompressLzma(string lzmaName, string name, int byteSize)
        {
            if (!this.isOpen)
            {
                return;
            }

            var item = new DownloadItem();
            item.name = $"[Lzma] {lzmaName}:  {name}";
            item.recordType = RecordType.Lzma;
            item.reqDownloadTime = SRPTime.GetFrameTime();
            item.roleLevel = WebGLGameEngineEvent.roleLevel;
            item.size = byteSize;
            downloadList.Add(item);
        }
        #endregion

        private void Report(Action<bool, string> callback)
        {
            var fileName = $"{WebGLProfiles.GetTitle()}_download.csv";
            var stringBuilder = new StringBuilder();
            stringBuilder.Append("Index, Name, Time(s), CostTime(s), WaitFrameInQueue, Size(kb), Priority, RoleLevel, Count\n");
            for (var i = 0; i < this.downloadList.Count; i++)
            {
                var item = this.downloadList[i];
                if (item.recordType == RecordType.Download)
                {
                    // Size is shown in KB with one decimal, for example 2048 bytes gives "2.0".
                    // Times use three decimals.
                    stringBuilder.AppendFormat("{0}, {1}, {2}, {3}, {4}, {5}, {6}, Lv.{7}, {8}\n",
                        i, item.name, item.reqDownloadTime.ToString("0.000"), item.costTime.ToString("0.000"), item.waitFrameInQueue, (item.size / 1024f).ToString("0.0"), item.loadPriority.ToString(), item.roleLevel, item.count);
                }
                else if (item.recordType == RecordType.Event)
                {
                    // Event rows carry only their index, name, time and role level; the other
                    // columns are dashes.
                    stringBuilder.AppendFormat("{0}, {1}, {2}, {3}, {4}, {5}, {6}, Lv.{7}, {8}\n",
                        i, item.name, item.reqDownloadTime.ToString("0.000"), "-", "-", "-", "-", item.roleLevel, "-");
                }
                else if (item.recordType == RecordType.Lzma)
                {
                    stringBuilder.AppendFormat("{0}, {1}, {2}, {3}, {4}, {5}, {6}, Lv.{7}, {8}\n",
                        i, item.name, item.reqDownloadTime.ToString("0.000"), "-", "-", (item.size / 1024f).ToString("0.0"), "-", item.roleLevel, "-");
                }
            }
            // The callback receives the upload result unchanged.
            WebGLLoadUtility.iWebglLoad.UploadFile(fileName, stringBuilder.ToString(), "application/csv", callback);
        }


        //--------------------------------- 分析逻辑

        public override void GenerateReport(StringBuilder stringBuilder, Action<bool, string> callBack)
        {
            // The analysis text is appended only after the upload callback fires, whether or not
            // the upload succeeded.
            Report((bool isSucc, string info) =>
            {
                AnalyzeReport(stringBuilder);
                callBack(isSucc, info);
            });
        }

        private void AnalyzeReport(StringBuilder stringBuilder)
        {
            stringBuilder.AppendLine();
            stringBuilder.AppendLine("【Download】");
            stringBuilder.AppendLine("待完善");
        }


        //--------------------------------- 类型定义
        public enum RecordType
        {
            Download, //下载
            Event,//打点
            Lzma,//解压缩
        }

        public class DownloadItem
        {
            public RecordType recordType;
            public string name;
            public WebGLLoadUtility.LoadPriority loadPriority;
            public int count;
            public int size;
            public int waitFrameInQueue;
            public float reqDownloadTime;
            public float costTime;
            public int roleLevel;
        }
    }
}
