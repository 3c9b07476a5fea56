/*
 * Supplies frame counting and time values cached per frame. Update advances a static frame
 * counter, and each frame accessor refetches its clock only when the counter has changed since
 * that accessor's last call, so repeated calls within one frame return identical values. The class
 * also formats a log timestamp, converts UTC time to Unix seconds or milliseconds, and times spans
 * with one shared stopwatch.
 */
using System;
using System.Diagnostics;
using UnityEngine;

namespace SrpEngine.Modules
{

    public sealed class SRPTime
    {
        static int frameCount = 0;

        /// <summary>
        /// Each cache records the frame in which it was filled; -1 differs from the starting count
        /// of 0, so the first call always fetches.
        /// </summary>
        static int realtimeSinceStartupInFrame = -1;
        static float realtimeSinceStartup;

        // now
        static int dateTimeNowInFrame = -1;
        static DateTime dateTimeNow;

        static int logerTimeStrInFrame = -1;
        static string logerTimeStr;

        static int seconds1970InFrame = -1;
        static long seconds1970;
        static int millSeconds1970InFrame = -1;
        static long millSeconds1970;

        static Stopwatch stopwatch = new Stopwatch();

        /// <summary>
        /// Must be called once per frame; without it, every cached accessor keeps returning its
        /// first value.
        /// </summary>
        public static void Update()
        {
            frameCount++;
        }

        /// <summary>
        /// SRP内部使用，从SRP初始化开始连续的帧
        /// </summary>
        public static int GetFrameCount()
        {
            return frameCount;
        }
        /// <summary>
        /// SRP内部使用，从SRP初始化开始连续的时间
        /// </summary>
        public static float GetFrameTime()
        {
            if(realtimeSinceStartupInFrame != frameCount)
            {
                realtimeSinceStartupInFrame = frameCount;
                realtimeSinceStartup = Time.realtimeSinceStartup;
            }
            return realtimeSinceStartup;
        }

        public static DateTime GetFrameDateTimeNow()
        {
            if (dateTimeNowInFrame != frameCount)
            {
                dateTimeNowInFrame = frameCount;
                dateTimeNow = DateTime.Now;
            }

            return dateTimeNow;
        }

        /// <summary>
        /// 返回: [HH:MM:SS.NMS-Frame]
        /// </summary>
        /// <returns></returns>
        public static string GetLogerTimeStr()
        {
            if (logerTimeStrInFrame != frameCount)
            {
                logerTimeStrInFrame = frameCount;
                DateTime now = GetFrameDateTimeNow();
                // The frame field is frameCount modulo 999, so it runs from 0 to 998 and then
                // repeats.
                logerTimeStr = string.Format("【{0}:{1}:{2}.{3}-{4}】",
                             ConstStringPool.GetTimeIntern(now.Hour), ConstStringPool.GetTimeIntern(now.Minute), ConstStringPool.GetTimeIntern(now.Second), ConstStringPool.GetTimeIntern(now.Millisecond),
                             frameCount % 999); 

                                                         // 【17:25:06.919-28】
            }

            return logerTimeStr;
        }

        

        /// <summary>
        /// 获取1970年至今的UTC秒
        /// </summary>
        public static long GetFrameSeconds1970()
        {
            if (seconds1970InFrame != frameCount)
            {
                seconds1970InFrame = frameCount;
                DateTime time = DateTime.UtcNow;
                time = time.ToUniversalTime();
                // Subtracts the tick count of the Unix epoch, then divides by 10,000,000 ticks per
                // second.
                seconds1970 = (time.Ticks - 621355968000000000L) / 10000000L;
            }
            return seconds1970;
        }

        /// <summary>
        /// 获取1970年至今的UTC毫秒
        /// </summary>
        public static long GetFrameMillSeconds1970()
        {
            if (millSeconds1970InFrame != frameCount)
            {
                millSeconds1970InFrame = frameCount;
                DateTime time = DateTime.UtcNow;
                time = time.ToUniversalTime();
                // Uses the same epoch offset, divided by 10,000 ticks per millisecond.
                millSeconds1970 = (time.Ticks - 621355968000000000L) / 10000L;
            }
            return millSeconds1970;
        }

        /// <summary>
        /// Uncached variant that reads the clock on every call.
        /// </summary>
        public static long GetNowSeconds1970()
        {
            DateTime time = DateTime.UtcNow;
            time = time.ToUniversalTime();
            long seconds1970 = (time.Ticks - 621355968000000000L) / 10000000L;
            return seconds1970;
        }

        public static void StartTicks()
        {
            // One static stopwatch serves all callers, so overlapping measurements restart each
            // other.
            stopwatch.Restart();
        }
        public static long StopTicks()
        {
            stopwatch.Stop();
            // Returns whole milliseconds.
            return stopwatch.ElapsedMilliseconds;
        }
    }
}
