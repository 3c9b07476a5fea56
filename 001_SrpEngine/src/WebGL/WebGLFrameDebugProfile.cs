/*
 * Drives an externally supplied frame-debug recorder through three delegates and turns the command
 * stream it returns into a per-frame text log with a shader summary. Start and Stop call the
 * delegates given to SetFrameDebugAction. While open, Update and the pipeline and camera callbacks
 * push FrameTag values through addFrameTagAction, so the recorded stream carries frame and camera
 * markers between GL command IDs. After Stop, OnCaptureFrameDebugCmdData receives the stream as a
 * string; AnalyzeFrameDebugData splits it into IDs and first parameters, and Report walks them
 * with names from SetFrameDebugGLCmdNames, then uploads to the callback kept from Stop.
 */
using System.Collections.Generic;
using UnityEngine;

using System;
using System.Text;
using SrpEngine.Modules;

namespace SrpEngine.WebGL
{
    /// <summary>
    /// 性能分析模块-帧调试分析
    /// </summary>
    public class WebGLFrameDebugProfile : WebGLBaseProfile
    {
        /// <summary>
        /// 帧开始,渲染流程开始, 相机Tag
        /// </summary>
        public enum FrameTag
        {
            /// <summary>
            /// Tag values share one ID space with GL command indices; Report tests for tags first,
            /// so a command whose index equals a tag value would be read as that tag.
            /// </summary>
            FrameStart = 10000,
            MonitorRenderBegin = 1000,
            MainCamera = 1001,
            UICamera = 1002,
            UISceneCamera = 1003,
            DefaultCamera = 1004,
            MonitorRenderEnd = 1005,
        }

        private bool isOpen;
        private System.Action startAction;
        private System.Action stopAction;
        private System.Action<int> addFrameTagAction;
        private System.Action<bool, string> reportCallback;
        /// <summary>
        /// GL command names indexed by command ID; empty until SetFrameDebugGLCmdNames is called.
        /// </summary>
        private string[] cmdNames = new string[0];
        /// <summary>
        /// After analysis each entry holds one command ID or tag as text, with any parameter
        /// stripped.
        /// </summary>
        private string[] cmdIDs = new string[0];
        /// <summary>
        /// First parameter of a command, keyed by its position in cmdIDs, not by its ID.
        /// </summary>
        private Dictionary<int, string> cmdParams1Dic = new Dictionary<int, string>();
        public override void Start()
        {
            isOpen = true;
            // startAction is invoked without a null check, so SetFrameDebugAction has to be called
            // before Start.
            startAction.Invoke();
        }

        public override void Stop(System.Action<bool, string> callback)
        {
            isOpen = false;
            // Kept because the report is produced later, when the captured data arrives through
            // OnCaptureFrameDebugCmdData.
            reportCallback = callback;
            stopAction.Invoke();

        }

        public override void Update()
        {
            // Marks the start of each frame; AddFrameTag drops the tag when closed or when no
            // recorder action is set.
            AddFrameTag(FrameTag.FrameStart);
        }

        public void SetFrameDebugAction(System.Action startAction, System.Action stopAction, System.Action<int> addFrameTagAction)
        {
            this.startAction = startAction;
            this.stopAction = stopAction;
            this.addFrameTagAction = addFrameTagAction;
        }

        public void SetFrameDebugGLCmdNames(string glCmdNames)
        {
            // Position in the space-separated list is the command ID: for "a b c", ID 1 names "b".
            cmdNames = glCmdNames.Split(" ");
        }

        public void AddFrameTag(FrameTag tag)
        {
            if (!isOpen || addFrameTagAction == null)
            {
                return;
            }
            addFrameTagAction.Invoke((int)tag);
        }

        //=================监听事件=====================

        public void OnPipelineMonitorRenderBegin()
        {
            if (!isOpen)
            {
                return;
            }
            AddFrameTag(FrameTag.MonitorRenderBegin);
        }

        public void OnPipelineMonitorRenderEnd()
        {
            if (!isOpen)
            {
                return;
            }
            AddFrameTag(FrameTag.MonitorRenderEnd);
        }

        public void OnCameraRenderBegin(Camera camera)
        {
            if (!isOpen || null == camera)
            {
                return;
            }
            // Any camera tag other than the three matched here is logged as DefaultCamera.
            CameraTag cameraTag = Cameras.GetCameraTag(camera);
            if (cameraTag == CameraTag.MainCamera)
            {
                AddFrameTag(FrameTag.MainCamera);
            }
            else if (cameraTag == CameraTag.UICamera)
            {
                AddFrameTag(FrameTag.UICamera);
            }
            else if (cameraTag == CameraTag.UISceneCamera)
            {
                AddFrameTag(FrameTag.UISceneCamera);
            }
            else
            {
                AddFrameTag(FrameTag.DefaultCamera);
            }
        }

        public void OnCaptureFrameDebugCmdData(string frameCmdData)
        {
            // Captured data arrives after Stop, so isOpen is not checked here.
            AnalyzeFrameDebugData(frameCmdData);
            Report(reportCallback);
        }


        private void AnalyzeFrameDebugData(string frameDebugData)
        {
            // Example: "10000;5,3;7;1005" gives IDs 10000, 5, 7 and 1005, plus a parameter "3"
            // stored at position 1.
            cmdParams1Dic.Clear();

            cmdIDs = frameDebugData.Split(";");
            for (int i = 0; i < cmdIDs.Length; i++)
            {
                string cmdData = cmdIDs[i];
                if (cmdData.IndexOf(",") >= 0)
                {
                    //解析指令带的参数
                    string[] cmdDatas = cmdData.Split(",");
                    cmdIDs[i] = cmdDatas[0];
                    // An entry with more than one comma keeps only its ID and stores no parameter.
                    if (cmdDatas.Length == 2)
                    {
                        cmdParams1Dic.TryAdd(i, cmdDatas[1]);
                    }
                }
            }
        }

        private void Report(System.Action<bool, string> callback)
        {
            string filename = $"{WebGLProfiles.GetTitle()}_framedebug.txt";
            StringBuilder content = new StringBuilder();

            StringBuilder analyzeSb = new StringBuilder();
            analyzeSb.AppendLine("【FrameDebug汇总分析】");

            // Frame numbers start at 1 and advance only at MonitorRenderEnd, so a frame's start
            // and end lines share one number.
            int curFrameCount = 1;
            int curCmdCount = 0;
            // -1 means no _glUseProgram parameter has been seen; the value carries over between
            // frames because FrameStart does not reset it.
            int curShaderIndex = -1;
            // Commands since the last _glDrawElements, including that draw; each draw credits the
            // whole run to the active shader.
            int glDrawHandleCount = 0;
            // One slot per shader index, cleared at each FrameStart.
            int[] shaderCounts = new int[5];
            for (int i = 0; i < cmdIDs.Length; i++)
            {
                string cmdData = cmdIDs[i];
                // Empty pieces, such as the one after a trailing ';', are skipped; a non-numeric
                // piece would make Convert.ToInt32 throw FormatException.
                if (string.IsNullOrEmpty(cmdData))
                {
                    continue;
                }
                int cmdID = Convert.ToInt32(cmdData);
                if (cmdID == (int)FrameTag.FrameStart)
                {
                    content.AppendLine($"########第{curFrameCount}帧开始######## ");
                    curCmdCount = 0;
                    shaderCounts = new int[5];
                }
                else if (cmdID == (int)FrameTag.MonitorRenderBegin)
                {
                    content.AppendLine($"【SRPPipeline】");
                }
                else if (cmdID == (int)FrameTag.MainCamera)
                {
                    content.AppendLine($"【MainCamera】");
                }
                else if (cmdID == (int)FrameTag.UICamera)
                {
                    content.AppendLine($"【UICamera】");
                }
                else if (cmdID == (int)FrameTag.UISceneCamera)
                {
                    content.AppendLine($"【UISceneCamera】");
                }
                else if (cmdID == (int)FrameTag.DefaultCamera)
                {
                    content.AppendLine($"【DefautlCamera】");
                }
                else if (cmdID == (int)FrameTag.MonitorRenderEnd)
                {
                    content.AppendLine($"########第{curFrameCount}帧结束########  ");
                    content.AppendLine();
                    content.AppendLine();

                    // The per-frame summary is written at the frame's end marker, before the frame
                    // counter advances.
                    analyzeSb.AppendLine($"第{curFrameCount}帧, 指令总数:{curCmdCount}");
                    for (int s = 0; s < shaderCounts.Length; s++)
                    {
                        analyzeSb.Append($"{GetShaderName((WebGLGLRenderInfoProfile.GLShaderType)s)}:{shaderCounts[s]}     ");
                    }
                    analyzeSb.AppendLine();
                    analyzeSb.AppendLine();
                    curFrameCount++;
                }
                else
                {
                    //cmd
                    curCmdCount++;
                    glDrawHandleCount++;
                    // IDs beyond the names array get a placeholder name instead of throwing.
                    string gLName = cmdID < cmdNames.Length ? cmdNames[cmdID] : "UnknowCmdName";
                    // The parameter of _glUseProgram selects the shader slot for the draws that
                    // follow.
                    if (gLName == "_glUseProgram" && cmdParams1Dic.TryGetValue(i, out string params1))
                    {
                        curShaderIndex = Convert.ToInt32(params1);
                    }

                    string cmdInfo = gLName;
                    if (curShaderIndex >= 0)
                    {
                        //shader包含
                        if (gLName == "_glUseProgram" || gLName == "_glDrawElements")
                        {
                            cmdInfo += " " + GetShaderName((WebGLGLRenderInfoProfile.GLShaderType)curShaderIndex);
                        }
                    }
                    content.AppendLine(cmdInfo);

                    if (gLName == "_glDrawElements")
                    {
                        if (curShaderIndex >= 0 && curShaderIndex < 5)
                        {
                            // Example: _glUseProgram with parameter 2, then _glBindBuffer, then
                            // _glDrawElements adds 3 to slot 2. A run ending in a draw with no
                            // valid shader index is counted nowhere, but the counter still resets.
                            shaderCounts[curShaderIndex] += glDrawHandleCount;
                        }
                        glDrawHandleCount = 0;
                    }
                }
            }
            // The summary block comes first, followed by the full per-frame command listing.
            string text = $"{analyzeSb.ToString()}\n\n{content.ToString()}";
            WebGLLoadUtility.iWebglLoad.UploadFile(filename, text, "application/txt", callback);
        }

        private string GetShaderName(WebGLGLRenderInfoProfile.GLShaderType shaderType)
        {
            // Values other than these four shader types map to "Shader/Unknown".
            if (shaderType == WebGLGLRenderInfoProfile.GLShaderType.Scene)
            {
                return "Shader/Scene";
            }
            else if (shaderType == WebGLGLRenderInfoProfile.GLShaderType.Role)
            {
                return "Shader/Role";
            }
            else if (shaderType == WebGLGLRenderInfoProfile.GLShaderType.Effect)
            {
                return "Shader/Effect";
            }
            else if (shaderType == WebGLGLRenderInfoProfile.GLShaderType.UI)
            {
                return "Shader/UI";
            }
            return "Shader/Unknown";
        }
    }
}
