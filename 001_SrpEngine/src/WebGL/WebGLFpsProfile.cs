/*
 * Samples every frame while open to build a per-interval FPS log and a bounded window of recent
 * frame times, then uploads the log as a CSV and adds a CPU summary to a shared report. Update
 * sends each frame's deltaTime down two paths. UpdateLowFps keeps the window that the session
 * average and 1% low are computed from. UpdateFps gathers frame count, worst frame and worst Lua
 * cost into a RecordItem row each time the integer frame time advances. BeginModuleCall and
 * EndModuleCall pairs add Stopwatch ticks per module within a frame, and UpdateFps reads and
 * clears them; event names are grouped under the same integer time so Report can attach them to
 * the matching row.
 */
using System.Collections.Generic;
using UnityEngine;

using System.Diagnostics;
using System.Text;
using SrpEngine.Modules;

namespace SrpEngine.WebGL
{
    /// <summary>
    /// 性能分析模块-帧数分析
    /// </summary>
    public class WebGLFpsProfile : WebGLBaseProfile
    {

        /// <summary>
        /// MaxCount is not a module; Start uses its value as the number of entries to create in
        /// moduleCallDic.
        /// </summary>
        public enum FPSModuleType
        {
            Lua,
            MaxCount,
        }

        /// <summary>
        /// One CSV row holding values gathered between two changes of the integer frame time,
        /// stored under the later time.
        /// </summary>
        class RecordItem
        {
            public int time;
            public float avgFps;
            public float maxFrameTime;
            /// <summary>
            /// Largest single-frame Lua cost in Stopwatch ticks, not milliseconds; Report converts
            /// it.
            /// </summary>
            public float maxLuaFrameTime;
        }

        class ModuleCallItem
        {
            public string name;
            /// <summary>
            /// Stopwatch ticks at the last BeginModuleCall, truncated to int.
            /// </summary>
            public int callTimeStamp;
            /// <summary>
            /// Ticks summed over every begin/end pair in the current frame; UpdateFps resets it
            /// once per frame.
            /// </summary>
            public int totalCostTime;
        }


        /// <summary>
        /// Event names keyed by the integer frame time at which they were added, looked up by
        /// RecordItem.time in Report.
        /// </summary>
        private Dictionary<int, List<string>> eventDic = new Dictionary<int, List<string>>();
        private List<RecordItem> recordList = new List<RecordItem>();
        /// <summary>
        /// Capacity of the frame-time window used for the average and 1% low figures.
        /// </summary>
        private int maxFrameSaveCount = 216000;
        /// <summary>
        /// Window of recent deltaTime values written at curFramePointer; totalFrameCost is the
        /// running sum of its contents.
        /// </summary>
        private List<float> frameList = new List<float>();
        private Dictionary<FPSModuleType, ModuleCallItem> moduleCallDic = new Dictionary<FPSModuleType, ModuleCallItem>();
        private GenerateData generateData = new GenerateData();



        private bool isOpen;
        private float timer;
        private int frameCounter;
        private int lastCalcFpsTime;
        private float maxFrameTime;
        private int curFramePointer;
        private float totalFrameCost;
        private Stopwatch startWatch;
        /// <summary>
        /// Worst per-frame Lua cost in ticks within the current row interval; folded into
        /// generateData.maxLuaFrameTime, then cleared.
        /// </summary>
        private int maxLuaFrameTime;



        public override void Start()
        {
            isOpen = true;

            // Samples from an earlier run are kept instead of reallocating, so a restart continues
            // the same window.
            if (frameList.Count <= 0)
            {
                frameList = new List<float>(maxFrameSaveCount);
            }
            // Entries are created once; BeginModuleCall and EndModuleCall index the dictionary
            // directly and would throw KeyNotFoundException for a type without one.
            if (moduleCallDic.Count <= 0)
            {
                for (int i = 0; i < (int)FPSModuleType.MaxCount; i++)
                {
                    moduleCallDic.Add((FPSModuleType)i, new ModuleCallItem());
                }
            }
            // A fresh watch on each Start, so tick timestamps from a previous run are not mixed
            // into this one.
            startWatch = new Stopwatch();
            startWatch.Restart();

        }

        public override void Stop(System.Action<bool, string> callback)
        {
            isOpen = false;
            Report(callback);

            if (startWatch != null)
            {
                startWatch.Stop();
                startWatch = null;
            }
        }


        public override void AddEventName(string eventName)
        {
            // The base call runs even when closed; only the local grouping is gated by isOpen.
            base.AddEventName(eventName);
            if (!isOpen)
            {
                return;
            }

            // Same integer key that UpdateFps stores in RecordItem.time, which is how events line
            // up with CSV rows.
            int time = (int)SRPTime.GetFrameTime();
            List<string> eventList;
            if (!eventDic.TryGetValue(time, out eventList))
            {
                eventList = new List<string>();
                eventDic.Add(time, eventList);
            }
            eventList.Add(eventName);
        }

        public void BeginModuleCall(FPSModuleType moduleType)
        {
            if (!isOpen)
            {
                return;
            }
            // Overwrites the timestamp, so a repeated begin for one module counts only from the
            // latest begin.
            moduleCallDic[moduleType].callTimeStamp = (int)startWatch.ElapsedTicks;
        }

        public void EndModuleCall(FPSModuleType moduleType)
        {
            if (!isOpen)
            {
                return;
            }
            var item = moduleCallDic[moduleType];
            // Example: a begin at 1,000 ticks and an end at 6,000 ticks adds 5,000; several pairs
            // in one frame add up.
            var costTime = (int)startWatch.ElapsedTicks - item.callTimeStamp;
            item.totalCostTime += costTime;
        }

        public override void Update()
        {
            if (!isOpen)
            {
                return;
            }

            float deltaTime = Time.deltaTime;
            UpdateLowFps(deltaTime);
            UpdateFps(deltaTime);
        }

        private void UpdateLowFps(float deltaTime)
        {
            // Moves the write position back to the start, so older samples are overwritten in
            // order instead of the list growing further.
            if (curFramePointer > maxFrameSaveCount)
            {
                curFramePointer = 0;
            }

            // While the list is still filling, append; afterwards replace the oldest slot and
            // adjust the running sum by the difference, so the total never needs a full recount.
            if (curFramePointer >= frameList.Count)
            {
                totalFrameCost += deltaTime;
                frameList.Add(deltaTime);
            }
            else
            {
                totalFrameCost -= frameList[curFramePointer];
                frameList[curFramePointer] = deltaTime;
                totalFrameCost += deltaTime;
            }
            curFramePointer++;
        }

        private void UpdateFps(float deltaTime)
        {
            frameCounter++;
            timer += deltaTime;

            if (deltaTime > maxFrameTime)
            {
                maxFrameTime = deltaTime;
            }

            // Lua cost is taken per frame: the frame's summed ticks become a candidate maximum and
            // are cleared so the next frame starts at zero.
            var item = moduleCallDic[FPSModuleType.Lua];
            if (item.totalCostTime > maxLuaFrameTime)
            {
                maxLuaFrameTime = item.totalCostTime;
            }
            item.totalCostTime = 0;


            int time = (int)SRPTime.GetFrameTime();
            // The first sample only sets the baseline, so no row is written until the integer time
            // moves past it.
            if (lastCalcFpsTime <= 0)
            {
                lastCalcFpsTime = time;
            }

            // All frames until the integer time advances feed the same counters and produce one
            // row.
            if (time <= lastCalcFpsTime)
            {
                return;
            }

            RecordItem recordItem = new RecordItem();
            recordItem.time = time;
            // Example: 58 frames whose deltaTimes sum to 1.0 give 58 FPS for the row.
            recordItem.avgFps = frameCounter / timer;
            recordItem.maxFrameTime = maxFrameTime;
            recordItem.maxLuaFrameTime = maxLuaFrameTime;
            recordList.Add(recordItem);

            timer = 0;
            frameCounter = 0;
            lastCalcFpsTime = time;
            maxFrameTime = 0;

            // Keeps the session-wide worst Lua frame before the per-row maximum is cleared.
            generateData.maxLuaFrameTime = maxLuaFrameTime > generateData.maxLuaFrameTime ? maxLuaFrameTime : generateData.maxLuaFrameTime;
            maxLuaFrameTime = 0;

        }
        private void Report(System.Action<bool, string> callback)
        {
            // Ticks become milliseconds as ticks * 1000 / Frequency; with a frequency of
            // 10,000,000, 50,000 ticks give 5 ms. The long cast keeps the multiply out of int
            // range.
            long Freq = System.Diagnostics.Stopwatch.Frequency;
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("AvgFPS, FrameTime(ms), LuaTime(ms), Event");
            for (int i = 0; i < recordList.Count; i++)
            {
                RecordItem item = recordList[i];
                string fpsStr = item.avgFps.ToString("0.0");
                float frameTime = item.maxFrameTime * 1000;
                var luaTime = (long)item.maxLuaFrameTime * 1000 / Freq;
                sb.Append($"{ fpsStr}," +
                    $"{frameTime},{luaTime},");
                List<string> _eventList;
                // Events sharing this row's time key go after the last column; commas become
                // spaces so they cannot split CSV columns, and each ends with ';'.
                if (eventDic.TryGetValue(item.time, out _eventList))
                {
                    for (int j = 0; j < _eventList.Count; j++)
                    {
                        sb.AppendFormat("{0};", _eventList[j].Replace(',', ' '));
                    }
                }

                //缓存数据
                if (i == 0)
                {
                    // The summary is written only on the first row, so with no rows generateData
                    // keeps its earlier values and the CSV has no summary.
                    float avgFps = GetAverageFps();
                    float lowFps = GetLowFps(0.01f);
                    generateData.avgFps = avgFps;
                    generateData.lowFps = lowFps;
                    generateData.luaAvgCost = GetLuaAvgCost();
                    sb.AppendFormat("Show{{AvgFps:{0} 1%Low:{1}}}", avgFps, lowFps);
                }
                sb.Append("\n");
            }
            string filename = $"{WebGLProfiles.GetTitle()}_fps_graph.csv";
            WebGLLoadUtility.iWebglLoad.UploadFile(filename, sb.ToString(), "application/txt", callback);
        }

        /// <summary>
        /// 计算平均帧率
        /// </summary>
        /// <returns></returns>
        private float GetAverageFps()
        {
            // -1 marks an empty window.
            float fps = -1;

            if (totalFrameCost > 0 && frameList.Count > 0)
            {
                // Mean frame time over the window, inverted: 60 samples summing to 1.0 give 60
                // FPS.
                float fpsTime = totalFrameCost / frameList.Count;
                fps = 1.0f / fpsTime;
            }
            return fps;
        }

        /// <summary>
        /// 计算1%Low帧率
        /// </summary>
        /// <returns></returns>
        private float GetLowFps(float percent)
        {
            float fps = -1;
            // Example: 1,000 samples at 0.01 give a count of 10; under 100 samples the count is 0
            // and -1 is returned.
            int count = (int)(frameList.Count * percent);
            if (count > 0)
            {
                // Sorting a copy leaves the window's order, which the write position depends on,
                // untouched.
                List<float> tempList = new List<float>(frameList);
                tempList.Sort();
                float fpsTime = 0;
                // Walks back from the end of the ascending sort to take the count longest frame
                // times; their mean, inverted, is the 1% low, so a mean of 0.05 s gives 20 FPS.
                for (int i = tempList.Count - 1; i >= tempList.Count - count; i--)
                {
                    fpsTime += (float)tempList[i];
                }
                fpsTime = fpsTime / count;
                fps = 1.0f / fpsTime;
            }
            return fps;
        }


        private float GetLuaAvgCost()
        {
            long Freq = System.Diagnostics.Stopwatch.Frequency;

            long total = 0;
            for (int i = 0; i < recordList.Count; i++)
            {
                // Each row's worst Lua frame is converted to whole milliseconds before summing, so
                // the result is the mean of per-row maxima, not of every frame.
                total += (long)recordList[i].maxLuaFrameTime * 1000 / Freq;
            }
            // Integer division drops parts of a millisecond; no records give 0.
            return recordList.Count > 0 ? total / recordList.Count : 0;
        }


        public override void GenerateReport(StringBuilder stringBuilder, System.Action<bool, string> callBack)
        {
            // Report fills generateData; the summary is written once its upload calls back.
            Report((isSucc, info) =>
            {
                stringBuilder.AppendLine();
                stringBuilder.AppendLine("【CPU性能】");
                stringBuilder.AppendLine($"平均帧率: {generateData.avgFps.ToString("0.0")},  1%Low：{generateData.lowFps.ToString("0.0")}");
                long freq = System.Diagnostics.Stopwatch.Frequency;
                // maxLuaFrameTime is still in ticks here and goes through the same conversion
                // Report uses.
                long maxLuaTime = (long)generateData.maxLuaFrameTime * 1000 / freq;
                stringBuilder.AppendLine($"Lua平均耗时: {generateData.luaAvgCost}ms,  最大耗时：{maxLuaTime}ms");
                // The outer callback gets the upload's own result, after the summary lines are
                // appended.
                callBack(isSucc, info);
            });
        }

        /// <summary>
        /// Session summary read by GenerateReport; Report refreshes it from the first row.
        /// </summary>
        class GenerateData
        {
            public float avgFps;
            public float lowFps;
            public float luaAvgCost;
            public int maxLuaFrameTime;
        }
    }
}
