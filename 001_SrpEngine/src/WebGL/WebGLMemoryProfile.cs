/*
 * Samples memory once per whole second of frame time while open: mono, reserved and graphics bytes
 * converted to MB, and the Lua figure divided by 1024, with event names bucketed under the same
 * second and peak values tracked. Stop or GenerateReport starts a report that uploads the memory
 * log at once. Update then turns the samples into CSV rows in batches over several frames and
 * uploads the graph, and the report's callback fires after that upload. The peaks feed the text
 * written by AnalyzeReport.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace SrpEngine.WebGL
{
    /// <summary>
    /// 检测内存
    /// </summary>
    public class WebGLMemoryProfile : WebGLBaseProfile
    {
        #region 内存
        private bool isOpen;//标志是否已经开始
        
        private List<MemItem> memList = new List<MemItem>();
        /// <summary>
        /// Keyed by integer second of frame time, the same value stored in MemItem.time, so the
        /// events for a second land in that sample's row.
        /// </summary>
        private Dictionary<int, List<string>> eventDic = new Dictionary<int, List<string>>();
        private List<string> memLogList = new List<string>();

        private class EventItem
        {
            public int second;
            public List<string> eventList = new List<string>();
        }

        private class MemItem
        {
            public float mono;
            public float reserve;
            public float graphic;
            public float lua;
            public int time;
        }

        /// <summary>
        /// Starts at 0, so no sample is taken while frame time is below one second.
        /// </summary>
        private int lastCalcMemTime = 0;//上次计算的秒
        #endregion
        
        public bool IsOpen()
        {
            return isOpen;
        }

        public override void Start()
        {
            isOpen = true;
        }

        public override void Stop(Action<bool, string> callback)
        {
            isOpen = false;
            Report(callback);
        }

        /// <summary>
        /// Accepted only while open; lines accumulate across reports, and each report uploads the
        /// whole list.
        /// </summary>
        public void AddMemoryLog(string log)
        { 
            if(!isOpen){
                return;
            }
            memLogList.Add(log); 
        }

        public override void AddEventName(string eventName)
        {
            if (!isOpen)
            {
                return;
            }
            int second = (int)SrpEngine.Modules.SRPTime.GetFrameTime();
            List<string> eventList;
            if (!eventDic.TryGetValue(second, out eventList))
            {
                eventList = new List<string>();
                eventDic.Add(second, eventList);
            }

            eventList.Add(eventName);
        }

        private GenerateData generateData = new GenerateData();
        private class GenerateData
        {
            public float mono;
            public float reserve;
            public float graphic;
            public float lua;
        }

        /// <summary>
        /// Step reporting continues after Stop, because isOpen only gates sampling.
        /// </summary>
        public override void Update()
        {
            if (isStepReporting)
            {
                UpdateStepReport();
            }
            if (isOpen)
            {
                UpdateMem();
            }
        }

        private void UpdateMem()
        {
            int time = (int)SrpEngine.Modules.SRPTime.GetFrameTime();
            if (lastCalcMemTime == time)
            {
                return;
            }

            lastCalcMemTime = time;
            float monoMB = WebGLMemory.monoMem / 1024f / 1024f;
            float reserveMB = WebGLMemory.reserveMem / 1024f / 1024f;
            float graphicMB = WebGLMemory.graphicMem / 1024f / 1024f;
            float luaMB = (float)(WebGLProfiles.GetLuaMem() / 1024.0);

            MemItem item = new MemItem();
            item.mono = monoMB;
            item.reserve = reserveMB;
            item.graphic = graphicMB;
            item.lua = luaMB;
            item.time = time;

            memList.Add(item);

            // Peaks cover every sample since the instance was created, not just one report.
            generateData.mono = monoMB > generateData.mono ? monoMB : generateData.mono;
            generateData.reserve = reserveMB > generateData.reserve ? reserveMB : generateData.reserve;
            generateData.graphic = graphicMB > generateData.graphic ? graphicMB : generateData.graphic;
            generateData.lua = luaMB > generateData.lua ? luaMB : generateData.lua;
        }

        #region 上报
        private Action<bool, string> reportCallback;
        /// <summary>
        /// 上报流程
        /// </summary>
        private void Report(Action<bool, string> callback)
        {
            // A second Report started before the first finishes replaces this callback and
            // restarts the CSV from the header.
            reportCallback = callback;
            //开始上报内存图
            isStepReporting = true;
            stepReportCount = 0;
            reportStringBuilder = new StringBuilder();
            reportStringBuilder.AppendLine("Mono,Reserve,Graphic,Lua,Event");

            //上报内存报错详情
            this.ReportMemLog();
        }

        /// <summary>
        /// 上传内存报错信息文件
        /// </summary>
        private void ReportMemLog()
        {
            // The upload result of the log file is ignored; the report callback covers only the
            // graph upload.
            StringBuilder stringBuilder = new StringBuilder();
            foreach (string item in memLogList)
            {
                stringBuilder.Append(item);
                stringBuilder.AppendLine();
            }

            string fileName = $"{WebGLProfiles.GetTitle()}_memlog.txt";
            //JS方法调用上传
            WebGLLoadUtility.iWebglLoad.UploadFile(fileName, stringBuilder.ToString(), "application/txt", (bool isSucc,string info) => {
            });
        }

        //只提供给该函数使用
        private StringBuilder reportStringBuilder = null;
        private bool isStepReporting;//是否正在上报内存图
        //循环内的变量
        private int stepReportCount = 0;//位置

        /// <summary>
        /// 上报一部分流程
        /// 逐条记录会导致堆增长频繁
        /// </summary>
        private void UpdateStepReport()
        {
            // Handles an empty sample list: the first Update then uploads the header alone.
            if (stepReportCount >= memList.Count)
            {
                this.OnStepReportComplete();
                return;
            }

            int count = 0;
            // count runs from 0 up to 1000, so up to 1001 rows per frame, e.g. 2500 samples finish
            // in three frames of 1001, 1001 and 498 rows.
            while (stepReportCount < memList.Count && count <= 1000)
            {
                int currIndex = stepReportCount;
                stepReportCount++;
                count++;

                MemItem memItem = memList[currIndex];
                // Invariant culture keeps '.' as the decimal mark, so commas only separate
                // columns.
                reportStringBuilder.Append($"{memItem.mono.ToString("0.0", System.Globalization.CultureInfo.InvariantCulture)},{memItem.reserve.ToString("0.0", System.Globalization.CultureInfo.InvariantCulture)},{memItem.graphic.ToString("0.0", System.Globalization.CultureInfo.InvariantCulture)},{memItem.lua.ToString("0.0", System.Globalization.CultureInfo.InvariantCulture)},");

                List<string> eventList;
                if (eventDic.TryGetValue(memItem.time, out eventList))
                {
                    for (int j = 0; j < eventList.Count; j++)
                    {
                        // Commas inside event names become spaces so they cannot split columns;
                        // the events for a second are joined with ';' in the last column.
                        reportStringBuilder.AppendFormat("{0};", eventList[j].Replace(',', ' '));
                    }
                }
                reportStringBuilder.Append("\n");

                //完成时
                if (stepReportCount == memList.Count)
                {
                    this.OnStepReportComplete();
                }
            }
        }

        /// <summary>
        /// 上报处理完成
        /// </summary>
        private void OnStepReportComplete()
        {
            // Cleared before the upload so Update stops stepping; the builder is dropped
            // afterwards, and the next Report creates a new one.
            isStepReporting = false;

            //======step1:上传内存图=========//
            string fileName = $"{WebGLProfiles.GetTitle()}_mem_graph.csv";
            //JS方法调用上传
            WebGLLoadUtility.iWebglLoad.UploadFile(fileName, reportStringBuilder.ToString(), "application/txt", this.reportCallback);
            reportStringBuilder.Clear();
            reportStringBuilder = null;
        }
        #endregion

        /// <summary>
        /// Does not change isOpen, so sampling continues while and after this report is built.
        /// </summary>
        public override void GenerateReport(StringBuilder stringBuilder, Action<bool, string> callBack)
        {
            //上报完成后,分析数据
            this.Report((bool isSucc, string info) =>
            {
                this.AnalyzeReport(stringBuilder);
                callBack(isSucc, info);
            });
        }

        //延时分析
        private void AnalyzeReport(StringBuilder stringBuilder)
        {
            stringBuilder.AppendLine();
            stringBuilder.AppendLine("【Memory】");
            // Peaks are formatted with the current culture here, unlike the invariant formatting
            // used in the CSV.
            stringBuilder.AppendLine(string.Format("内存峰值：Reserve:{0}, Mono:{1}, Graphic:{2}, Lua:{3}", 
                generateData.reserve.ToString("0.0"), generateData.mono.ToString("0.0"), generateData.graphic.ToString("0.0"), generateData.lua.ToString("0.0")));
        }
    }
}
