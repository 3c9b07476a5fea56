/*
 * Pre-generates UGUI text layouts for the strings in a TextWarmupSetting asset from an asset
 * bundle, spreading the work over frames. Initialize builds the sorted wait list, and StartWarmup
 * or WamrupAll arm it. The static Update is expected to be called once per frame; it drains items
 * from the front until 0.1 seconds of real time pass, then waits warmupTimeInterval of frame time.
 * All state is static and shared, and WamrupAll's callback fires once when the list empties.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using SrpEngine.Modules;

namespace SrpEngine.WebGL
{
    // UGUI-Text 预烘
    public class TextWarmup
    {
        /// <summary>
        /// One queued string with the font size it is generated at; fontName is copied from the
        /// asset, but generation uses the default UGUI font.
        /// </summary>
        public class WarmupItem
        {
            public TextGenerationSettings generationSetting;
            public string fontName;
            public string content;
        }

        private static bool isInitialized;
        private static TextGenerator textGenerator;
        public static List<WarmupItem> waitList = new List<WarmupItem>();
        private static bool isWarmuping = false;
        private static float nextWarmupTime = 0;
        private static float warmupTimeInterval = 0;
        /// <summary>
        /// Set by WamrupAll, invoked at most once and then cleared.
        /// </summary>
        private static System.Action warmupAllCallback;

        /// <summary>
        /// Sum of the loaded items' content lengths, used only in the Initialize log; it does not
        /// shrink as items are processed.
        /// </summary>
        private static int totalCharCount = 0;

        /// <summary>
        /// Must run first: every public method except IsAllWamupComplete returns early until it
        /// has.
        /// </summary>
        public static void Initialize(AssetBundle ab)
        {
            isInitialized = true;
            textGenerator = new TextGenerator();
            CalcWaitWarmupList(ab);
            WebGLLoginLog.LogStep($"[TextWarmup] Initialize，待预烘文本长度： {waitList.Count}, {totalCharCount}");
        }

        // 清理工作
        public static void Clear()
        {
            if (!isInitialized)
            {
                return;
            }
            isInitialized = false;

            textGenerator = null;
            waitList.Clear();
            isWarmuping = false;
            warmupAllCallback = null;
        }

        private static void CalcWaitWarmupList(AssetBundle ab)
        {
            var textWarmupSetting = ab.LoadAsset<TextWarmupSetting>("textwarmup.asset");
            // This replaces the list rather than clearing it. totalCharCount is reset with it, so a
            // second Initialize counts only the new items.
            waitList = new List<WarmupItem>();
            totalCharCount = 0;
            foreach (var item in textWarmupSetting.textList)
            {
                var warmupItem = new WarmupItem();
                warmupItem.fontName = item.fontName;
                warmupItem.content = item.content;

                var generation = new TextGenerationSettings();
                generation.fontSize = item.fontSize;
                warmupItem.generationSetting = generation;

                waitList.Add(warmupItem);
                totalCharCount += item.content.Length;
            }
            // Ascending by length, so short strings are processed first; items of equal length may
            // end up in any order.
            waitList.Sort(SortContentLength);
        }

        private static int SortContentLength(WarmupItem x, WarmupItem y)
        {
            if (x.content.Length < y.content.Length)
            {
                return -1;
            }
            else if (x.content.Length == y.content.Length)
            {
                return 0;
            }
            else
            {
                return 1;
            }
        }

        /// <summary>
        /// delay postpones the first batch in frame time, and interval is the wait between batches.
        /// Calling again while running or after the list is empty does nothing, so the earlier
        /// delay and interval stay.
        /// </summary>
        public static void StartWarmup(float delay = 0.03f, float interval = 0.3f)
        {
            if (!isInitialized)
            {
                return;
            }
            // 已经启动 || 已经预烘完成了
            if (isWarmuping || IsAllWamupComplete())
            {
                return;
            }

            WebGLLoginLog.LogStep("[TextWarmup] StartWarmup");
            nextWarmupTime = SRPTime.GetFrameTime() + delay;
            warmupTimeInterval = interval;
            isWarmuping = true;
        }

        public static void StopWarmup()
        {
            if (!isInitialized)
            {
                return;
            }
            if (!isWarmuping)
            {
                return;
            }

            WebGLLoginLog.LogStep("[TextWarmup] StopWarmup");
            isWarmuping = false;
        }

        /// <summary>
        /// Restarts warmup with no delay and a 0.01 interval. If nothing is pending, StartWarmup
        /// returns early and the callback runs at once. A callback passed by a later call replaces
        /// one that has not fired yet.
        /// </summary>
        public static void WamrupAll(System.Action callback)
        {
            if (!isInitialized)
            {
                return;
            }
            StopWarmup();
            StartWarmup(0, 0.01f);

            warmupAllCallback = callback;

            if (IsAllWamupComplete())
            {
                OnWarmupAllComplete();
            }
        }

        public static bool IsAllWamupComplete()
        {
            return waitList.Count <= 0;
        }

        // 每帧无脑预烘Time.realtimeSinceStartup <= 0.1f，再下一帧继续
        public static void Update()
        {
            if (!isInitialized)
            {
                return;
            }
            if (!isWarmuping)
            {
                return;
            }
            if (waitList.Count <= 0)
            {
                return;
            }
            if (null == UnityEngine.UI.FontData.defaultFont)
            {
                return;
            }

            // With the default interval of 0.3, a batch ending at frame time 5.0 schedules the
            // next batch for 5.3.
            if (SRPTime.GetFrameTime() < nextWarmupTime)
            {
                return;
            }

            var startTime = Time.realtimeSinceStartup;
            // At least one item is processed per batch even if it alone takes over 0.1 seconds,
            // because the time check follows the work.
            while (waitList.Count > 0)
            {
                InternalWarmup(waitList[0]);
                waitList.RemoveAt(0);

                // This fires when the last item is removed, and the loop then exits because the
                // list is empty.
                if (IsAllWamupComplete())
                {
                    OnWarmupAllComplete();
                }

                if (Time.realtimeSinceStartup - startTime >= 0.1f)
                {
                    break;
                }
            }

            nextWarmupTime = SRPTime.GetFrameTime() + warmupTimeInterval;
        }

        // 单步预烘
        private static void InternalWarmup(WarmupItem warmupItem)
        {
            var generation = warmupItem.generationSetting;
            // TextGenerationSettings is a struct, so the font is set on a local copy and the
            // stored item is not changed.
            generation.font = UnityEngine.UI.FontData.defaultFont;

            var startTime = Time.realtimeSinceStartup;
            textGenerator.Populate(warmupItem.content, generation);
            var costTime = Time.realtimeSinceStartup - startTime;
            WebGLLoginLog.LogStep($"[TextWarmup] Update，预烘文本： {generation.font.name}, {generation.fontSize}, {warmupItem.content.Length}, costTime={costTime}");
        }

        // 预烘全部完成
        private static void OnWarmupAllComplete()
        {
            WebGLLoginLog.LogStep("[TextWarmup] 所有Text烘焙完成");
            if (null != warmupAllCallback)
            {
                warmupAllCallback();
                warmupAllCallback = null;
            }
        }
    }
}
