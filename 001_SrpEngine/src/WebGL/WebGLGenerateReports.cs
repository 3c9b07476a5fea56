/*
 * Builds one combined analysis report from all profiles, on a button press or a timer, and uploads
 * it. OnEnterGameScene records the starting time, battery and role level and may schedule
 * automatic runs. Each run records the same values at its end and writes a header from the
 * differences. It then asks each profile in turn to append its section, moving on only when the
 * previous one calls back. isGenerating blocks overlapping runs until the final upload returns,
 * and OnGameStop resets all static state.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Text;
using System;
using SrpEngine.Modules;

namespace SrpEngine.WebGL
{
    public class WebGLGenerateReports
    {
        /// <summary>
        /// Interval between automatic runs, in SRPTime.GetFrameTime units.
        /// </summary>
        private static int autoGenerateTimeInterval = 600;
        /// <summary>
        /// Automatic runs stop after this many; button presses are not counted.
        /// </summary>
        private static int autoGenerateMaxCount = 3;


        private static Button generateBtn;
        private static Text consoleText;
        private static int generateIndex;
        private static List<WebGLBaseProfile> generateProfileList = new List<WebGLBaseProfile>();
        private static bool isGenerating;
        private static StringBuilder reportSb = new StringBuilder();

        private static GenerateData generateData = new GenerateData();
        /// <summary>
        /// 0 means no automatic run is scheduled.
        /// </summary>
        private static int nextAutoGenerateTime = 0;
        private static int autoGenerateCounts = 0;

        class GenerateData
        {
            public string startTimeStr;
            public string endTimeStr;
            public float startTime;
            public float endTime;
            public int startBattery;
            public int endBattery;
            public int startRoleLevel;
            public int endRoleLevel;
        }

        public static void OnGameStop()
        {
            generateProfileList.Clear();
            generateIndex = 0;
            reportSb.Clear();
            isGenerating = false;
            generateData = new GenerateData();
            nextAutoGenerateTime = 0;
            autoGenerateCounts = 0;
        }

        public static void SetView(Button _generateBtn, Text _text)
        {
            generateBtn = _generateBtn;
            consoleText = _text;
            _generateBtn.onClick.AddListener(OnClickGenerateReporstBtn);
            _generateBtn.GetComponentInChildren<Text>().text = "生成分析报告";
        }

        public static void Update()
        {
            // The next run is scheduled from the current time, not from the old target, so a late
            // Update does not trigger back-to-back runs.
            if (nextAutoGenerateTime > 0 && SRPTime.GetFrameTime() >= nextAutoGenerateTime && autoGenerateCounts < autoGenerateMaxCount)
            {
                autoGenerateCounts++;
                nextAutoGenerateTime = (int)SRPTime.GetFrameTime() + autoGenerateTimeInterval;
                OnClickGenerateReporstBtn();
            }
        }

        public static void OnEnterGameScene()
        {
            WebGLProfiles.GetSystemBatteryAsync((int battery) =>
            {
                generateData.startTimeStr = System.DateTime.Now.ToLongTimeString();
                generateData.startTime = SRPTime.GetFrameTime();
                generateData.startBattery = battery;
                generateData.startRoleLevel = WebGLGameEngineEvent.roleLevel;
                // Automatic runs are scheduled only when both checks pass; otherwise reports come
                // from the button alone.
                if (SystemInfos.GetIsInsideNetWork() && SystemInfos.GetIsAssetBundle())
                {
                    nextAutoGenerateTime = (int)SRPTime.GetFrameTime() + autoGenerateTimeInterval;
                }
            });
        }

        private static void OnClickGenerateReporstBtn()
        {
            // The flag is set before the battery call, so a second request while one is pending
            // is ignored.
            if (isGenerating)
            {
                return;
            }
            isGenerating = true;

            WebGLProfiles.GetSystemBatteryAsync((int battery) =>
            {
                isGenerating = true;
                generateData.endTimeStr = System.DateTime.Now.ToLongTimeString();
                generateData.endTime = SRPTime.GetFrameTime();
                generateData.endBattery = battery;
                generateData.endRoleLevel = WebGLGameEngineEvent.roleLevel;
                generateBtn.GetComponentInChildren<Text>().text = isGenerating ? "正在分析..." : "生成分析报告";
                StartReport();
            });
        }

        private static void StartReport()
        {
            reportSb.Clear();
            generateIndex = 0;
            generateProfileList.Clear();
            // Profiles are visited from WebGLProfileType 22 down to 0, so their sections appear in
            // that order.
            for (int i = 22; i >= 0; i--)
            {
                generateProfileList.Add(WebGLProfiles.GetProfile((WebGLProfileType)i));
            }
            GenerateBaseInfo();
            StepReport();
        }

        private static void GenerateBaseInfo()
        {
            // Example: a start of 120 and an end of 1920 give 30 min; battery falling from 80 to
            // 74 gives 6 used and 0.2 per minute.
            float onlineTime = (generateData.endTime - generateData.startTime) / 60;
            int useBatter = generateData.startBattery - generateData.endBattery;
            float batterPreMinute = 1f * useBatter / (1f * onlineTime);
            reportSb.AppendLine($"游戏在线时长:{(int)onlineTime}min, {generateData.startTimeStr}-{generateData.endTimeStr} , " +
                $"等级:Lv.{generateData.startRoleLevel} - Lv.{generateData.endRoleLevel}");
            reportSb.AppendLine($"功耗:{useBatter}格电，{batterPreMinute.ToString("0.0")}格电/分钟");
        }


        private static void StepReport()
        {
            WebGLBaseProfile profile = generateProfileList[generateIndex];
            consoleText.text = $"正在分析: {profile.GetType()},{generateIndex + 1}/{generateProfileList.Count}";
            // Advanced before the call, so the callback already sees the index of the next
            // profile.
            generateIndex++;

            profile.GenerateReport(reportSb, (bool isSucc, string info) =>
            {
                // The chain moves on whatever isSucc says; the last callback hands over to the
                // final upload.
                if (generateIndex >= generateProfileList.Count)
                {
                    StepReportComplete();
                    return;
                }
                StepReport();
            });
        }

        private static void StepReportComplete()
        {
            string fileName = $"{WebGLProfiles.GetTitle()}_reports.txt";
            string text = reportSb.ToString();
            WebGLLoadUtility.iWebglLoad.UploadFile(fileName, text, "application/txt", (bool isSucc, string info) =>
            {
                consoleText.text = "分析完成";
                // Cleared only when the final upload calls back, which allows the button and timer
                // to start a new run.
                isGenerating = false;
                generateBtn.GetComponentInChildren<Text>().text = isGenerating ? "正在分析..." : "生成分析报告";
            });
        }
    }
}
