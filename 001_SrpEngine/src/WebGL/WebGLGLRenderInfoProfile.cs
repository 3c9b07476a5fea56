/*
 * Collects GL render statistics from a '|'-separated string of integer counters and turns them
 * into four CSV uploads plus a text summary. Start resets the session and fires the open hook.
 * RecordInfo parses each sample, divides frame counters by the frames elapsed, adds them into
 * running totals and forwards scene and UI draw calls to their own profiles. AddEventName tags
 * samples by truncated frame time. Stop and GenerateReport upload the render, DC, triangle and
 * GL-command graphs strictly one after another, and the averages those passes write into
 * generateData feed the summary text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SrpEngine.Modules;

namespace SrpEngine.WebGL
{
    public class WebGLGLRenderInfoProfile
        : WebGLBaseProfile
    {
        /// <summary>
        /// Category index into every per-category array, and MaxCount sizes those arrays.
        /// RecordInfo fills only Scene, Role, Effect and UI, so the Other slot stays zero.
        /// </summary>
        public enum GLShaderType
        {
            Other = 0,
            Scene,          //场景
            Role,           //角色
            Effect,         //特效
            UI,             //UI
            MaxCount
        }

        /// <summary>
        /// One parsed sample. Its counts are per-frame averages over the frames since the previous
        /// sample, while the two buffer sizes are stored as parsed, without that division. time is
        /// the truncated frame time that links the sample to eventDic.
        /// </summary>
        private class RenderInfo
        {
            public long glBufferDataSize;
            public long glBufferSubDataSize;
            public int dcCount;
            public int triangleCount;
            public int glCmdCount;
            public int time;
            public string eventStr;
            public int[] shaderDcAvgCounts = new int[(int)GLShaderType.MaxCount];
            public int[] shaderTriangleAvgCounts = new int[(int)GLShaderType.MaxCount];
            public int[] shaderGLCmdCounts = new int[(int)GLShaderType.MaxCount];
        }

        //上报数据的特征
        class GenerateData
        {
            /// <summary>
            /// Session averages in report units (MB for buffers, thousands for triangles). The
            /// report passes write them and AnalyzeReport reads them. If no sample was recorded
            /// they keep their earlier values.
            /// </summary>
            public int avgBD;
            public int avgSBD;
            public int avgTriangle;
            public int avgDc;
            public int maxDC;
            public int avgGLCmd;

            public int[] avgShaderDcCounts = new int[(int)GLShaderType.MaxCount];
            public int[] avgShaderTriangleCounts = new int[(int)GLShaderType.MaxCount];
            public int[] avgGLCmdCounts = new int[(int)GLShaderType.MaxCount];
        }

        private bool isOpen = false;
        /// <summary>
        /// Maps the frame time, truncated to int, onto event names in arrival order. Duplicates are
        /// kept, and every sample whose time matches the key shows all of them.
        /// </summary>
        private Dictionary<int, List<string>> eventDic = new Dictionary<int, List<string>>();

        private List<RenderInfo> renderInfoList = new List<RenderInfo>();

        /// <summary>
        /// Running sums over all samples of the session, kept as long so that many samples do not
        /// overflow. Each report divides them by renderInfoList.Count.
        /// </summary>
        private long totalGLBufferDataSize;
        private long totalGLBufferSubDataSize;
        private long totalDcCount;
        private long totalTriangle;
        private long totalGLCmdCount;
        private long[] totalShaderDcCounts = new long[(int)GLShaderType.MaxCount];
        private long[] totalShaderTriangleCounts = new long[(int)GLShaderType.MaxCount];
        private long[] totalShaderGLCmdCounts = new long[(int)GLShaderType.MaxCount];

        /// <summary>
        /// Frame count of the previous accepted sample. Zero means no sample yet, so the next
        /// RecordInfo call only primes it.
        /// </summary>
        private int lastFrameCount = 0;


        /// <summary>
        /// Hooks supplied by SetProfileGLRenderInfoAction that switch the external GL counters on
        /// and off. They stay null until that method is called, and the ?.Invoke calls then do
        /// nothing.
        /// </summary>
        private Action openProfileAction;
        private Action stopProfileAction;

        GenerateData generateData = new GenerateData();

        public override void Start()
        {
            this.isOpen = true;
            this.lastFrameCount = 0;
            // A new session reports only its own samples, totals and events.
            renderInfoList.Clear();
            eventDic.Clear();
            totalGLBufferDataSize = totalGLBufferSubDataSize = totalDcCount = totalTriangle = totalGLCmdCount = 0;
            Array.Clear(totalShaderDcCounts, 0, totalShaderDcCounts.Length);
            Array.Clear(totalShaderTriangleCounts, 0, totalShaderTriangleCounts.Length);
            Array.Clear(totalShaderGLCmdCounts, 0, totalShaderGLCmdCounts.Length);
            openProfileAction?.Invoke();
        }

        public override void Stop(Action<bool, string> callback)
        {
            this.isOpen = false;
            stopProfileAction?.Invoke(); //提前调用关闭GLTools相关profiler,避免额外的性能开销
            // Each upload starts only when the previous one calls back. Only the last upload's
            // result reaches callback, and the success flags of the three earlier uploads are
            // ignored.
            ReportGLRenderInfo((isSucc, info) =>
            {
                ReportDcs((b, s) =>
                {
                    ReportTriangles((a, a1) =>
                    {
                        ReportGLCmdCounts(callback);
                    });
                });
            });
        }

        public bool IsOpen()
        {
            return isOpen;
        }

        /// <summary>
        /// If a session is already open, the new open hook runs at once, so _openProfileAction must
        /// be non-null in that case. The stop hook runs only from Stop.
        /// </summary>
        public void SetProfileGLRenderInfoAction(Action _openProfileAction, Action _stopProfileAction)
        {
            this.openProfileAction = _openProfileAction;
            this.stopProfileAction = _stopProfileAction;
            if (this.isOpen)
                this.openProfileAction.Invoke();     //防止内存压测中开关压测导致没调用
        }

        public override void AddEventName(string eventName)
        {
            if (!isOpen)
                return;
            // Truncated to int so that every event with the same integer frame time shares one
            // key, matching how RenderInfo.time is set.
            int frameTime = (int)SRPTime.GetFrameTime();
            if (!eventDic.TryGetValue(frameTime, out List<string> list))
            {
                list = new List<string>();
                eventDic.Add(frameTime, list);
            }
            list.Add(eventName);
        }

        public override void Update()
        {
            if (!isOpen)
                return;
        }

        /// <summary>
        /// key1|value1|key2|value2|key3|...
        /// </summary>
        /// <param name="inforStr"></param>
        /// <returns></returns>
        public void RecordInfo(string inforStr)
        {
            if (!isOpen)
                return;
            // The first call after Start only records the current frame count and yields no
            // sample, because there is no earlier frame to measure the interval against.
            if (lastFrameCount == 0)
            {
                lastFrameCount = SRPTime.GetFrameCount();
                return;
            }
            // diff is the number of frames the counters in inforStr cover. A repeated call within
            // the same frame (diff 0) is dropped, which also keeps the divisions below from
            // dividing by zero.
            int diff = SRPTime.GetFrameCount() - lastFrameCount;
            if (diff <= 0)
                return;
            lastFrameCount = SRPTime.GetFrameCount();

            //解析字符串
            string[] datas = inforStr.Split('|');
            // Fields are read by position. Fields 0 and 1 are buffer sizes, fields 2 to 4 are
            // total DC, triangles and GL commands, then three fields each follow for Scene, Role,
            // Effect and UI. Fewer than 17 fields throws IndexOutOfRangeException, and a
            // non-integer field throws FormatException.
            RenderInfo renderInfo = new RenderInfo();
            renderInfoList.Add(renderInfo);
            renderInfo.time = (int)SRPTime.GetFrameTime();
            // Buffer sizes keep the raw value for the whole interval and are not divided by diff.
            renderInfo.glBufferDataSize = Convert.ToInt32(datas[0]);
            renderInfo.glBufferSubDataSize = Convert.ToInt32(datas[1]);
            // Counters are divided by diff with integer division to give per-frame values: 300
            // draw calls over diff 2 give 150, and 301 also give 150.
            renderInfo.dcCount = Convert.ToInt32(datas[2]) / diff;
            renderInfo.triangleCount = Convert.ToInt32(datas[3]) / diff;
            renderInfo.glCmdCount = Convert.ToInt32(datas[4]) / diff;

            {
                //场景
                renderInfo.shaderDcAvgCounts[(int)GLShaderType.Scene] = Convert.ToInt32(datas[5]) / diff;
                renderInfo.shaderTriangleAvgCounts[(int)GLShaderType.Scene] = Convert.ToInt32(datas[6]) / diff;
                renderInfo.shaderGLCmdCounts[(int)GLShaderType.Scene] = Convert.ToInt32(datas[7]) / diff;

                //角色
                renderInfo.shaderDcAvgCounts[(int)GLShaderType.Role] = Convert.ToInt32(datas[8]) / diff;
                renderInfo.shaderTriangleAvgCounts[(int)GLShaderType.Role] = Convert.ToInt32(datas[9]) / diff;
                renderInfo.shaderGLCmdCounts[(int)GLShaderType.Role] = Convert.ToInt32(datas[10]) / diff;

                //特效
                renderInfo.shaderDcAvgCounts[(int)GLShaderType.Effect] = Convert.ToInt32(datas[11]) / diff;
                renderInfo.shaderTriangleAvgCounts[(int)GLShaderType.Effect] = Convert.ToInt32(datas[12]) / diff;
                renderInfo.shaderGLCmdCounts[(int)GLShaderType.Effect] = Convert.ToInt32(datas[13]) / diff;

                //UI
                renderInfo.shaderDcAvgCounts[(int)GLShaderType.UI] = Convert.ToInt32(datas[14]) / diff;
                renderInfo.shaderTriangleAvgCounts[(int)GLShaderType.UI] = Convert.ToInt32(datas[15]) / diff;
                renderInfo.shaderGLCmdCounts[(int)GLShaderType.UI] = Convert.ToInt32(datas[16]) / diff;
            }

            //统计总和
            totalGLBufferDataSize += renderInfo.glBufferDataSize;
            // Totals add the per-frame values, so dividing them later by the sample count gives
            // the mean of per-frame values, not of raw interval sums.
            totalGLBufferSubDataSize += renderInfo.glBufferSubDataSize;
            totalDcCount += renderInfo.dcCount;
            totalTriangle += renderInfo.triangleCount;
            totalGLCmdCount += renderInfo.glCmdCount;
            for (int i = 0; i < (int)GLShaderType.MaxCount; i++)
            {
                totalShaderDcCounts[i] += renderInfo.shaderDcAvgCounts[i];
                totalShaderTriangleCounts[i] += renderInfo.shaderTriangleAvgCounts[i];
                totalShaderGLCmdCounts[i] += renderInfo.shaderGLCmdCounts[i];
            }

            //场景信息记录
            var sceneProfile = WebGLProfiles.GetProfile(WebGLProfileType.WebGLSceneProfile) as WebGLSceneProfile;
            // Forwards the Scene DC and triangle counts to the scene profile. GetProfile's result
            // is cast with as, so a profile of another type gives null and this call throws
            // NullReferenceException.
            sceneProfile.RecordGLRenderInfo(renderInfo.shaderDcAvgCounts[(int)GLShaderType.Scene],
                renderInfo.shaderTriangleAvgCounts[(int)GLShaderType.Scene]);

            //UI信息记录
            var uiProfile = WebGLProfiles.GetProfile(WebGLProfileType.WebGLUIProfile) as WebGLUIProfile;
            // The UI profile receives only the UI draw-call count.
            uiProfile.RecordGLRenderInfo(renderInfo.shaderDcAvgCounts[(int)GLShaderType.UI]);
        }

        /// <summary>
        /// 上报GL渲染信息
        /// </summary>
        private void ReportGLRenderInfo(Action<bool, string> callback)
        {
            // Builds one CSV row per sample in recording order. Buffer sizes go out in whole
            // megabytes by integer division (3,500,000 bytes gives 3) and triangles in thousands
            // (12,999 gives 12).
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.AppendLine(string.Format("glBufferDataSize(m),glBufferSubDataSize(m),dc,triangle(k),Event"));
            for (int i = 0; i < renderInfoList.Count; i++)
            {
                RenderInfo renderInfo = renderInfoList[i];
                stringBuilder.Append(string.Format("{0},{1},{2},{3},",
                renderInfo.glBufferDataSize / 1024 / 1024,
                renderInfo.glBufferSubDataSize / 1024 / 1024,
                renderInfo.dcCount,
                renderInfo.triangleCount / 1000));
                // Event names go into the last column, separated by ';' and with commas replaced
                // by spaces so they cannot add CSV columns. Events whose frame time matches no
                // sample never appear.
                if (eventDic.TryGetValue(renderInfo.time, out var list))
                {
                    for (int j = 0; j < list.Count; j++)
                        stringBuilder.AppendFormat("{0};", list[j].Replace(',', ' '));
                }

                // Averages are computed once, on the first row, and the summary is appended to
                // that row. With no samples the loop never runs, so there is no division by zero
                // and generateData keeps its previous values.
                if (i == 0)
                {
                    int avgCounts = renderInfoList.Count;
                    // Totals are divided by the sample count before the unit conversion: 10
                    // samples summing 52,428,800 bytes give 5,242,880, which then becomes 5 MB.
                    int avgBD = (int)(totalGLBufferDataSize / avgCounts) / 1024 / 1024;
                    int avgSBD = (int)(totalGLBufferSubDataSize / avgCounts) / 1024 / 1024;
                    int avgDc = (int)(totalDcCount / avgCounts);
                    int avgTriangle = (int)(totalTriangle / avgCounts) / 1000;
                    int avgGLCmd = (int)(totalGLCmdCount / avgCounts);
                    generateData.avgBD = avgBD;
                    generateData.avgSBD = avgSBD;
                    generateData.avgDc = avgDc;
                    generateData.avgTriangle = avgTriangle;
                    generateData.avgGLCmd = avgGLCmd;

                    stringBuilder.AppendFormat("Show{{avgBD:{0}m avgSBD:{1}m avgDC:{2} avgTri:{3}k glCmd:{4}}}",
                    avgBD, avgSBD, avgDc, avgTriangle, avgGLCmd);
                }
                stringBuilder.Append("\n");
            }
            string fileName = string.Format("{0}_glrenderinfo_graph.csv", WebGLProfiles.GetTitle());
            // The upload's callback is passed straight through, which is how Stop and
            // GenerateReport chain the four passes.
            WebGLLoadUtility.iWebglLoad.UploadFile(fileName, stringBuilder.ToString(), "application/txt", callback);
        }

        /// <summary>
        /// 上报DC信息
        /// </summary>
        private void ReportDcs(Action<bool, string> callback)
        {
            // Uses the same row layout as the render graph, with the total and per-category draw
            // calls per frame. The per-category averages it computes are stored for AnalyzeReport.
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.AppendLine(string.Format("all,scene,role,effect,ui,Event"));
            for (int i = 0; i < renderInfoList.Count; i++)
            {
                RenderInfo renderInfo = renderInfoList[i];
                stringBuilder.Append(string.Format("{0},{1},{2},{3},{4},",
                renderInfo.dcCount,
                renderInfo.shaderDcAvgCounts[(int)GLShaderType.Scene],
                renderInfo.shaderDcAvgCounts[(int)GLShaderType.Role],
                renderInfo.shaderDcAvgCounts[(int)GLShaderType.Effect],
                renderInfo.shaderDcAvgCounts[(int)GLShaderType.UI]));
                if (eventDic.TryGetValue(renderInfo.time, out var list))
                {
                    for (int j = 0; j < list.Count; j++)
                        stringBuilder.AppendFormat("{0};", list[j].Replace(',', ' '));
                }
                if (i == 0)
                {
                    int avgCounts = renderInfoList.Count;
                    generateData.avgShaderDcCounts[(int)GLShaderType.Scene] = (int)(totalShaderDcCounts[(int)GLShaderType.Scene] / avgCounts);
                    generateData.avgShaderDcCounts[(int)GLShaderType.Role] = (int)(totalShaderDcCounts[(int)GLShaderType.Role] / avgCounts);
                    generateData.avgShaderDcCounts[(int)GLShaderType.Effect] = (int)(totalShaderDcCounts[(int)GLShaderType.Effect] / avgCounts);
                    generateData.avgShaderDcCounts[(int)GLShaderType.UI] = (int)(totalShaderDcCounts[(int)GLShaderType.UI] / avgCounts);
                    // The 'all' column uses totalDcCount / avgCounts, the same value
                    // ReportGLRenderInfo stored as avgDc.
                    stringBuilder.AppendFormat("Show{{avgDC all:{0} scene:{1} role:{2} effect:{3} ui:{4}}}",
                    totalDcCount / avgCounts,
                    (int)(totalShaderDcCounts[(int)GLShaderType.Scene] / avgCounts),
                    (int)(totalShaderDcCounts[(int)GLShaderType.Role] / avgCounts),
                    (int)(totalShaderDcCounts[(int)GLShaderType.Effect] / avgCounts),
                    (int)(totalShaderDcCounts[(int)GLShaderType.UI] / avgCounts));
                }
                stringBuilder.Append("\n");
            }
            string fileName = string.Format("{0}_dc_graph.csv", WebGLProfiles.GetTitle());
            WebGLLoadUtility.iWebglLoad.UploadFile(fileName, stringBuilder.ToString(), "application/txt", callback);
        }

        /// <summary>
        /// 上报三角形面数信息
        /// </summary>
        private void ReportTriangles(Action<bool, string> callback)
        {
            // Every column is in thousands of triangles by integer division, so a category under
            // 1,000 per frame shows 0.
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.AppendLine(string.Format("all(k),scene(k),role(k),effect(k),ui(k),Event"));
            for (int i = 0; i < renderInfoList.Count; i++)
            {
                RenderInfo renderInfo = renderInfoList[i];
                stringBuilder.Append(string.Format("{0},{1},{2},{3},{4},",
                renderInfo.triangleCount / 1000,
                renderInfo.shaderTriangleAvgCounts[(int)GLShaderType.Scene] / 1000,
                renderInfo.shaderTriangleAvgCounts[(int)GLShaderType.Role] / 1000,
                renderInfo.shaderTriangleAvgCounts[(int)GLShaderType.Effect] / 1000,
                renderInfo.shaderTriangleAvgCounts[(int)GLShaderType.UI] / 1000));
                if (eventDic.TryGetValue(renderInfo.time, out var list))
                {
                    for (int j = 0; j < list.Count; j++)
                        stringBuilder.AppendFormat("{0};", list[j].Replace(',', ' '));
                }

                if (i == 0)
                {
                    int avgCounts = renderInfoList.Count;
                    // Stored averages take the mean first and then the thousands: 3 samples
                    // summing 4,500 give 1,500, which then becomes 1.
                    generateData.avgShaderTriangleCounts[(int)GLShaderType.Scene] = (int)(totalShaderTriangleCounts[(int)GLShaderType.Scene] / avgCounts) / 1000;
                    generateData.avgShaderTriangleCounts[(int)GLShaderType.Role] = (int)(totalShaderTriangleCounts[(int)GLShaderType.Role] / avgCounts) / 1000;
                    generateData.avgShaderTriangleCounts[(int)GLShaderType.Effect] = (int)(totalShaderTriangleCounts[(int)GLShaderType.Effect] / avgCounts) / 1000;
                    generateData.avgShaderTriangleCounts[(int)GLShaderType.UI] = (int)(totalShaderTriangleCounts[(int)GLShaderType.UI] / avgCounts) / 1000;
                    stringBuilder.AppendFormat("Show{{avgTriangle all:{0}k scene:{1}k role:{2}k effect:{3}k ui:{4}k}}",
                    (int)(totalTriangle / avgCounts) / 1000,
                  (int)(totalShaderTriangleCounts[(int)GLShaderType.Scene] / avgCounts) / 1000,
                    (int)(totalShaderTriangleCounts[(int)GLShaderType.Role] / avgCounts / 1000),
                  (int)(totalShaderTriangleCounts[(int)GLShaderType.Effect] / avgCounts / 1000),
                  (int)(totalShaderTriangleCounts[(int)GLShaderType.UI] / avgCounts / 1000));
                }

                stringBuilder.Append("\n");
            }
            string fileName = string.Format("{0}_triangle_graph.csv", WebGLProfiles.GetTitle());
            WebGLLoadUtility.iWebglLoad.UploadFile(fileName, stringBuilder.ToString(), "application/txt", callback);
        }

        /// <summary>
        /// 上报OpenGL命令信息
        /// </summary>
        private void ReportGLCmdCounts(Action<bool, string> callback)
        {
            // GL command counts are not scaled. The header matches the DC graph, so the file name
            // is what tells the two files apart.
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.AppendLine(string.Format("all,scene,role,effect,ui,Event"));
            for (int i = 0; i < renderInfoList.Count; i++)
            {
                RenderInfo renderInfo = renderInfoList[i];
                stringBuilder.Append(string.Format("{0},{1},{2},{3},{4},",
                renderInfo.glCmdCount,
                renderInfo.shaderGLCmdCounts[(int)GLShaderType.Scene],
                renderInfo.shaderGLCmdCounts[(int)GLShaderType.Role],
                renderInfo.shaderGLCmdCounts[(int)GLShaderType.Effect],
                renderInfo.shaderGLCmdCounts[(int)GLShaderType.UI]));
                if (eventDic.TryGetValue(renderInfo.time, out var list))
                {
                    for (int j = 0; j < list.Count; j++)
                        stringBuilder.AppendFormat("{0};", list[j].Replace(',', ' '));
                }
                if (i == 0)
                {
                    int avgCounts = renderInfoList.Count;
                    generateData.avgGLCmdCounts[(int)GLShaderType.Scene] = (int)(totalShaderGLCmdCounts[(int)GLShaderType.Scene] / avgCounts);
                    generateData.avgGLCmdCounts[(int)GLShaderType.Role] = (int)(totalShaderGLCmdCounts[(int)GLShaderType.Role] / avgCounts);
                    generateData.avgGLCmdCounts[(int)GLShaderType.Effect] = (int)(totalShaderGLCmdCounts[(int)GLShaderType.Effect] / avgCounts);
                    generateData.avgGLCmdCounts[(int)GLShaderType.UI] = (int)(totalShaderGLCmdCounts[(int)GLShaderType.UI] / avgCounts);
                    stringBuilder.AppendFormat("Show{{avgGLCmd all:{0} scene:{1} role:{2} effect:{3} ui:{4}}}",
                    (int)(totalGLCmdCount / avgCounts),
                    (int)(totalShaderGLCmdCounts[(int)GLShaderType.Scene] / avgCounts),
                    (int)(totalShaderGLCmdCounts[(int)GLShaderType.Role] / avgCounts),
                    (int)(totalShaderGLCmdCounts[(int)GLShaderType.Effect] / avgCounts),
                    (int)(totalShaderGLCmdCounts[(int)GLShaderType.UI] / avgCounts));
                }
                stringBuilder.Append("\n");
            }
            string fileName = string.Format("{0}_glcmd_graph.csv", WebGLProfiles.GetTitle());
            WebGLLoadUtility.iWebglLoad.UploadFile(fileName, stringBuilder.ToString(), "application/txt", callback);
        }

        /// <summary>
        /// Runs the same upload chain as Stop, but AnalyzeReport runs only after the last upload,
        /// because it reads the averages the four passes wrote into generateData. callBack then
        /// gets the last upload's result. Unlike Stop, it leaves isOpen and the stop hook
        /// untouched.
        /// </summary>
        public override void GenerateReport(StringBuilder stringBuilder, Action<bool, string> callBack)
        {
            ReportGLRenderInfo((isSucc, info) =>
             {
                 ReportDcs((b, s) =>
                 {
                     ReportTriangles((a, a1) =>
                     {
                         ReportGLCmdCounts((r, r1) =>
                          {
                              AnalyzeReport(stringBuilder);
                              callBack(r, r1);
                          });
                     });
                 });
             });
        }

        /// <summary>
        /// Appends a text summary built from generateData: buffer MB first, then average DC,
        /// triangles (k) and GL commands, each split by Scene, Role, Effect and UI.
        /// </summary>
        private void AnalyzeReport(StringBuilder stringBuilder)
        {
            stringBuilder.AppendLine();
            stringBuilder.AppendLine("【GLRenderInfo】");
            stringBuilder.AppendLine(string.Format("平均每秒显存分配: {0}M,  平均每秒显存数据更新: {1}M", generateData.avgBD, generateData.avgSBD));
            {
                int scene = generateData.avgShaderDcCounts[(int)GLShaderType.Scene];
                int role = generateData.avgShaderDcCounts[(int)GLShaderType.Role];
                int effect = generateData.avgShaderDcCounts[(int)GLShaderType.Effect];
                int ui = generateData.avgShaderDcCounts[(int)GLShaderType.UI];
                stringBuilder.AppendLine(string.Format("平均DC:{0}, 场景:{1}, 角色:{2}, 特效:{3}, UI:{4}",
                generateData.avgDc, scene, role, effect, ui));
            }

            {
                int scene = generateData.avgShaderTriangleCounts[(int)GLShaderType.Scene];
                int role = generateData.avgShaderTriangleCounts[(int)GLShaderType.Role];
                int effect = generateData.avgShaderTriangleCounts[(int)GLShaderType.Effect];
                int ui = generateData.avgShaderTriangleCounts[(int)GLShaderType.UI];
                stringBuilder.AppendLine(string.Format("平均面数:{0}k, 场景:{1}k, 角色:{2}k, 特效:{3}k, UI:{4}k",
                    generateData.avgTriangle, scene, role, effect, ui));
            }

            {
                int scene = generateData.avgGLCmdCounts[(int)GLShaderType.Scene];
                int role = generateData.avgGLCmdCounts[(int)GLShaderType.Role];
                int effect = generateData.avgGLCmdCounts[(int)GLShaderType.Effect];
                int ui = generateData.avgGLCmdCounts[(int)GLShaderType.UI];
                stringBuilder.AppendLine(string.Format("平均GLCmd:{0}, 场景:{1}, 角色:{2}, 特效:{3}, UI:{4}",
                generateData.avgGLCmd, scene, role, effect, ui));
            }
        }
    }
}
