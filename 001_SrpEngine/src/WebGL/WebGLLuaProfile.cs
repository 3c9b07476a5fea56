/*
 * Runs Lua profiling sessions of three kinds (CPU, memory and summary) through delegates passed to
 * SetLuaAction, and lets the user toggle each kind with a button cloned from a prefab. A single
 * state field allows at most one session at a time, and starting one kind first stops and reports
 * whichever other kind is running. Stopping takes the collected text from the stop delegate, and
 * Report uploads it: CPU output as numbered JSON, memory and summary output as CSV with a header.
 * Summary uploads are also merged into static record and ignore lists, which are downloaded and
 * re-uploaded per platform and game id. While a session runs, Update polls the completion delegate
 * once a second and, when it returns true, reports and restarts the same kind.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using SrpEngine.Modules;
using UnityEngine.Events;

namespace SrpEngine.WebGL
{
    public class WebGLLuaProfile : WebGLBaseProfile
    {
        public delegate string StopProfileLuaAction();
        public delegate string GetProfileInfoAction();
        public delegate bool CheckProfileIsNeedCompleteAction();

        private enum LuaProfileType
        {
            CPU = 0,
            Summary = 1,
            Memory = 2,
        }

        private enum State
        {
            None = 0,
            CPUProfiling = 1,
            SummaryProfiling = 2,
            MemoryProfiling = 3,
        }

        /// <summary>
        /// The three cloned buttons in creation order; Start and Stop show or hide them, and
        /// CreateView uses the growing count to place each clone.
        /// </summary>
        private List<GameObject> viewList = new List<GameObject>();//要释放的item

        private Action<int> startProfileLuaAction;
        private StopProfileLuaAction stopProfileLuaAction;
        private GetProfileInfoAction getProfileInfoAction;
        private CheckProfileIsNeedCompleteAction checkProfileIsNeedComplete;
        /// <summary>
        /// Read only on the first Start, and only one of them takes effect: memory wins over CPU,
        /// which wins over summary.
        /// </summary>
        private bool isAutoLuaCpuProfile;
        private bool isAutoLuaMemProfile;
        private bool isAutoLuaSummaryProfile;
        private bool isOpen;
        /// <summary>
        /// None means idle; Update and GenerateReport do nothing while it is None.
        /// </summary>
        private State state;//lua profile类型
        //view
        private GameObject btnPrefab;
        private Text consoleText;
        private Button parentBtn;
        private Button cpuProfileBtn;
        private Button memoryProfileBtn;
        private Button summaryProfileBtn;
        private bool isViewCreated;
        /// <summary>
        /// Numbers CPU uploads so each gets a distinct name, e.g. _luacpu0.json and then
        /// _luacpu1.json.
        /// </summary>
        private int fileCount = 0;
        /// <summary>
        /// Frame time after which Update next polls the completion delegate; starting at 0 makes
        /// the first poll happen on the first open frame.
        /// </summary>
        private float nextCheckAutoReportTime = 0;


        /// <summary>
        /// Only stores the flags; the argument order is cpu, summary, mem.
        /// </summary>
        public void SetIsAutoLuaProfile(bool _isAutoLuaCpuProfile, bool _isAutoLuaSummaryProfile, bool _isAutoLuaMemProfile)
        {
            this.isAutoLuaCpuProfile = _isAutoLuaCpuProfile;
            this.isAutoLuaMemProfile = _isAutoLuaMemProfile;
            this.isAutoLuaSummaryProfile = _isAutoLuaSummaryProfile;
        }

        /// <summary>
        /// Must be called before any session starts, because every start, stop and poll calls these
        /// delegates directly; startAction receives the LuaProfileType as an int (0 CPU, 1 Summary,
        /// 2 Memory).
        /// </summary>
        public void SetLuaAction(Action<int> startAction, StopProfileLuaAction stopAction, GetProfileInfoAction getAction, CheckProfileIsNeedCompleteAction _checkProfileIsNeedComplete)
        {
            this.startProfileLuaAction = startAction;
            this.stopProfileLuaAction = stopAction;
            this.getProfileInfoAction = getAction;
            this.checkProfileIsNeedComplete = _checkProfileIsNeedComplete;
        }

        //热点函数统计
        private GenerateData generateData = new GenerateData();
        private class GenerateData
        {
            public int summaryCount;
        }

        private int luaRecordCacheCount;
        private int luaReportCount;
        public int GetLuaRecordCacheCount()
        {
            return this.luaRecordCacheCount;
        }
        public int GetLuaReportCount()
        {
            return luaReportCount;
        }

        /// <summary>
        /// Only a running summary session is restarted, and the stop delegate's output is discarded
        /// rather than reported; profileType still holds Summary, so the restart uses the same
        /// kind.
        /// </summary>
        public override void OnEnterGameScene()
        {
            //mono切场景触发了revertSnapshot
            if (state == State.SummaryProfiling)
            {
                stopProfileLuaAction();
                startProfileLuaAction((int)profileType);
            }
        }

        /// <summary>
        /// The first call builds the buttons and may auto-start one session; later calls only show
        /// the buttons again, so auto-start never repeats.
        /// </summary>
        public override void Start()
        {
            isOpen = true;
            if (!isViewCreated)
            {
                CreateView();
                if (isAutoLuaMemProfile)
                {
                    OnClickMemoryProfileBtn();
                }
                else if (isAutoLuaCpuProfile)
                {
                    OnClickCpuProfileBtn();
                }
                else if (isAutoLuaSummaryProfile)
                {
                    OnClickSummaryProfileBtn();
                }
            }
            else
            {
                foreach (GameObject viewItem in viewList)
                {
                    viewItem.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Hides the buttons and reports success at once; a running session keeps its state, but
        /// Update stops polling it while closed.
        /// </summary>
        public override void Stop(Action<bool, string> callBack)
        {
            isOpen = false;
            foreach (GameObject viewItem in viewList)
            {
                viewItem.SetActive(false);
            }
            callBack(true, string.Empty);
        }

        public override void SetView(GameObject prefab, Text text, Button _parentBtn)
        {
            btnPrefab = prefab;
            consoleText = text;
            parentBtn = _parentBtn;
        }

        /// <summary>
        /// Requires SetView first. Each clone targets the sibling slot after parentBtn plus the
        /// list count, so CPU, Mem and Summary aim at offsets +1, +2 and +3. The prefab is
        /// activated so the clones start active, then hidden again.
        /// </summary>
        private void CreateView()
        {
            Transform btnParent = btnPrefab.transform.parent;
            btnPrefab.SetActive(true);

            //生成cpu采样btn
            GameObject itemObj = UnityEngine.Object.Instantiate(btnPrefab, btnParent);
            cpuProfileBtn = itemObj.GetComponent<Button>();
            viewList.Add(cpuProfileBtn.gameObject);
            cpuProfileBtn.GetComponentInChildren<Text>().text = "开始Cpu";
            cpuProfileBtn.onClick.AddListener(OnClickCpuProfileBtn);
            cpuProfileBtn.transform.SetSiblingIndex(parentBtn.transform.GetSiblingIndex() + viewList.Count);

            //内存
            itemObj = UnityEngine.Object.Instantiate(btnPrefab, btnParent);
            memoryProfileBtn = itemObj.GetComponent<Button>();
            viewList.Add(memoryProfileBtn.gameObject);
            memoryProfileBtn.GetComponentInChildren<Text>().text = "开始Mem";
            memoryProfileBtn.onClick.AddListener(OnClickMemoryProfileBtn);
            memoryProfileBtn.transform.SetSiblingIndex(parentBtn.transform.GetSiblingIndex() + viewList.Count);

            //监测
            itemObj = UnityEngine.Object.Instantiate(btnPrefab, btnParent);
            summaryProfileBtn = itemObj.GetComponent<Button>();
            viewList.Add(summaryProfileBtn.gameObject);
            summaryProfileBtn.GetComponentInChildren<Text>().text = "开始监测";
            summaryProfileBtn.onClick.AddListener(OnClickSummaryProfileBtn);
            summaryProfileBtn.transform.SetSiblingIndex(parentBtn.transform.GetSiblingIndex() + viewList.Count);

            btnPrefab.SetActive(false);
            isViewCreated = true;
        }

        #region 打点&打印结果
        /// <summary>
        /// 点击CPU采样
        /// </summary>
        private void OnClickCpuProfileBtn()
        {
            TryStopOtherProfile(LuaProfileType.CPU);
            if (state == State.None)
            {
                state = State.CPUProfiling;
                StartProfile(LuaProfileType.CPU);
            }
            else if (state == State.CPUProfiling)
            {
                state = State.None;
                StopAndReport();
            }
            cpuProfileBtn.GetComponentInChildren<Text>().text = state == State.CPUProfiling ? "结束Cpu" : "开始Cpu";
        }

        /// <summary>
        /// Same toggle pattern as the CPU button, for memory.
        /// </summary>
        private void OnClickMemoryProfileBtn()
        {
            TryStopOtherProfile(LuaProfileType.Memory);
            if (state == State.None)
            {
                state = State.MemoryProfiling;
                StartProfile(LuaProfileType.Memory);
            }
            else if (state == State.MemoryProfiling)
            {
                state = State.None;
                StopAndReport();
            }
            memoryProfileBtn.GetComponentInChildren<Text>().text = state == State.MemoryProfiling ? "结束Mem" : "开始Mem";
        }

        /// <summary>
        /// Same toggle pattern as the CPU button, for summary.
        /// </summary>
        private void OnClickSummaryProfileBtn()
        {
            TryStopOtherProfile(LuaProfileType.Summary);
            if (state == State.None)
            {
                state = State.SummaryProfiling;
                StartProfile(LuaProfileType.Summary);
            }
            else if (state == State.SummaryProfiling)
            {
                state = State.None;
                StopAndReport();
            }

            summaryProfileBtn.GetComponentInChildren<Text>().text = state == State.SummaryProfiling ? "结束监测" : "开始监测";
        }

        /// <summary>
        /// 开始采样lua
        /// </summary>
        /// <param name="type"></param>
        private void StartProfile(LuaProfileType type)
        {
            // profileType is set here and never cleared on stop, so Report, restarts and the
            // analysis still see the last started kind.
            this.profileType = type;
            startProfileLuaAction((int)type);
        }

        /// <summary>
        /// Only one kind can match state, so at most one of these calls actually stops and reports
        /// anything.
        /// </summary>
        private void TryStopOtherProfile(LuaProfileType type)
        {
            if (type != LuaProfileType.CPU)
            {
                TryStopCpuProfile();
            }
            if (type != LuaProfileType.Memory)
            {
                TryStopMemProfile();
            }
            if (type != LuaProfileType.Summary)
            {
                TryStopSummaryProfile();
            }
        }

        private void TryStopCpuProfile()
        {
            if (state == State.CPUProfiling)
            {
                state = State.None;
                cpuProfileBtn.GetComponentInChildren<Text>().text = "开始Cpu";
                StopAndReport();
            }
        }

        private void TryStopMemProfile()
        {
            if (state == State.MemoryProfiling)
            {
                state = State.None;
                memoryProfileBtn.GetComponentInChildren<Text>().text = "开始Mem";
                StopAndReport();
            }
        }

        private void TryStopSummaryProfile()
        {
            if (state == State.SummaryProfiling)
            {
                state = State.None;
                summaryProfileBtn.GetComponentInChildren<Text>().text = "开始监测";
                StopAndReport();
            }
        }
        #endregion

        #region 打点时间检测时间
        /// <summary>
        /// Polling is throttled to once per second of frame time and skipped while closed or idle.
        /// </summary>
        public override void Update()
        {
            if (!isOpen)
            {
                return;
            }

            if (state == State.None)
            {
                return;
            }

            if (SrpEngine.Modules.SRPTime.GetFrameTime() > nextCheckAutoReportTime)
            {
                nextCheckAutoReportTime = SrpEngine.Modules.SRPTime.GetFrameTime() + 1f;

                //检测定时器，上报一下
                if (checkProfileIsNeedComplete())
                {
                    this.StopAndReport();
                    // Restarts with the type that was running; state and profileType are left as
                    // they were.
                    startProfileLuaAction((int)profileType);
                }
            }
        }

        /// <summary>
        /// 停止并上报
        /// </summary>
        void StopAndReport()
        {
            // The stop delegate supplies the collected data. The console shows an uploading notice
            // until the upload callback replaces it with success or the failure reason; Report
            // picks the format from profileType, which still names the kind just stopped.
            string content = this.stopProfileLuaAction();

            consoleText.text = "正在上传，请稍候...";
            this.Report(content, (bool succ, string info) =>
            {
                this.consoleText.text = succ ? "上传成功" : $"上传失败，原因：{info}";
            });
        }
        #endregion

        #region 上报
        #region 汇总信息
        /// <summary>
        /// Static, so they are shared by every instance; each merge rebuilds both from downloaded
        /// files before changing them.
        /// </summary>
        private static List<LuaRecordItem> recordList = new List<LuaRecordItem>();
        private static HashSet<string> ignoreSet = new HashSet<string>();
        /// <summary>
        /// One row of the merged cross-device summary, keyed by tag plus name; reportTimes counts
        /// the merges that included the row.
        /// </summary>
        public class LuaRecordItem
        {
            public string tag;
            public string name;
            public int costTime;
            public int totalCostTime;
            public int costMem;
            public int totalCostMem;
            public int totalCount;

            public int reportTimes;
        }
        #endregion
        private LuaProfileType profileType = LuaProfileType.CPU;

        /// <summary>
        /// Dispatches on profileType. CPU content is uploaded unchanged as JSON. Memory and summary
        /// content is split on newlines, a header is prepended and the lines are re-joined; summary
        /// continues to the shared merge only when its own upload succeeds.
        /// </summary>
        private void Report(string content, Action<bool, string> callBack)
        {
            if (profileType == LuaProfileType.CPU)
            {
                string fileName = $"{WebGLProfiles.GetTitle()}_luacpu{fileCount}.json";
                fileCount++;
                //JS方法调用上传
                WebGLLoadUtility.iWebglLoad.UploadFile(fileName, content, "application/json", callBack);
            }
            else if (profileType == LuaProfileType.Memory)
            {
                string fileName = $"{WebGLProfiles.GetTitle()}_luamem.csv";
                string[] lines = content.Split("\n");
                // A trailing newline adds an empty element, e.g. "a\nb\n" splits into three
                // entries, so summaryCount is 3.
                generateData.summaryCount = lines.Length;

                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.Append("tag, name, costMem(kb), totalCostmem(kb), selfCostMem(kb), selfTotalCostmem(kb), totalCount\n");
                foreach (string item in lines)
                {
                    stringBuilder.AppendFormat("{0}\n", item);
                }

                //JS方法调用上传
                WebGLLoadUtility.iWebglLoad.UploadFile(fileName, stringBuilder.ToString(), "application/csv", callBack);
            }
            else if (profileType == LuaProfileType.Summary)
            {
                string fileName = $"{WebGLProfiles.GetTitle()}_luasummary.csv";

                string[] lines = content.Split("\n");
                generateData.summaryCount = lines.Length;
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.Append("tag, name, costTime(ms), totalCostTime(ms), costMem, totalCostMem(ms), totalCount\n");
                foreach (string item in lines)
                {
                    stringBuilder.AppendFormat("{0}\n", item);
                }

                //JS方法调用上传
                WebGLLoadUtility.iWebglLoad.UploadFile(fileName, stringBuilder.ToString(), "application/csv", (bool succ, string info) =>
                {
                    if (succ)
                    {
                        // On success the caller's callback gets the merge's result instead of this
                        // upload's result.
                        WebGLLuaProfile.MergeAllSummaryRecord(lines, callBack);
                    }
                    else
                    {
                        callBack.Invoke(succ, info);
                    }
                });
                return;
            }
        }

        /// <summary>
        /// 合并忽略函数和热点函数并上传
        /// </summary>
        /// <param name="newRecordLines"></param>
        private static void MergeAllSummaryRecord(string[] newRecordLines, Action<bool, string> callback)
        {
            if (newRecordLines.Length == 0)
            {
                callback(true, string.Empty);
                return;
            }

            //下载忽略文件 -> 下载汇总记录 -> 合并
            DownloadIgnoreFile((bool isSucc1, string content1) => {
                // "Not Found" counts as a first run: the missing file is not an error, and merging
                // goes on with the ignore set that DownloadIgnoreFile has already cleared.
                if (!isSucc1 && content1 != "Not Found")
                {
                    callback(isSucc1, "下载忽略记录失败，" + content1);
                    return;
                }
                DownloadAllRecordFile((bool isSucc, string content) =>
                {
                    // As above for the records file; DownloadAllRecordFile still parses the "Not
                    // Found" text, which has no commas, so recordList ends up empty.
                    if (!isSucc && content != "Not Found")
                    {
                        callback(isSucc, "下载汇总记录失败，" + content);
                        return;
                    }

                    //新记录
                    List<LuaRecordItem> newList = new List<LuaRecordItem>();
                    foreach (string newLine in newRecordLines)
                    {
                        // Lines with fewer than seven comma fields, such as blank lines, are
                        // skipped; a field that is not an integer (e.g. "12.5") makes
                        // Convert.ToInt32 throw a FormatException.
                        string[] attrs = newLine.Split(",");
                        if (attrs.Length >= 7)
                        {
                            LuaRecordItem item = new LuaRecordItem();
                            item.tag = attrs[0];
                            item.name = attrs[1];
                            item.costTime = Convert.ToInt32(attrs[2]);
                            item.totalCostTime = Convert.ToInt32(attrs[3]);
                            item.costMem = Convert.ToInt32(attrs[4]);
                            item.totalCostMem = Convert.ToInt32(attrs[5]);
                            item.totalCount = Convert.ToInt32(attrs[6]);
                            item.reportTimes = 1;

                            newList.Add(item);
                        }
                    }

                    //合并汇总记录
                    foreach (LuaRecordItem item in newList)
                    {
                        // Matched by tag and name, and every metric keeps the maximum rather than
                        // a sum, e.g. old costTime 30 and new 45 give 45 while reportTimes goes
                        // from 2 to 3. Because new rows join recordList as they are added, a
                        // repeated key within one upload merges into its own earlier row.
                        bool hasFind = false;
                        foreach (LuaRecordItem itemOld in recordList)
                        {
                            if (itemOld.tag == item.tag && itemOld.name == item.name)
                            {
                                itemOld.costMem = Mathf.Max(itemOld.costMem, item.costMem);
                                itemOld.costTime = Mathf.Max(itemOld.costTime, item.costTime);
                                itemOld.totalCostMem = Mathf.Max(itemOld.totalCostMem, item.totalCostMem);
                                itemOld.totalCostTime = Mathf.Max(itemOld.totalCostTime, item.totalCostTime);
                                itemOld.totalCount = Mathf.Max(itemOld.totalCount, item.totalCount);
                                itemOld.reportTimes++;

                                hasFind = true;
                                break;
                            }
                        }

                        if (!hasFind)
                        {
                            recordList.Add(item);
                        }
                    }

                    //移除忽略记录
                    for (int i = recordList.Count - 1; i >= 0; i--)
                    {
                        LuaRecordItem item = recordList[i];
                        if (ignoreSet.Contains(item.name))
                        {
                            recordList.RemoveAt(i);
                            continue;
                        }
                        if (item.tag.StartsWith("【ignore】"))
                        {
                            ignoreSet.Add(item.name);
                            recordList.RemoveAt(i);
                            continue;
                        }
                    }
                    
                    //上传文件 汇总
                    StringBuilder sb = new StringBuilder();
                    // Eight columns; DownloadAllRecordFile reads the eighth back as reportTimes.
                    sb.Append("tag, name, costTime(ms), totalCostTime(ms), costMem, totalCostMem(ms), totalCount, reportTimes\n");
                    foreach (LuaRecordItem item in recordList)
                    {
                        sb.Append($"{item.tag},{item.name},{item.costTime},{item.totalCostTime},{item.costMem},{item.totalCostMem},{item.totalCount},{item.reportTimes}\n");
                    }
                    // The upload name adds the game id, the same name DownloadAllRecordFile reads.
                    string fileName = "alldevice_lua_summary_" + WebGLProfiles.GetPlatformName() + "_" + WebGLProfiles.GetReportGameId() + ".csv";
                    // The caller's callback reflects only this summary upload; the ignore-list
                    // upload below passes no callback.
                    WebGLLoadUtility.iWebglLoad.UploadFile(fileName, sb.ToString(), "application/csv", (bool x, string info1) => {
                        if (x)
                        {
                            callback.Invoke(x, info1);
                            return;
                        }
                        else
                        {
                            callback.Invoke(x, "合并汇总记录失败，" + info1);
                            return;
                        }
                    });

                    //上传文件 忽略
                    sb.Clear();
                    // This header line is the one DownloadIgnoreFile skips as the first line.
                    sb.AppendLine("ignoreFunction");
                    foreach (string item in ignoreSet)
                    {
                        sb.AppendLine(item);
                    }
                    fileName = "alldevice_lua_ignore_" + WebGLProfiles.GetPlatformName() + "_" + WebGLProfiles.GetReportGameId() + ".csv";
                    WebGLLoadUtility.iWebglLoad.UploadFile(fileName, sb.ToString(), "application/csv", null);
                });
            });
        }

        /// <summary>
        /// 下载汇总记录，更新recordList
        /// </summary>
        private static void DownloadAllRecordFile(Action<bool, string> callback)
        {
            // The first line is skipped as the header; rows without an eighth column get
            // reportTimes 0. recordList is cleared and refilled whatever isSucc is, then the
            // callback receives the raw content.
            WebGLProfiles.DownloadFile("alldevice_lua_summary_" + WebGLProfiles.GetPlatformName() + "_" + WebGLProfiles.GetReportGameId() + ".csv", (bool isSucc, string content) =>
            {
      
                string[] lines = content.Split("\n");
                recordList.Clear();

                //跳过头部
                for (int i = 1; i < lines.Length; i++)
                {
                    string line = lines[i];
                    string[] attrs = line.Split(",");
                    if (attrs.Length >= 7)
                    {
                        LuaRecordItem item = new LuaRecordItem();
                        item.tag = attrs[0];
                        item.name = attrs[1];
                        item.costTime = Convert.ToInt32(attrs[2]);
                        item.totalCostTime = Convert.ToInt32(attrs[3]);
                        item.costMem = Convert.ToInt32(attrs[4]);
                        item.totalCostMem = Convert.ToInt32(attrs[5]);
                        item.totalCount = Convert.ToInt32(attrs[6]);
                        item.reportTimes = attrs.Length > 7 ? Convert.ToInt32(attrs[7]) : 0;

                        recordList.Add(item);
                    }
                }

                callback(isSucc, content);
            });
        }

        /// <summary>
        /// 下载忽略文件，更新ignoreSet
        /// </summary>
        /// <param name="callback"></param>
        private static void DownloadIgnoreFile(Action<bool, string> callback)
        {
            // The set is cleared before checking success, so a failed download leaves it empty;
            // blank or whitespace-only lines are skipped.
            WebGLProfiles.DownloadFile("alldevice_lua_ignore_" + WebGLProfiles.GetPlatformName() + "_" + WebGLProfiles.GetReportGameId() + ".csv", (bool isSucc, string content) =>
            {
                //清空原缓存
                ignoreSet.Clear();
                if (isSucc)
                {
                    string[] lines = content.Split("\n");
                    //跳过头部
                    for (int i = 1; i < lines.Length; i++)
                    {
                        string line = lines[i];
                        if (!string.IsNullOrWhiteSpace(line))
                        {
                            ignoreSet.Add(line);
                        }
                    }
                }
                callback(isSucc, content);
            });
        }

        /// <summary>
        /// When idle nothing is uploaded. Otherwise the data comes from getProfileInfoAction rather
        /// than the stop delegate, state is left as it is, and the analysis text is appended only
        /// after the upload finishes.
        /// </summary>
        public override void GenerateReport(StringBuilder stringBuilder, Action<bool, string> callBack)
        {
            if (state == State.None)
            {
                callBack.Invoke(true, string.Empty);
                return;
            }

            string content = this.getProfileInfoAction();

            //返回分析结果
            Report(content, (bool isSucc, string info) =>
            {
                this.AnalyzeReport(stringBuilder);
                callBack(isSucc, info);
            });
        }

        //延时分析
        private void AnalyzeReport(StringBuilder stringBuilder)
        {
            // The heading is always written; the count line appears only when the last started
            // kind is Summary.
            stringBuilder.AppendLine();
            stringBuilder.AppendLine("【LuaSummaryProfile】");
            // summaryCount is set by memory and summary reports, so this prints the line count of
            // the most recent such upload.
            if (profileType == LuaProfileType.Summary)
            {
                stringBuilder.AppendLine(string.Format("热点函数个数：{0}, ", this.generateData.summaryCount));
            }
        }
        #endregion
    }
}
