/*
 * Collects launch details from the command line and tells a companion program beside the
 * executable when the game exits. Init runs once and records the game window, the mall window
 * handle and the user token from "key=value" arguments. It also logs every argument with the token
 * masked. GameExit launches the companion program with a fixed JSON message and blocks until it
 * finishes.
 */
using System;

namespace PCChannelExtra
{
    internal class Msg2144Handler
    {
        private static Msg2144Handler instance;
        private bool isInit = false;
        /// <summary>
        /// Window of this game process, captured in Init.
        /// </summary>
        private IntPtr hwnd;
        /// <summary>
        /// Stays zero unless a parseable "winid=" argument is present.
        /// </summary>
        private IntPtr mallHwnd;
        private string curUserToken;
        public static Msg2144Handler Instance
        {
            get {
                if (instance == null) {
                    instance = new Msg2144Handler();
                }
                return instance;
            }
        }

        /// <summary>
        /// The isInit guard makes repeated calls no-ops, so the arguments are parsed only once per
        /// instance.
        /// </summary>
        public void Init()
        {
            if (isInit) {
                return;
            }
            isInit = true;
            hwnd = Win32APIUtil.GetProcessWnd();
            mallHwnd = IntPtr.Zero;
            string[] args = System.Environment.GetCommandLineArgs();
            int leng = args.Length;
            for (int i = 0; i < leng; i++) {
                // Token values are masked before logging. For example, "token=abc" is logged as
                // "token=***".
                string logArg = args[i].StartsWith("token=", StringComparison.Ordinal) ? "token=***" : args[i];
                UnityEngine.Debug.LogErrorFormat("Msg2144Handler GetCommandLineArgs{0}: {1}", i, logArg);
            }
            // Index 0 is the program path, so fewer than two entries means no launch parameters
            // were passed.
            if (leng < 2) {
                UnityEngine.Debug.Log("命令行参数缺失");
                return;
            }
            for (int i = 1; i < leng; i++) {
                // Only arguments that split into exactly two parts count. "winid=12" gives
                // mallHwnd 12, while a value that itself contains '=' is ignored.
                string[] kv = args[i].Split('=');
                if (kv.Length == 2) {
                    if (kv[0] == "winid") {
                        if (int.TryParse(kv[1], out int outWinId)) {
                            mallHwnd = (IntPtr)outWinId;
                        }
                    } else if (kv[0] == "token") {
                        curUserToken = kv[1];
                    }
                }
            }
        }

        public void OnLogin()
        {
        }

        public void GameExit()
        {
            // The JSON is wrapped in double quotes so the companion program receives it as one
            // argument.
            string msg = "{\"type\":1}";
            System.Diagnostics.ProcessStartInfo start = new System.Diagnostics.ProcessStartInfo();
            start.FileName = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path2: "xy_main.exe");
            start.Arguments = "\"" + msg + "\"";
            // Shell execution must be off to redirect standard output, and the output is read as
            // UTF-16.
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            start.StandardOutputEncoding = System.Text.Encoding.Unicode;
            // If the companion program is missing, the exit notice is logged and skipped.
            if (!System.IO.File.Exists(start.FileName)) {
                UnityEngine.Debug.LogErrorFormat("Msg2144Handler xy_main.exe not find: {0}", start.FileName);
                return;
            }
            UnityEngine.Debug.LogErrorFormat("Msg2144Handler GameExit Process.Start: {0}", start.FileName);
            using (System.Diagnostics.Process process = new System.Diagnostics.Process { StartInfo = start }) {
                process.Start();
                // Reading stdout to the end and then waiting makes GameExit block until the
                // companion program has finished.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
            }
        }
    }
}
