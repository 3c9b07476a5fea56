/*
 * Times WebGL render-interface calls and shader uploads on one stopwatch, then sends the results
 * as two uploaded files. Start starts the stopwatch and loads a table from the shaders bundle that
 * maps a source hash to its program. OnCallGLRenderInterfaceStart/End and OnShaderResource open
 * and close spans. Each span's name index, start tick and tick cost sit at the same position in
 * three parallel lists. Stop uploads the collected shader sources first and starts the trace
 * export only from that upload's callback. Update then writes the trace a slice at a time and ends
 * with one JSON upload.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Text.RegularExpressions;
using SrpEngine.Modules;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace SrpEngine.WebGL
{
    public class WebGLShaderProfile : WebGLBaseProfile
    {
        /// <summary>
        /// Checked by BeginCall and EndCall; while it is false they record nothing.
        /// </summary>
        public static bool isOpen = false;

        /// <summary>
        /// Created in Start and released in Stop; every recorded tick is counted from the moment
        /// Start restarts it.
        /// </summary>
        private static Stopwatch startWatch;

        struct ShaderItem
        {
            public string shaderName;
            public string[] keywords;
            public int frameIndex;
        }

        struct ShaderResource
        {
            public string resource;
            public string md5;
            public int frameIndex;
        }
        
        class ShaderProgramItem
        {
            public string shaderName;
            public string passName;
            public string keywords;
            public string shaderType;
        }

        private static List<ShaderItem> itemList = new List<ShaderItem>();
        private static Dictionary<int, HashSet<int>> shaderMap = new Dictionary<int, HashSet<int>>();

        /// <summary>
        /// Shader sources seen since the last report, each kept with its hash and frame so Report
        /// can write one line per source.
        /// </summary>
        private static List<ShaderResource> shaderReourceList = new List<ShaderResource>();
        
        /// <summary>
        /// Maps a source hash, as made by GetShaderMd5, to the program it belongs to; filled by
        /// SetShaderProgramMap and used to name shader spans.
        /// </summary>
        private static Dictionary<string, ShaderProgramItem> programMap = new Dictionary<string, ShaderProgramItem>();

        /// <summary>
        /// Record indices of spans that were begun and not yet ended; EndCall always closes the
        /// most recently pushed one.
        /// </summary>
        private static Stack<int> callStacks = new Stack<int>();

        /// <summary>
        /// Interns span names: each distinct name is stored once in namePool, and records keep only
        /// its position.
        /// </summary>
        private static Dictionary<string, int> nameIndexDic = new Dictionary<string, int>();
        private static List<string> namePool = new List<string>();

        /// <summary>
        /// Parallel lists: entry i of each belongs to the same span, so all three must grow
        /// together.
        /// </summary>
        private static List<int> recordNameIndexList = new List<int>();
        private static List<long> recordCallTimeStampList = new List<long>();
        private static List<int> recordCostTimeList = new List<int>();

        private static StringBuilder reportStringBuilder;
        private static Action<bool, string> reportCallback;

        /// <summary>
        /// Set while the trace export runs across frames; stepReportCount is how many records it
        /// has already walked.
        /// </summary>
        private static bool isStepReporting = false;
        private static int stepReportCount = 0;

        /// <summary>
        /// Tick at which the last ordinary EndCall ran; a forced end reuses it as its end time.
        /// </summary>
        private static long lastElapsedTicks = 0;
        /// <summary>
        /// Numbers the shader resource files, so repeated reports get distinct file names.
        /// </summary>
        private static int index = 0;

        public override void Start()
        {
            isOpen = true;

            startWatch = new Stopwatch();
            startWatch.Restart();

            // Without the bundle or the text asset the map keeps its old contents, and new shader
            // spans get the unknown name.
            AssetBundle shaders = WebGLBundleCache.PeekAssetBundle("shaders");
            TextAsset textAsset = null != shaders ? shaders.LoadAsset<TextAsset>("shaderprogrammap.txt") : null;
            if (null != textAsset)
            {
                SetShaderProgramMap(textAsset.text);
            }
        }
        
        public override void Stop(Action<bool, string> callback)
        {
            isOpen = false;
            Report(callback);

            if (null != startWatch)
            {
                startWatch.Stop();
                startWatch = null;
            }
        }
        
        private static void SetShaderProgramMap(string content)
        {
            programMap.Clear();
            
            // Each line is hash,shaderName,passName,shaderType,keywords; shorter lines are skipped
            // and columns past the fifth are ignored.
            var lines = content.Split('\n', StringSplitOptions.None);
            foreach (string line in lines)
            {
                var words = line.Split(',', StringSplitOptions.None);
                if (words.Length < 5)
                {
                    continue;
                }

                ShaderProgramItem programItem = new ShaderProgramItem
                {
                    shaderName = words[1],
                    passName = words[2],
                    shaderType = words[3],
                    keywords = words[4],
                };
                
                // On a repeated hash the first line wins.
                programMap.TryAdd(words[0], programItem);
            }
        }

        private static void Report(Action<bool, string> callBack)
        {
            //Upload Shader Resource
            StringBuilder stringBuilder = new StringBuilder();
            // Whitespace is stripped so each source fits on one line between the |#| separators.
            foreach (var item in shaderReourceList)
            {
                stringBuilder.AppendFormat("{0}|#|{1}|#|{2}\n", item.frameIndex, item.md5,
                    Regex.Replace(item.resource, @"\s+", string.Empty));
            }

            string fileName = string.Format("{0}_{1}_shaderresource.txt", WebGLProfiles.GetTitle(), index++);
            string content = stringBuilder.ToString();
            // The GL call export starts in this callback whatever the upload result, so it always
            // follows this upload.
            WebGLLoadUtility.iWebglLoad
                .UploadFile(fileName, content, "application/txt",
                    (succ, str) =>
                    {
                        ReportShaderGLCalls(callBack);
                    });
            
            // The content was already turned into a string, so the list can be cleared before the
            // upload finishes.
            stringBuilder.Clear();
            shaderReourceList.Clear();
        }

        public override void Update()
        {
            if (isStepReporting)
            {
                UpdateStepReport();
            }
        }

        private static void ReportShaderGLCalls(Action<bool, string> callBack)
        {
            EndCall(true);

            //开始上报开销
            reportStringBuilder = new StringBuilder();
            // Trace-event JSON: each kept record becomes one complete ("ph": "X") event with
            // microsecond start and duration.
            reportStringBuilder.Append("{\n\"traceEvents\": [\n");
            stepReportCount = 0;
            isStepReporting = true;

            reportCallback = callBack;
        }

        private static void UpdateStepReport()
        {
            // Work budget for one frame: each record walked costs 1 and each written line costs 10
            // more. For example, if every record is over 1 ms, 91 lines fit per frame (91 × 11 =
            // 1001). Records under 1 ms go through at 1000 per frame.
            int perFrameCount = 1000;
            var stopWatchFrequency = Stopwatch.Frequency;

            while (stepReportCount < recordNameIndexList.Count && perFrameCount > 0)
            {
                int index = stepReportCount;
                stepReportCount++;
                perFrameCount--;

                long records = recordCostTimeList[index];
                // Converts ticks to microseconds. For example, at a frequency of 10,000,000, a
                // cost of 25,000 ticks gives 2,500 µs, which passes the next check.
                long costTime = (records * 1000 * 1000) / stopWatchFrequency;

                // Only spans longer than 1 ms are written.
                if (costTime > 1000)
                {
                    perFrameCount -= 10;
                    
                    int nameIndex = recordNameIndexList[index];
                    string name = namePool[nameIndex];

                    long records1 = recordCallTimeStampList[index];
                    // Start tick converted to microseconds since Start, used as the event's ts.
                    long beginTime = (records1 * 1000 * 1000) / stopWatchFrequency;

                    string reportLine = string.Empty;
                    reportLine = string.Format("{{\"name\": \"{0}\", \"ph\": \"X\", \"dur\": {1}, \"ts\": {2}, \"pid\": 1}},\n", name, costTime, beginTime);
                    reportStringBuilder.Append(reportLine);
                }
            }
            // With no records this holds on the first Update, so an empty trace is still closed
            // and uploaded.
            if (stepReportCount == recordNameIndexList.Count)
            {
                OnStepReportComplete();
            }
        }
        
        private static void OnStepReportComplete()
        {
            isStepReporting = false;

            // Drops the trailing ",\n" of the last entry, if any, before closing the array.
            if (reportStringBuilder[reportStringBuilder.Length - 2] == ',')
                reportStringBuilder.Remove(reportStringBuilder.Length - 2, 2);
            reportStringBuilder.Append("]}");

            string content = reportStringBuilder.ToString();
            string fileName = string.Format("{0}_shaderprofile.json", WebGLProfiles.GetTitle());

            WebGLLoadUtility.iWebglLoad
                .UploadFile(fileName, content, "application/json",
                    (succ, info) =>
                    {
                        if (succ)
                        {
                            // The records are kept when the upload fails and sent again by a later report.
                            // Spans still open point into them, so they are dropped with them.
                            recordNameIndexList.Clear();
                            recordCallTimeStampList.Clear();
                            recordCostTimeList.Clear();
                            callStacks.Clear();
                        }

                        // Invoked whether or not the upload succeeded.
                        reportCallback.Invoke(succ, info);
                    });
        }

        /// <summary>
        /// Opens a span. It interns the name, pushes the new record index and stores the start tick
        /// with a cost of 0 until EndCall fills it in.
        /// </summary>
        private static void BeginCall(string name)
        {
            if (false == isOpen)
            {
                return;
            }

            if (false == nameIndexDic.TryGetValue(name, out int nameIndex))
            {
                nameIndex = namePool.Count;
                nameIndexDic.Add(name, namePool.Count);
                namePool.Add(name);
            }

            int index = recordNameIndexList.Count;
            callStacks.Push(index);

            recordNameIndexList.Add(nameIndex);
            // Ticks are stored as long, since an int wraps after a few minutes at 10 MHz.
            recordCallTimeStampList.Add(startWatch.ElapsedTicks);
            recordCostTimeList.Add(0);
        }

        /// <summary>
        /// Pops the innermost open span and stores its duration in ticks; with no open span it does
        /// nothing. A normal end reads the clock and remembers the tick in lastElapsedTicks. With
        /// flag true the clock is not read, and the span ends at that remembered tick, where the
        /// last normal end ran.
        /// </summary>
        private static void EndCall(bool flag = false)
        {
            if (false == isOpen)
            {
                return;
            }
            
            if (false == callStacks.TryPop(out int index))
            {
                return;
            }

            long records = recordCallTimeStampList[index];

            if (false == flag)
            {
                lastElapsedTicks = startWatch.ElapsedTicks;
            }

            // For example, a start of 40,000 and an end of 65,000 store a cost of 25,000 ticks.
            recordCostTimeList[index] = (int)(lastElapsedTicks - records);
        }

        public static string GetShaderMd5(string resource)
        {
            // Whitespace is removed before hashing, so sources that differ only in spacing or line
            // breaks share a hash and a program-map entry.
            return MD5.GetMD5FromString(Regex.Replace(resource, @"\s+", string.Empty)).ToString();
        }

        public static void OnShaderResource(string resource)
        {
            // Ends the span left open by the previous shader resource, at the last normal end
            // tick, before the new one opens.
            EndCall(true);

            string md5 = GetShaderMd5(resource);
            ShaderResource item = new ShaderResource
                { resource = resource, md5 = md5, frameIndex = SRPEngine.FrameCount };
            shaderReourceList.Add(item);

            // Used when the hash has no program-map entry.
            string name = "shaderName:unknown passName:unknown shaderType:unknown";
            if (programMap.TryGetValue(md5, out var programItem))
            {
                name = string.Format("shaderName:{0} passName:{1} shaderType:{2} keywords:{3}", programItem.shaderName, programItem.passName, programItem.shaderType, programItem.keywords);
            }
            
            // This span stays open until the next shader resource, or a render-interface end that
            // finds it innermost, pops it.
            BeginCall(name);
        }

        public static void OnCallGLRenderInterfaceStart(string name)
        {
            // Must be paired with OnCallGLRenderInterfaceEnd; spans nest in stack order.
            BeginCall(name);
        }

        public static void OnCallGLRenderInterfaceEnd()
        {
            EndCall();
        }
    }
}
