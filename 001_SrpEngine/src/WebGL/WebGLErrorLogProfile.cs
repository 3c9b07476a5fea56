/*
 * Captures warnings, errors and exceptions from Unity's log, plus errors passed in from
 * JavaScript, and uploads them as a text log on Stop. After that upload succeeds, it merges the
 * entries into a shared summary CSV kept per platform and game id. The merge downloads the ignore
 * list and the existing summary, raises reportTimes for messages already present, appends new
 * ones, drops ignored ones and uploads both files again. Start subscribes the Unity log handler
 * and Stop removes it. The cap of 10000 entries covers the profile's lifetime, since count is only
 * ever incremented.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using SrpEngine.Modules;

namespace SrpEngine.WebGL
{
    public class WebGLErrorLogProfile : WebGLBaseProfile
    {
        /// <summary>
        /// Number of entries captured, used for the 10000-entry cap and shown in AnalyzeReport.
        /// </summary>
        private int count = 0;

        public bool isOpen;
        private bool isUseStackTrace = true;

        /// <summary>
        /// Holds the Lua error count from the last ReportLog, which AnalyzeReport reads.
        /// </summary>
        private GenerateData generateData = new GenerateData();
        /// <summary>
        /// Entries from this session. It is cleared only after the summary upload succeeds, so
        /// after a failure they are sent again on the next report.
        /// </summary>
        private List<LogReportData> newRecordList = new List<LogReportData>();
        /// <summary>
        /// Rebuilt from the downloaded summary on each merge.
        /// </summary>
        private List<LogReportData> historyRecordList = new List<LogReportData>();
        /// <summary>
        /// Messages stored with line breaks replaced by the 【换行】 marker, matching the summary
        /// format.
        /// </summary>
        private HashSet<string> ignoreSet = new HashSet<string>();

        public override void Start()
        {
            this.isOpen = true;
            Application.logMessageReceived += this.OnLogCallback;
        }

        public override void Stop(Action<bool, string> callback)
        {
            // isOpen is reset here, so ConsoleErrorLog stops recording entries after Stop.
            this.isOpen = false;
            Application.logMessageReceived -= OnLogCallback;

            this.ReportLog(callback);
        }

        public void SetUseStackTrace(bool value)
        {
            this.isUseStackTrace = value;
        }

        public void ConsoleErrorLog(string errorLog)
        {
            if (!this.isOpen)
            {
                return;
            }
            // JavaScript errors go through the same path as Error entries, with a fixed tag in
            // place of a stack trace.
            OnLogCallback(errorLog, $"[Console.JS]", LogType.Error);
        }

        private void OnLogCallback(string condition, string stackTrace, LogType type)
        {
            // Past the cap, further log messages are dropped silently.
            if (this.count >= 10000)
            {
                return;
            }


            bool isdumpErrorLog = false;


            // Plain Log and Assert messages are not recorded.
            switch (type)
            {
                case LogType.Error:
                case LogType.Exception:
                case LogType.Warning:
                    isdumpErrorLog = true;
                    break;

                default: break;
            }

            if (isdumpErrorLog)
            {
                var curTimeStr = SRPTime.GetLogerTimeStr();

                LogReportData data = new LogReportData();
                data.timeStr = curTimeStr;
                data.reportTimes = 1;

                // Commas become full-width commas so message text cannot add columns to the
                // summary CSV.
                condition = condition.Replace(",", "，");
                // A message that already starts with the current time string has that prefix
                // removed and gets no stack trace. For example, with time string T, "T  boom"
                // becomes "boom".
                if (!condition.StartsWith(curTimeStr))
                {
                    data.logMsg = condition.Replace(",", "，").TrimStart();
                    if (isUseStackTrace && !string.IsNullOrEmpty(stackTrace))
                    {
                        data.stackTrace = stackTrace.Replace(",", "，");
                    }
                }
                else
                {
                    data.logMsg = condition.Replace(curTimeStr, "").TrimStart();
                }

                // Lua-style messages are split at the traceback marker. The text before it becomes
                // the single-line message, and the text after it goes in front of any Unity stack
                // trace.
                if (data.logMsg.Contains("stack traceback:"))
                {
                    var arr = data.logMsg.Split("stack traceback:");
                    data.logMsg = arr[0].Replace("\n", "").Replace("\r", "");
                    data.stackTrace = arr[1] + data.stackTrace;
                }

                newRecordList.Add(data);
                count++;
            }
        }

        private void ReportLog(Action<bool, string> callback)
        {
            // With nothing new, it reports success at once without uploading or merging.
            if (this.newRecordList.Count <= 0)
            {
                callback(true, string.Empty);
                return;
            }

            string fileName = $"{WebGLProfiles.GetTitle()}_errorlog.txt";
            StringBuilder stringBuilder = new StringBuilder();
            foreach (var item in this.newRecordList)
            {
                if (string.IsNullOrEmpty(item.stackTrace))
                {
                    stringBuilder.AppendFormat("{0} {1}\n", item.timeStr, item.logMsg);
                }
                else
                {
                    stringBuilder.AppendFormat("{0} {1} stackTrace: {2}\n", item.timeStr, item.logMsg, item.stackTrace);
                }
            }
            string msg = stringBuilder.ToString();
            // Counts occurrences of the Lua error tag across the whole joined log text.
            this.generateData.summaryCount = StringUtiltiy.GetMatchStrCount(msg, "[Lua报错]");
            // The merge runs only after the text log upload succeeds; on failure, the upload
            // result goes straight to the caller.
            WebGLLoadUtility.iWebglLoad.UploadFile(fileName, msg, "application/txt", (bool succ, string info) =>
             {
                 if (succ)
                 {
                     this.MergeAllSummaryRecord(callback);
                 }
                 else
                 {
                     callback(succ, info);
                 }
             });
        }


        private void MergeAllSummaryRecord(Action<bool, string> callback)
        {
            // The steps run in sequence: ignore list, then summary, then merge. A "Not Found"
            // reply counts as an empty file, so the first report for a platform and game id still
            // goes through.
            this.DownloadIgnoreFile((bool isSucc1, string content1) =>
            {
                if (!isSucc1 && content1 != "Not Found")
                {
                    callback(isSucc1, $"下载忽略记录失败，{content1}");
                    return;
                }

                this.DownloadAllRecordFile((bool isSucc, string content) =>
                {
                    if (!isSucc && content != "Not Found")
                    {
                        callback(isSucc, $"下载汇总记录失败，{content}");
                        return;
                    }
                    // Messages are compared with line breaks replaced by the marker, because
                    // stored summary messages are kept that way. For example, a stored "boom" with
                    // count 3 and two new "boom" entries end with count 5.
                    foreach (var newData in this.newRecordList)
                    {
                        bool isMatch = false;
                        foreach (var historyData in this.historyRecordList)
                        {
                            if (historyData.logMsg.Replace("\n", "【换行】").Replace("\r", "【换行】") == newData.logMsg.Replace("\n", "【换行】").Replace("\r", "【换行】"))
                            {
                                historyData.reportTimes++;
                                isMatch = true;
                            }
                        }
                        if (!isMatch)
                        {
                            this.historyRecordList.Add(newData);
                        }
                    }

                    // Walks backwards so RemoveAt does not skip the next row. A row whose time
                    // field begins with 【ignore】 moves its message into the ignore list and leaves
                    // the summary.
                    for (int i = this.historyRecordList.Count - 1; i >= 0; i--)
                    {
                        var data = this.historyRecordList[i];
                        if (this.ignoreSet.Contains(data.logMsg.Replace("\n", "【换行】").Replace("\r", "【换行】")))
                        {
                            this.historyRecordList.RemoveAt(i);
                        }
                        else if (data.timeStr.StartsWith("【ignore】"))
                        {
                            this.ignoreSet.Add(data.logMsg);
                            this.historyRecordList.RemoveAt(i);
                        }
                    }

                    var stringBuilder = new StringBuilder();
                    stringBuilder.AppendLine("time,message,stacktrace,reportTimes");
                    foreach (var data in this.historyRecordList)
                    {
                        // Line breaks are replaced so each record stays on one line, because
                        // DownloadAllRecordFile splits rows on "\n".
                        string logMsg = data.logMsg.Replace("\n", "【换行】").Replace("\r", "【换行】");
                        string stackTrace = data.stackTrace.Replace("\n", "【换行】").Replace("\r", "【换行】");
                        stringBuilder.AppendLine(string.Format("{0},{1},{2},{3}", data.timeStr, logMsg, stackTrace, data.reportTimes));
                    }

                    // The upload name adds the game id, and the download names use the same
                    // platform and game id. Their contents must line up for the merge to see earlier data.
                    var fileName = "alldevice_errorlog_summary_" + WebGLProfiles.GetPlatformName() + "_" + WebGLProfiles.GetReportGameId() + ".csv";
                    WebGLLoadUtility.iWebglLoad.UploadFile(fileName, stringBuilder.ToString(), "application/csv", (bool t, string info1) =>
                     {
                         if (t)
                         {
                             // The caller is notified before newRecordList is cleared.
                             callback(t, info1);
                             this.newRecordList.Clear();
                         }
                         else
                         {
                             callback(t, "合并汇总记录失败，" + info1);
                         }
                     });

                    // The ignore list upload starts right away without waiting for the summary
                    // upload. Reusing the builder works because its text was already taken with
                    // ToString.
                    stringBuilder.Clear();
                    stringBuilder.AppendLine("ignoreMessage");
                    foreach (var logMsg in this.ignoreSet)
                    {
                        stringBuilder.AppendLine(logMsg);
                    }
                    fileName = "alldevice_errorlog_ignore_" + WebGLProfiles.GetPlatformName() + "_" + WebGLProfiles.GetReportGameId() + ".csv";
                    WebGLLoadUtility.iWebglLoad.UploadFile(fileName, stringBuilder.ToString(), "application/csv", null);
                });
            });
        }

        private void DownloadIgnoreFile(Action<bool, string> callback)
        {
            WebGLProfiles.DownloadFile("alldevice_errorlog_ignore_" + WebGLProfiles.GetPlatformName() + "_" + WebGLProfiles.GetReportGameId() + ".csv", (bool isSucc, string content) =>
             {
                 // The set is cleared even when the download fails, so a missing file leaves an
                 // empty ignore list.
                 ignoreSet.Clear();
                 if (isSucc)
                 {
                     var arr = content.Split("\n");
                     // Starts at 1 to skip the header row.
                     for (int i = 1; i < arr.Length; i++)
                     {
                         if (!string.IsNullOrWhiteSpace(arr[i]))
                         {
                             this.ignoreSet.Add(arr[i]);
                         }
                     }
                 }
                 callback(isSucc, content);
             });
        }

        private void DownloadAllRecordFile(Action<bool, string> callback)
        {
            WebGLProfiles.DownloadFile("alldevice_errorlog_summary_" + WebGLProfiles.GetPlatformName() + "_" + WebGLProfiles.GetReportGameId() + ".csv", (bool isSucc, string content) =>
            {
                // History is cleared even on failure, so a missing summary starts from scratch.
                this.historyRecordList.Clear();
                if (isSucc)
                {
                    var contentArr = content.Split("\n");
                    for (int i = 1; i < contentArr.Length; i++)
                    {
                        var arr = contentArr[i].Split(",");
                        // Rows with fewer than three fields are skipped, and a missing count
                        // column gives reportTimes 0.
                        if (arr.Length >= 3)
                        {
                            LogReportData data = new LogReportData();
                            data.timeStr = arr[0];
                            data.logMsg = arr[1];
                            data.stackTrace = arr[2];
                            data.reportTimes = arr.Length > 3 ? Convert.ToInt32(arr[3]) : 0;
                            this.historyRecordList.Add(data);
                        }
                    }
                }
                callback(isSucc, content);
            });
        }

        //--------------------------------- 分析逻辑

        public override void GenerateReport(StringBuilder stringBuilder, Action<bool, string> callBack)
        {
            // The analysis text is appended only after the whole report and merge chain calls
            // back.
            ReportLog((bool isSucc, string info) =>
            {
                AnalyzeReport(stringBuilder);
                callBack(isSucc, info);
            });
        }

        private void AnalyzeReport(StringBuilder stringBuilder)
        {
            stringBuilder.AppendLine();
            stringBuilder.AppendLine("【ErrorLog】");
            stringBuilder.AppendLine($"日志数: {count},  Lua报错：{generateData.summaryCount}, ");
        }

        //--------------------------------- 类型定义

        private class GenerateData
        {
            public int summaryCount;
        }

        private class LogReportData
        {
            public string timeStr;
            public string logMsg;
            public int reportTimes;
            /// <summary>
            /// Starts empty so later string concatenation and Replace calls work for entries that
            /// have no stack trace.
            /// </summary>
            public string stackTrace = string.Empty;
        }
    }
}
