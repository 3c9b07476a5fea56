/*
 * Wraps Unity's Debug output for WebGL builds and throttles repeated errors, so a flood of logs
 * cannot stall the page. Non-Lua errors are counted per tag or message. Lua errors are counted per
 * tag, with a cap on distinct tags, and Lua exceptions are counted per tag and in total;
 * OnGameStop resets all these static counters. OnUnityErrorMessageReceived watches for errors on
 * consecutive frames and switches the Unity logger off once the run grows too long.
 * SetIsUseLuaLogLimit(false) bypasses every Lua limit.
 */
using System;
using System.Collections.Generic;
using SrpEngine.Modules;
using UnityEngine;

namespace SrpEngine.WebGL
{
    public class WebGLLogs
    {
        //Lua报错日志记录最大条数
        private static int maxTotalLuaErrorLogCount = 300;
        /// <summary>
        /// A tag's first three Lua errors are printed in full; after that, only the 32nd, 64th,
        /// 128th and 256th occurrences are printed.
        /// </summary>
        private static int luaConsoleErrorMaxCount = 3;
        private static Dictionary<string, int> logCountsDic = new Dictionary<string, int>();
        private static Dictionary<string, int> luaErrorCountsDic = new Dictionary<string, int>();

        private static int maxTotalLuaExceptionCount = 200;
        /// <summary>
        /// Per tag, detailed exceptions are allowed only while fewer than this many have been
        /// thrown for that tag, which with a value of 1 means only before the first.
        /// </summary>
        private static int luaThrowDetailExceptionMaxCount = 1;
        private static Dictionary<string, int> throwLuaExceptionCountDic = new Dictionary<string, int>();
        /// <summary>
        /// Raised by IncThrowDetailLuaExceptionCount and compared against
        /// maxTotalLuaExceptionCount; only OnGameStop resets it.
        /// </summary>
        private static int curTotalLuaExceptionCount = 0;

        private static bool isUseLuaLogLimit = true;
        
        /// <summary>
        /// Frame of the last counted Unity error. Together with the counter it measures a run of
        /// consecutive frames that each had at least one error.
        /// </summary>
        private static int lastReceiveUnityErrorMessageFrame = 0;
        private static int maxReceiveUnityErrorMessageCountInContinue = 100;
        private static int receiveUnityErrorMessageCountInContinue = 0;

        public static void Initialize()
        {
            // Turns the logger back on, which OnUnityErrorMessageReceived may have switched off.
            // Outside debug builds, plain logs and warnings are filtered out.
            Debug.unityLogger.logEnabled = true;
            if (!Debug.isDebugBuild)
            {
                Debug.unityLogger.filterLogType = LogType.Error;
            }
        }
        
        //====== 日志简化打印 ==========//
        public static void OnGameStop()
        {
            // Resets the counters but does not touch Debug.unityLogger.logEnabled.
            logCountsDic.Clear();
            luaErrorCountsDic.Clear();
            throwLuaExceptionCountDic.Clear();
            curTotalLuaExceptionCount = 0;

            isUseLuaLogLimit = true;
            lastReceiveUnityErrorMessageFrame = 0;
            receiveUnityErrorMessageCountInContinue = 0;
        }

        public static void SetIsUseLuaLogLimit(bool value)
        {
            isUseLuaLogLimit = value;
        }

        //收到Unity报错
        public static void OnUnityErrorMessageReceived()
        {
            //统计收到报错的帧数, 如果在连续帧有报错，应该立刻停止打印日志，不打印会导致卡顿
            int curFrame = SRPTime.GetFrameCount();
            // A gap of more than one frame ends the run. For example, errors on frames 10, 11 and
            // 12 give a count of 3, and the next error on frame 14 restarts the count at 1.
            if (curFrame - lastReceiveUnityErrorMessageFrame > 1)
            {
                receiveUnityErrorMessageCountInContinue = 0;
            }
            // Several errors in the same frame count once, so the limit is on frames, not
            // messages; the 101st consecutive frame turns logging off.
            if (lastReceiveUnityErrorMessageFrame != curFrame)
            {
                lastReceiveUnityErrorMessageFrame = curFrame;
                receiveUnityErrorMessageCountInContinue += 1;
                
                //停止Unity日志输出
                if (receiveUnityErrorMessageCountInContinue > maxReceiveUnityErrorMessageCountInContinue)
                {
                    Debug.LogErrorFormat($"[WebGLLogs] 正在每帧狂刷日志或报错，为了防止崩溃和卡顿，将停止日志输出,  BigBug！！！！");
                    Debug.unityLogger.logEnabled = false;
                }
            }
        }
        
        public static void Log(string log)
        {
            Debug.Log(log);
        }

        public static void LogWarning(string log)
        {
            Debug.LogWarning(log);
        }

        //非Lua的错误日志
        public static void LogError(WebGLLogType logType, string log, string tag = "")
        {
            // Error_All prints every time and is not counted.
            if (logType == WebGLLogType.Error_All)
            {
                Debug.LogError(log);
                return;
            }
            
            // A tag, when given, groups different messages under one counter; otherwise identical
            // messages share a counter.
            string key = !string.IsNullOrEmpty(tag) ? tag : log;
            if (!logCountsDic.TryGetValue(key, out int curErrorCount))
            {
                logCountsDic.Add(key, curErrorCount);
            }
            curErrorCount += 1;
            logCountsDic[key] = curErrorCount;

            bool isLogInConsole = false;
            // Error_One prints only the first occurrence of a key and Error_More the first ten;
            // other types are counted here but not printed.
            if (WebGLLogType.Error_One == logType && curErrorCount == 1)
            {
                isLogInConsole = true;
            } else if (WebGLLogType.Error_More == logType && curErrorCount <= 10)
            {
                isLogInConsole = true;
            }

            if (isLogInConsole)
            {
                Debug.LogError(log);
            }
        }
        
        //Lua的错误日志 Toppers中报错
        //tag一般是调用报错的方法名
        public static void LogLuaError(string log, string tag, bool isExceptionLog = false)
        {
            //不对日志数量做限制
            if (!isUseLuaLogLimit)
            {
                Debug.LogErrorFormat("{0} {1}", SRPTime.GetLogerTimeStr(), log);
                return;
            }
            
            //超过最大限制，不必再记录了
            if (luaErrorCountsDic.Count >= maxTotalLuaErrorLogCount)
            {
                return;
            }
            string key = tag;
            if (!luaErrorCountsDic.TryGetValue(key, out int curErrorCount))
            {
                luaErrorCountsDic.Add(key, curErrorCount);
            }
            curErrorCount += 1;
            luaErrorCountsDic[key] = curErrorCount;

            bool isLogInConsole = false;
            if (curErrorCount <= luaConsoleErrorMaxCount)
            {
                isLogInConsole = true;
            }
            else
            {
                // These powers of two keep a runaway tag visible while printing only four more
                // lines for it.
                switch (curErrorCount)
                {
                    case 32:
                    case 64:
                    case 128:
                    case 256:
                        Debug.LogErrorFormat("{0} [Lua报错] 严重!!!! 数量达到{1}条 : {2}", SRPTime.GetLogerTimeStr(), curErrorCount, log);
                        break;
                }
            }

            if (isLogInConsole)
            {
                string logTimeStr = SRPTime.GetLogerTimeStr();
                if (isExceptionLog)
                {
                    Debug.LogErrorFormat("{0} [Lua报错] {1}", logTimeStr, log);
                }
                else
                {
                    Debug.LogErrorFormat("{0} {1}", logTimeStr, log);
                }
            }

            // This warning fires once, on the call that adds the 300th tag, because any later call
            // returns at the cap check first.
            if (luaErrorCountsDic.Count == maxTotalLuaErrorLogCount)
            {
                Debug.LogErrorFormat("[注意] LuaError日志超过{0}条，后续将不再输出到控制台，如需调试，可更改isUseLuaLogLimit=False", maxTotalLuaErrorLogCount);
            }
        }
        
        //LuaError异常
        public static void ThrowLuaException(Exception exception, string tag)
        {
            // Without the limit the exception is rethrown untouched. With it, the per-tag count
            // read by IsCanThrowDetailLuaException(tag) is raised first. Either way the method
            // always throws.
            if (!isUseLuaLogLimit)
            {
                throw exception;
            }
            string key = tag;
            if (!throwLuaExceptionCountDic.TryGetValue(key, out int curExceptionCount))
            {
                throwLuaExceptionCountDic.Add(key, curExceptionCount);
            }
            throwLuaExceptionCountDic[key] += 1;
            throw exception;
        }

        //是否能够抛详细的lua异常（用于走原始C#报错流程）
        public static bool IsCanThrowDetailLuaException(string tag)
        {
            if (!isUseLuaLogLimit)
            {
                return true;
            }
        
            string key = tag;
            if (!throwLuaExceptionCountDic.TryGetValue(key, out int curExceptionCount))
            {
                return true;
            }

            // With the default maximum of 1, a tag gets detailed output until its first exception
            // passes through ThrowLuaException.
            return curExceptionCount < luaThrowDetailExceptionMaxCount;
        }
        
        /// <summary>
        /// Lua异常信息太多会影响性能，这里主要限制每帧lua异常是否每次抛出详细信息
        /// </summary>
        public static void IncThrowDetailLuaExceptionCount()
        {
            curTotalLuaExceptionCount += 1;
        }

        /// <summary>
        /// Session-wide counterpart of the tag overload: returns true while fewer than 200
        /// increments have been recorded.
        /// </summary>
        public static bool IsCanThrowDetailLuaException()
        {
            if (!isUseLuaLogLimit)
            {
                return true;
            }
            return curTotalLuaExceptionCount < maxTotalLuaExceptionCount;
        }
        
    }
}
