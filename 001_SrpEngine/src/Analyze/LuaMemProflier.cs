/*
 * Measures how much memory each nested Begin/End pair allocates, then replays each finished call
 * tree as spin loops sized by that call's share of the frame. Begin pushes a record holding the
 * starting reading. End pops it, checks that the names match and stores the difference; when the
 * outermost call ends, the whole tree moves to the queue. StartNewFrame clears all state and must
 * run before a frame's first Begin, and ReportToProflier drains the queue afterwards. Every entry
 * point is compiled only with ENABLE_PROFILER and returns at once while Open is false.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Diagnostics;

namespace SrpEngine.Analyze
{
    public static class LuaMemProflier
    {
        public static bool Open = false;

        /// <summary>
        /// One call record: memCount holds the Begin reading until End replaces it with the
        /// difference, and depth is the nesting level, with 0 for an outermost call.
        /// </summary>
        private struct LuaMemInfo
        {
            public string className;
            public string funcName;
            public double memCount;
            public int depth;
        }

        static Stack<LuaMemInfo> processingStack = new Stack<LuaMemInfo>();
        /// <summary>
        /// Finished calls of the current outermost call, in completion order, so each parent sits
        /// above its children and the root ends on top.
        /// </summary>
        static Stack<LuaMemInfo> completeStack = new Stack<LuaMemInfo>();
        static Queue<Stack<LuaMemInfo>> completeQueue = new Queue<Stack<LuaMemInfo>>();
        static int depth = 0;
        /// <summary>
        /// Sum over outermost calls only, so nested memory is not counted twice; Mem2Time divides
        /// by it.
        /// </summary>
        static double totalMemCount = 0;
        /// <summary>
        /// Set by any unmatched End; the frame is then not reported until StartNewFrame clears it.
        /// </summary>
        static bool isError = false;
        static int precision;
        static int runCount;

        [Conditional("ENABLE_PROFILER")]
        public static void Begin(string className, string funcName, double memCount)
        {
            if (!Open)
                return;

            LuaMemInfo temp = new LuaMemInfo
            {
                className = className,
                funcName = funcName,
                memCount = memCount,
                depth = depth
            };

            processingStack.Push(temp);
            // Depth is recorded before the increment, so the outermost call gets 0 and its
            // children get 1.
            depth += 1;
        }

        [Conditional("ENABLE_PROFILER")]
        public static void End(string className, string funcName, double memCount)
        {
            if (!Open)
                return;

            depth -= 1;

            if (processingStack.Count <= 0)
            {
                isError = true;
                UnityEngine.Debug.LogErrorFormat("[LuaMemProflier] stack已经为空! {0}:{1}", className, funcName);
                return;
            }

            var info = processingStack.Pop();
            if (info.className != className || info.funcName != funcName)
            {
                isError = true;
                UnityEngine.Debug.LogErrorFormat("[LuaMemProflier] stack异常! {0}:{1} --- {2}:{3}", className, funcName, info.className, info.funcName);
                return;
            }

            // For example, a Begin reading of 120 and an End reading of 150 leave 30.
            info.memCount = memCount - info.memCount;

            completeStack.Push(info);

            if (processingStack.Count == 0)
            {
                completeQueue.Enqueue(completeStack);
                completeStack = new Stack<LuaMemInfo>();
                totalMemCount += info.memCount;
            }
        }

        [Conditional("ENABLE_PROFILER")]
        public static void StartNewFrame()
		{
            if (!Open)
                return;

            processingStack = new Stack<LuaMemInfo>();
            completeStack = new Stack<LuaMemInfo>();
            completeQueue = new Queue<Stack<LuaMemInfo>>();
            depth = 0;
            totalMemCount = 0;
            isError = false;
        }

        [Conditional("ENABLE_PROFILER")]
        public static void ReportToProflier()
        {
            if (!Open || isError)
                return;

            var pipelineAsset = SRPEngine.GetPipelineAsset();
			var setting = pipelineAsset.analyzeSetting.luaMemorySetting;
            runCount = setting.runCount;
            precision = (int)Mathf.Lerp(setting.precisionRange.min,setting.precisionRange.max,((float)totalMemCount - setting.memoryRange.min)/(setting.memoryRange.max - setting.memoryRange.min));
            while (completeQueue.Count > 0)
            {
                var info = completeQueue.Dequeue();
                // The root was pushed last, so it comes off first, and its descendants lie beneath
                // it.
                var root = info.Pop();
                Report(root, info);
            }
        }

        /// <summary>
        /// Reports curInfo, then pops and reports every following record deeper than it, which
        /// rebuilds the tree from the stack. It returns the call's full memory so the parent can
        /// subtract it from its own wait. For example, a 10KB root with one 4KB child: the child
        /// waits for 4KB's share and the root for the remaining 6KB's.
        /// </summary>
        private static double Report(LuaMemInfo curInfo, Stack<LuaMemInfo> infos)
        {
            double memCount = curInfo.memCount;
            long time = Mem2Time(memCount);
            if (time <= 0)
                return memCount;

            string sampleName = string.Format("{0}:{1} ({2}KB)", curInfo.className, curInfo.funcName, curInfo.memCount.ToString("0.0"));
            if (infos.Count <= 0)
            {
                Sleep(time);
            }
            else
            {
                var heavy = 0.0;
                while (infos.Count > 0)
                {
                    var temp = infos.Peek();
                    if (temp.depth <= curInfo.depth)
                        break;
                    infos.Pop();
                    heavy += Report(temp, infos);
                }
                Sleep(Mem2Time(memCount - heavy));
            }
            return memCount;
        }

        /// <summary>
        /// For example, 25 of 100 KB with precision 40 gives 10. The cast truncates, so a call
        /// under one unit gives 0 and Report does not wait for it.
        /// </summary>
        private static long Mem2Time(double memCount)
        {
            return (long)(memCount / totalMemCount * precision);
        }

        private static void Sleep(long time)
        {
            var count = time * runCount;
            for (long i = 0; i < count; i++)
            {
            }
        }
    }
}
