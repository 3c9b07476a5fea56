/*
 * Records timestamped login-phase events (steps, timed calls, WWW requests, downloads and socket
 * messages) into a static list, then uploads them as one text report. Every Log method returns
 * early unless Open has been called and TryCompleteLoginLog has not, so recording covers only the
 * span between those two calls. OnGameStop resets all state. Report puts totals computed from the
 * list ahead of the entries, and GenerateReport adds an analysis section to the caller's builder
 * once the upload finishes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SrpEngine.Modules;
using UnityEngine;

namespace SrpEngine.WebGL
{
    public class WebGLLoginLog
    {
        /// <summary>
        /// Set by Open and cleared by TryCompleteLoginLog or OnGameStop. Other code, such as the
        /// Lua bundle reader, checks it before building log text.
        /// </summary>
        public static bool isOpenLog = false;
        /// <summary>
        /// Once true, every Log method stays silent even if Open is called again; only OnGameStop
        /// clears it.
        /// </summary>
        private static bool IsAllStepComplete = false;
        
        /// <summary>
        /// Start time of the call being timed. There is a single slot, so a second begin before an
        /// end replaces the earlier start.
        /// </summary>
        private static float callBeginTimeStamp = 0f;
        
        /// <summary>
        /// One recorded entry: the formatted text plus the fields the summary sums. size and
        /// costTime stay 0 for every kind except call ends and download completions.
        /// </summary>
        public struct LogItem
        {
            public LogType logType;
            public string log;
            public float time;
            public int size;
            public float costTime;

            public LogItem(LogType logType, string log, float time, int size = 0, float costTime = 0f)
            {
                this.logType = logType;
                this.log = log;
                this.time = time;
                this.size = size;
                this.costTime = costTime;
            }
        }
        
        /// <summary>
        /// All entries in recording order; Report writes them out in this order.
        /// </summary>
        private static List<LogItem> allLogList = new List<LogItem>();
        /// <summary>
        /// Request entries keyed by URL, so a later completion can measure elapsed time. TryAdd
        /// keeps the first request when the same URL is requested again.
        /// </summary>
        private static Dictionary<string, LogItem> downloadLogDic = new Dictionary<string, LogItem>();
        
        public enum LogType
        {
            Step = 0,
            Call = 1,
            Download = 2,
            WWW = 3,
            Socket = 4
        }

        /// <summary>
        /// Returns the logger to its closed starting state and drops all entries, so a new session
        /// must call Open again.
        /// </summary>
        public static void OnGameStop()
        {
            isOpenLog = false;
            IsAllStepComplete = false;
            callBeginTimeStamp = 0;
            allLogList.Clear();
            downloadLogDic.Clear();
        }

        public static void Open()
        {
            isOpenLog = true;
        }

        public static void LogStep(string stepName)
        {
            if (!isOpenLog || IsAllStepComplete)
            {
                return;
            }
            // realtimeSinceStartup is wall-clock seconds since startup and is not affected by time
            // scale, so entries from different kinds can be compared.
            float curTime =  Time.realtimeSinceStartup;
            string log = $"【Step {curTime}】{stepName}";
            AddLog(new LogItem(LogType.Step, log, curTime));
        }

        public static void LogCall(string call, bool isCallEnd)
        {
            if (!isOpenLog || IsAllStepComplete)
            {
                return;
            }
            // A begin call only stores the timestamp and writes no entry. The end call writes one
            // entry whose cost is end minus begin: a begin at 12.0 s and an end at 12.75 s gives a
            // cost of 0.75.
            if (!isCallEnd)
            {
                callBeginTimeStamp = Time.realtimeSinceStartup;
                return;
            }
            float curTime = Time.realtimeSinceStartup;
            float costTime = curTime - callBeginTimeStamp;
            string log = $"【Step {curTime}】{call}, cost:{costTime}";
            AddLog(new LogItem(LogType.Call, log, curTime, 0, costTime));
        }

        public static void LogWWW(string url, int size = 0)
        {
            if (!isOpenLog || IsAllStepComplete)
            {
                return;
            }
            float curTime = Time.realtimeSinceStartup;
            // size/1024 is integer division, so 1500 bytes prints as 1kb and anything under 1024
            // bytes prints as 0kb.
            string log = $"【WWW {curTime}】{url}, size={size / 1024}kb";
            AddLog(new LogItem(LogType.WWW, log, curTime));
        }

        public static void LogReqDownload(string url, int size = 0)
        {
            if (!isOpenLog || IsAllStepComplete)
            {
                return;
            }
            float curTime = Time.realtimeSinceStartup;
            string log = $"【ReqDownload {curTime}】{url}, size={size / 1024}kb";
            // Request entries keep size and costTime at 0, so in the summary they add to the
            // download count but not to its size or time.
            LogItem item = new LogItem(LogType.Download, log, curTime);
            AddLog(item);
            downloadLogDic.TryAdd(url, item);
        }

        public static void LogDownloadComplete(string url,int size = 0)
        {
            if (!isOpenLog || IsAllStepComplete)
            {
                return;
            }
            float curTime = Time.realtimeSinceStartup;
            float costTime = 0f;
            // If no request was recorded for this URL, the cost stays 0.
            if (downloadLogDic.TryGetValue(url, out LogItem item))
            {
                costTime = curTime - item.time;
            }
            string log = $"【DownloadEnd {curTime}】{url}, size={size / 1024}kb, time={costTime}";
            // Only completion entries carry the byte size and elapsed time that the summary
            // totals.
            AddLog(new LogItem(LogType.Download, log, curTime, size, costTime));
        }
        
        public static void LogSocketMsg(string msg)
        {
            if (!isOpenLog || IsAllStepComplete)
            {
                return;
            }
            float curTime = Time.realtimeSinceStartup;
            string log = $"【Socket {Time.realtimeSinceStartup}】{msg}";
            AddLog(new LogItem(LogType.Socket, log, curTime));
        }

        /// <summary>
        /// Ends recording for the session. It does nothing if recording was never opened, so
        /// calling it before Open leaves later logging possible.
        /// </summary>
        public static void TryCompleteLoginLog()
        {
            if (isOpenLog)
            {
                if (!IsAllStepComplete)
                {
                    isOpenLog = false;
                    IsAllStepComplete = true;
                }
            }
        }

        private static bool isConsole = false;
        private static void AddLog(LogItem logItem)
        {
            allLogList.Add(logItem);
            // When isConsole is set, each entry is also echoed through Debug.LogErrorFormat, which
            // treats the text as a format string.
            if (isConsole)
            {
                Debug.LogErrorFormat(logItem.log);
            }
        }
        
        /// <summary>
        /// Uploads the summary plus the full log under a name built from the profile title. The
        /// callback receives the upload's success flag and message.
        /// </summary>
        public static void Report(Action<bool, string> callback)
        {
            string fileName = $"{WebGLProfiles.GetTitle()}_login_alllog.txt";
            string allLog = GetSummaryLog() + GetLogContent(allLogList);
            WebGLLoadUtility.iWebglLoad.UploadFile(fileName, allLog, "application/txt", callback);
        }

        /// <summary>
        /// Joins each entry's text with a newline, in list order.
        /// </summary>
        private static string GetLogContent(List<LogItem> logList)
        {
            StringBuilder sb = new StringBuilder();
            string[] items = new string[logList.Count];
            for (int i = 0; i < items.Length; i++)
            {
                sb.Append(logList[i].log);
                sb.Append('\n');
            }
            return sb.ToString();
        }

        /// <summary>
        /// Makes three passes over the list. Download entries give a count, summed bytes and summed
        /// elapsed time; WWW entries give a count; Call entries give a summed cost labelled as CPU
        /// time. Size is shown in whole megabytes by integer division, so 3,500,000 bytes prints as
        /// 3M.
        /// </summary>
        private static string GetSummaryLog()
        {
            StringBuilder sb = new StringBuilder();
            
            int downloadSize = 0;
            int downloadCount = 0;
            float downloadCostTime = 0;
            foreach (var log in allLogList)
            {
                if (log.logType == LogType.Download)
                {
                    downloadSize += log.size;
                    downloadCount += 1;
                    downloadCostTime += log.costTime;
                }
            }
            
            string info = $"下载总数:{downloadCount}, 总大小:{downloadSize / 1024 / 1024}M, 总时间:{downloadCostTime}\n";
            sb.Append(info);
            
            int wwwCount = 0;
            foreach (var log in allLogList)
            {
                if (log.logType == LogType.WWW)
                {
                    wwwCount += 1;
                }
            }

            string info2 = $"WWW总数:{wwwCount}\n";
            sb.Append(info2);

            float callTime = 0;
            foreach (var log in allLogList)
            {
                if (log.logType == LogType.Call)
                {
                    callTime += log.costTime;
                }
            }
            string info3 = $"CPU耗时:{callTime}\n";
            sb.Append(info3);
            
            return sb.ToString();
        }


        /// <summary>
        /// 导出登录报告
        /// </summary>
        public static void GenerateReport(StringBuilder stringBuilder, Action<bool, string> callBack)
        {
            // The analysis is appended to stringBuilder before callBack runs, whether or not the
            // upload succeeded.
            Report((isSucc, info) =>
            {
                WebGLLoginLog.AnalyzeReport(stringBuilder);
                callBack.Invoke(isSucc, info);
            });
        }
        
        //分析报告
        private static void AnalyzeReport(StringBuilder stringBuilder)
        {
            // Adds a blank line, a Login heading and one fixed text line.
            stringBuilder.AppendLine();
            stringBuilder.AppendLine("【Login】");
            stringBuilder.AppendLine("待完善");
        }

    }
    
}
