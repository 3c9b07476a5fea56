/*
 * Collects nested timing samples between Begin and End calls, writes those longer than one
 * millisecond as Chrome trace-event JSON, and uploads the result. Begin interns the name and
 * pushes the new record index on a stack, and End pops it and stores the elapsed ticks, so calls
 * must nest like brackets. Stop starts the report, which Update builds in bounded slices over
 * later frames. Update must keep running until the callback passed to Stop fires.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using UnityEngine;

namespace SrpEngine.WebGL
{
    public class WebGLCpuProfile: WebGLBaseProfile
    {
        /// <summary>
        /// Indices of records whose End is still pending. The top entry is the innermost open
        /// sample.
        /// </summary>
        private Stack<int> callStacks = new Stack<int>();
        /// <summary>
        /// Interned names: each distinct name gets the next namePool index once, so records store
        /// an int instead of a string.
        /// </summary>
        private Dictionary<string, int> nameIndexDic = new Dictionary<string, int>();
        private List<string> namePool = new List<string>();
        /// <summary>
        /// Three parallel lists with one entry per Begin: the name index, the start ticks, and the
        /// duration ticks, which stays 0 until End.
        /// </summary>
        private List<int> recordNameIndexList = new List<int>();
        private List<long> recordCallTimeStampList = new List<long>();
        private List<int> recordCostTimeList = new List<int>();

        private bool isOpen = false;
        private bool isUseCompress = false;
        private Stopwatch startWatch = null;
        
        private bool isStepReporting = false;
        private int stepReportCount = 0;

        private StringBuilder reportStringBuilder;
        private Action<bool, string> reportCallback;

        /// <summary>
        /// Restarts the clock and turns compression off, so SetUseCompress takes effect only if
        /// called after Start. Earlier records are not cleared here.
        /// </summary>
        public override void Start()
        {
            isOpen = true;
            isUseCompress = false;
            startWatch = new Stopwatch();
            startWatch.Restart();
        }

        /// <summary>
        /// Report only queues the work and keeps the callback. The watch can be dropped afterwards
        /// because the report reads only stored ticks.
        /// </summary>
        public override void Stop(Action<bool, string> callBack)
        {
            isOpen = false;
            Report(callBack);
            callStacks.Clear();
            if (null != startWatch)
            {
                startWatch.Stop();
                startWatch = null;
            }
        }

        public void SetUseCompress(bool value)
        {
            isUseCompress = value;
        }
        
        public override void Update()
        {
            if (isStepReporting)
            {
                UpdateStepReport();
            }
        }

        public void Begin(string name)
        {
            if (!isOpen)
            {
                return;
            }

            if (!nameIndexDic.TryGetValue(name, out var nameIndex))
            {
                nameIndex = namePool.Count;
                nameIndexDic.Add(name, namePool.Count);
                namePool.Add(name);
            }

            var recordIndex = recordNameIndexList.Count;
            callStacks.Push(recordIndex);
            recordNameIndexList.Add(nameIndex);
            // Ticks are stored as long, since an int wraps after a few minutes at 10 MHz.
            recordCallTimeStampList.Add(startWatch.ElapsedTicks);
            recordCostTimeList.Add(0);
        }

        public void End()
        {
            if (!isOpen)
            {
                return;
            }

            // An End with no open Begin is ignored.
            if (!callStacks.TryPop(out var recordIndex))
            {
                return;
            }

            var startTimeStamp = recordCallTimeStampList[recordIndex];
            recordCostTimeList[recordIndex] = (int)(startWatch.ElapsedTicks - startTimeStamp);
        }

        public int GetEvaluateSizeKb()
        {
            // Two 4-byte ints and an 8-byte long per record; for example 10,000 records give 156 KB.
            return recordCostTimeList.Count * (2 * 4 + 8) / 1024;
        }

        /// <summary>
        /// In compressed mode, the first line lists namePool in order so that entries can give a
        /// name index instead of the name.
        /// </summary>
        private void Report(Action<bool, string> callBack)
        {
            reportStringBuilder = new StringBuilder();
            stepReportCount = 0;

            if(isUseCompress)
            {
                reportStringBuilder.Append(string.Join(",", namePool));
                reportStringBuilder.Append("\n");
            }
            reportStringBuilder.Append("{\n\"traceEvents\": [\n");

            isStepReporting = true;
            reportCallback = callBack;
        }

        /// <summary>
        /// Each frame spends a budget of 1000: every record costs 1 and each written record costs
        /// 10 more. A frame therefore scans up to 1000 short records or writes up to 91 long ones,
        /// since 90 writes cost 990 and the 91st takes the budget to -1.
        /// </summary>
        private void UpdateStepReport()
        {
            int maxStepReport = 1000;
            var freq = Stopwatch.Frequency;
            while (stepReportCount < recordNameIndexList.Count && maxStepReport > 0)
            {
                var index = stepReportCount;
                stepReportCount++;
                maxStepReport--;

                //微秒
                long costTime = recordCostTimeList[index] * 1000000L / freq;
                // With a 10 MHz clock, 25,000 ticks give 2,500 µs and are written. Records that
                // never got an End keep 0 and are skipped.
                if(costTime > 1000)
                {
                    maxStepReport -= 10;

                    var nameIndex = recordNameIndexList[index];
                    var name = namePool[nameIndex];
                    long callTime = recordCallTimeStampList[index] * 1000000L / freq;
                    var reportStr = string.Empty;
                    if(isUseCompress)
                    {
                        // Compressed entries are nameIndex,duration,start, each followed by a
                        // comma.
                        reportStr = string.Format("{0},{1},{2},\n", nameIndex, costTime, callTime);
                    }
                    else
                    {
                        reportStr = string.Format("{{\"name\": \"{0}\", \"ph\": \"X\", \"dur\": {1}, \"ts\": {2}, \"pid\": 1}},\n", name, costTime, callTime);
                    }
                    reportStringBuilder.Append(reportStr);
                }
            }
            // Completion is checked after the loop, so an empty record list completes on the first
            // Update.
            if (stepReportCount == recordNameIndexList.Count)
            {
                OnStepReportComplete();
            }
        }

        private void OnStepReportComplete()
        {
            isStepReporting = false;
            // Drops the trailing ",\n" of the last entry, if any, before closing the array.
            if (reportStringBuilder[reportStringBuilder.Length - 2] == ',')
                reportStringBuilder.Remove(reportStringBuilder.Length - 2, 2);
            reportStringBuilder.Append("]}");

            string text = reportStringBuilder.ToString();
            string fileName = $"{WebGLProfiles.GetTitle()}_cpuprofile.json";

            // Records are cleared only after a successful upload, so a failed upload keeps them
            // for the next report. The callback given to Stop fires from here.
            WebGLLoadUtility.iWebglLoad.UploadFile(fileName, text, "application/json", (bool succ, string info) => 
            {
                if(succ)
                {
                    recordNameIndexList.Clear();
                    recordCallTimeStampList.Clear();
                    recordCostTimeList.Clear();
                }
                reportCallback(succ, info);
            });
        }
    }
}
