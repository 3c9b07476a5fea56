/*
 * Hooks Lua call and return events and records each call, with a running call counter, in a fixed
 * array. On each return it searches back for the matching call. If at least warningMaxLayer calls
 * were entered while that function ran, it stores statistics for the function and for its heavy
 * callees. Update, registered with Scheduler by Start, logs the flagged entries as errors and
 * resets the array and counter every frame. Start needs a live GameRoot LuaState, which IsValid
 * checks.
 */
using LuaInterface;
using Nirvana;
using System.Collections.Generic;
using UnityEngine;

public class LuaMonitor
{
    private const int LUA_HOOKCALL = 0;
    private const int LUA_HOOKRET = 1;
    /// <summary>
    /// Lua hook mask bits: 1 for call events and 2 for return events, which are LUA_HOOKCALL and
    /// LUA_HOOKRET used as shift counts.
    /// </summary>
    private const int ProfileMask = 3;
    private static int callIndex = 0;
    private static int callMaxCount = 10000;

    private class CallInfo
    {
        public string file;
        public int line;
        public string name;
        public string symbol;
        public int statckLayer;
    }
    /// <summary>
    /// Slots are reused across frames instead of being reallocated.
    /// </summary>
    private static CallInfo[] callStack = new CallInfo[callMaxCount];

    private class StatisticsInfo
    {
        public string fileName;
        public string funName;
        public int line;
        public int callMethodTimes;
        public bool isDirty;
        public List<string> childStatisticsList = new List<string>();
    }
    private static Dictionary<string, StatisticsInfo> statisticsDic = new Dictionary<string, StatisticsInfo>();


    private static int curStatckLayer = 0;
    /// <summary>
    /// A function is reported once this many calls were entered during its lifetime within one
    /// frame.
    /// </summary>
    private static int warningMaxLayer = 8000;

    public static bool IsValid { get { return GameRoot.Instance != null && GameRoot.Instance.LuaState != null; } }

    public static bool Profiling { get; private set; }

    private static LinkedListNode<System.Action> updateHandle;

    public static void Start()
    {
        GameRoot.Instance.LuaState.LuaSetHook(TraceHandler, LuaMonitor.ProfileMask, 0);
        // List is null once the node was removed or Scheduler.Clear emptied the list.
        if (updateHandle == null || updateHandle.List == null)
        {
            updateHandle = Scheduler.AddFrameListener(Update);
        }
        Profiling = true;
    }

    public static void Stop()
    {
        GameRoot.Instance.LuaState.LuaSetHook(null, LuaMonitor.ProfileMask, 0);
        if (updateHandle != null && updateHandle.List != null)
        {
            updateHandle.List.Remove(updateHandle);
        }
        updateHandle = null;
        Profiling = false;
    }

    private static void TraceHandler(System.IntPtr L, ref Lua_Debug debugInfo)
    {
        // Fills name, short_src and linedefined, which both branches below compare.
        LuaDLL.lua_getinfo(L, "nS", ref debugInfo);

        // Once 10000 calls have been recorded in a frame, every further event is ignored until
        // Update resets the index.
        if (callIndex >= callMaxCount)
        {
            return;
        }

        if (debugInfo.eventcode == LUA_HOOKCALL)
        {
            var callInfo = callStack[callIndex];
            if (callStack[callIndex] == null)
            {
                callInfo = new CallInfo();
                callStack[callIndex] = callInfo;
            }

            callInfo.file = debugInfo.short_src;
            callInfo.line = debugInfo.linedefined;
            callInfo.name = debugInfo.name;
            callIndex++;

            // The counter only rises, even on returns, so later differences count calls entered
            // rather than nesting depth.
            callInfo.statckLayer = curStatckLayer;
            curStatckLayer++;
        }
        else if (debugInfo.eventcode == LUA_HOOKRET)
        {
            // Pops entries until one matches this function by file, line and name. The match
            // itself is popped too, and unmatched entries above it are dropped.
            while (callIndex > 0)
            {
                callIndex--;
                var callinfo = callStack[callIndex];
                //开始匹配
                if (callinfo.line == debugInfo.linedefined && callinfo.file == debugInfo.short_src && callinfo.name == debugInfo.name)
                {
                    // Example: a call recorded at 100 with the counter now at 8200 gives 8100,
                    // which reaches 8000 and is reported.
                    int callStackLayer = curStatckLayer - callinfo.statckLayer;
                    if (callStackLayer < warningMaxLayer)
                    {
                        break;
                    }

                    StatisticsInfo info;
                    // The key is the source followed by the line, for example a.lua and 12 giving
                    // a.lua12, so the function name plays no part.
                    var InfoKey = debugInfo.short_src + debugInfo.linedefined.ToString();
                    if (!statisticsDic.TryGetValue(InfoKey,out info))
                    {
                        info = new StatisticsInfo();
                        info.fileName = debugInfo.short_src;
                        info.funName = debugInfo.name;
                        info.line = debugInfo.linedefined;
                        statisticsDic.Add(InfoKey, info);
                    }

                    // Scans upward from the match through popped slots that still hold the calls
                    // made after it. Each distinct name whose own count exceeds 1000 is added as
                    // file,line,name:count.
                    int index = callIndex;
                    HashSet<string> namehashset = new HashSet<string>();
                    for (int i = 0; i < callStackLayer; i++)
                    {
                        if (index >= callMaxCount)
                        {
                            break;
                        }

                        var subInfo = callStack[index++];
                        if (subInfo == null)
                        {
                            continue;
                        }
                        if (namehashset.Contains(subInfo.name))
                        {
                            continue;
                        }
                        namehashset.Add(subInfo.name);
                        if (curStatckLayer - subInfo.statckLayer > 1000)
                        {
                            string childInfo = string.Format("{0},{1},{2}:{3}", subInfo.file, subInfo.line, subInfo.name, curStatckLayer - subInfo.statckLayer);
                            info.childStatisticsList.Add(childInfo);
                        }
                    }

                    // Only the latest count is kept, while child lines accumulate until the next
                    // Update.
                    info.callMethodTimes = callStackLayer;
                    info.isDirty = true;
                    break;
                }
                else
                {
                    continue;
                }
            }
        }
    }

    /// <summary>
    /// Resetting the index and counter here limits both to one frame.
    /// </summary>
    private static void Update()
    {
        callIndex = 0;
        curStatckLayer = 0;
        foreach (var kv in statisticsDic)
        {
            if (kv.Value.isDirty)
            {
                string childStatisticsListString = "";
                foreach (var s in kv.Value.childStatisticsList)
                {
                    // Child entries are joined with three spaces.
                    childStatisticsListString = childStatisticsListString + s + "   ";
                }

                Debug.LogErrorFormat("lua代码写得太复杂：{0}, 费性能! 请及时处理! {1}, {2}, {3}, {4}",
                    kv.Value.callMethodTimes, kv.Value.fileName, kv.Value.line, kv.Value.funName, childStatisticsListString);
                kv.Value.childStatisticsList.Clear();
                kv.Value.isDirty = false;
            }
        }
    }

}
