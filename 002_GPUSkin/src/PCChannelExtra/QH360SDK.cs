/*
 * Wraps a native launcher SDK for login parameters and payment windows through P/Invoke. Init
 * picks the game key for the channel, clears any saved launch arguments, and schedules DelayInit
 * on the engine's coroutine scheduler. After three seconds DelayInit initialises the native engine
 * and fetches the launch parameter string. It parses uid, skey and is_adult from that string and
 * later maximizes the game window. The payment methods use the native pointer and those parsed
 * values, so they only work after that delayed step. GameExit releases the native object and
 * resets the flags, so Init can run again.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;

using System.Diagnostics;

using UnityEngine;
namespace PCChannelExtra
{
    public class QH360SDK
    {
        private static QH360SDK instance;
        /// <summary>
        /// Native interface pointer returned after a successful engine init. Every SDK call after
        /// that passes it as the first argument.
        /// </summary>
        private IntPtr m_pNativeObject = IntPtr.Zero;
        /// <summary>
        /// Raw launch parameter string. Once it is non-empty, TryCalParamFromSDK does not query
        /// again.
        /// </summary>
        private string paramStr = string.Empty;
        /// <summary>
        /// uid, skey and is_adult are filled from the parsed parameters. They become null when a
        /// key is absent.
        /// </summary>
        string uid = string.Empty;
        string skey = string.Empty;
        string is_adult = string.Empty;

        IntPtr curHwnd = IntPtr.Zero;
        bool isInit = false;
        /// <summary>
        /// Key passed to the engine init. Init replaces it only for channel "w38".
        /// </summary>
        string curGKey = "YOUR_360_GKEY";
        const string gkey = "YOUR_360_GKEY";

        //key值 每个游戏是唯一的，不可随意改动
        private bool sdkInitSucc = false;

        /// <summary>
        /// The native exports use stdcall, and string arguments are marshalled with the default
        /// settings.
        /// </summary>
        [DllImport("360GameEngine.dll", EntryPoint = "GameEngine_Init_f", CallingConvention = CallingConvention.StdCall)]
        public static extern bool GameEngine_Init_f(string chGkey, int gType, IntPtr hWndGameHwnd);
        //GetInterface 获取C++对象指针m_pNativeObject 
        [DllImport("360GameEngine.dll", EntryPoint = "GameEngine_GetInterface_f", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr GameEngine_GetInterface_f();

        /// <summary>
        /// Called twice in TryCalParamFromSDK: first with size 0 to learn the needed length, then
        /// with a buffer of that length.
        /// </summary>
        [DllImport("360GameEngine.dll", EntryPoint = "IGetGameParam_f", CallingConvention = CallingConvention.StdCall)]
        public static extern int IGetGameParam_f(IntPtr ge, StringBuilder chParam, int iSize);

        [DllImport("360GameEngine.dll", EntryPoint = "IGetGameParamByKey_f", CallingConvention = CallingConvention.StdCall)]
        public static extern int IGetGameParamByKey_f(IntPtr ge, string chKey, StringBuilder chParam, int iSize);

        [DllImport("360GameEngine.dll", EntryPoint = "BShowIapPayWnd_f", CallingConvention = CallingConvention.StdCall)]
        public static extern bool BShowIapPayWnd_f(IntPtr ge, string chUserID, string chSkey, string chAmount);

        //  原生支付，支持指定自定义参数strPayKey， 自定义支付参数strExtscp
        [DllImport("360GameEngine.dll", EntryPoint = "BShowMiniPayWnd_f", CallingConvention = CallingConvention.StdCall)]
        public static extern bool BShowMiniPayWnd_f(IntPtr ge, string chUserID, string chSkey, string chAmount, string chRid, string chPid, string strExtscp, string strPayKey);

        //  特殊渠道支付接口，支持指定自定义参数strPayKey， 自定义支付参数strExtscp
        [DllImport("360GameEngine.dll", EntryPoint = "BShowMiniPayWndSales_f", CallingConvention = CallingConvention.StdCall)]
        public static extern bool BShowMiniPayWndSales_f(IntPtr ge, string chUserID, string chSkey, string chAmount, string chRid, string chPid, string strExtscp, string strPayKey);

        [DllImport("360GameEngine.dll", EntryPoint = "BSetPayWndSize_f", CallingConvention = CallingConvention.StdCall)]
        public static extern bool BSetPayWndSize_f(IntPtr ge, int w, int h);

        //游戏进程退出时需要调用。
        [DllImport("360GameEngine.dll", EntryPoint = "GameEngine_Release_f", CallingConvention = CallingConvention.StdCall)]
        public static extern bool GameEngine_Release_f(IntPtr ge);

        /// <summary>
        /// Lazily created single instance. Init, DelayInit and GameExit all work on its fields.
        /// </summary>
        public static QH360SDK Instance
        {
            get
            {
                if (instance == null) {
                    instance = new QH360SDK();
                }
                return instance;
            }
        }

        /// <summary>
        /// A success is cached, while a failure leaves sdkInitSucc false so a later call retries.
        /// Success needs both the engine init and a non-zero interface pointer.
        /// </summary>
        private bool TryInitSDK()
        {
            if (sdkInitSucc)
            {
                return sdkInitSucc;
            }
            // The window handle is captured here and reused by DelayFlushWindowSize to maximize
            // the window.
            curHwnd = Win32APIUtil.GetProcessWnd();
            bool bsucc = GameEngine_Init_f(curGKey, /*type*/2, curHwnd);
            if (bsucc)
            {
                m_pNativeObject = GameEngine_GetInterface_f();
                if (m_pNativeObject == IntPtr.Zero)
                    UnityEngine.Debug.LogError(string.Format("GameEngine_GetInterface_f初始化失败,m_pNativeObject:{0}", m_pNativeObject));
                else
                    sdkInitSucc = true;
            }
            else
            {
                UnityEngine.Debug.LogError(string.Format("GameEngine_Init_f初始化失败,bSuc:{0}", bsucc));
            }

            return sdkInitSucc;
        }

        /// <summary>
        /// Sets isInit before scheduling, so calls made during the three-second delay do nothing.
        /// </summary>
        public void Init(string channelId = "w36")
        {
            if (isInit) {
                return;
            }
            isInit = true;
            if (channelId == "w38")
            {
                curGKey = "YOUR_360_GKEY_W38";
            }

            // Clears arguments saved by an earlier run before the new ones are fetched.
            UnityEngine.PlayerPrefs.DeleteKey("360_launch_arguments");
            SrpEngine.Modules.SRPScheduler.Instance.RunCoroutine(DelayInit());
        }

        /// <summary>
        /// The SDK init and parameter fetch happen here, three seconds after Init. The window
        /// maximizing is then scheduled as a separate coroutine.
        /// </summary>
        private System.Collections.IEnumerator DelayInit()
        {
            yield return new UnityEngine.WaitForSeconds(3);

            if (this == null)
            {
                yield break;
            }
            TryInitSDK();
            //获取启动参数
            TryCalParamFromSDK();
            SrpEngine.Modules.SRPScheduler.Instance.RunCoroutine(DelayFlushWindowSize());
        }

        /// <summary>
        /// Maximizes the window two seconds after DelayInit, then again five seconds later.
        /// </summary>
        private System.Collections.IEnumerator DelayFlushWindowSize()
        {
            yield return new UnityEngine.WaitForSeconds(2f);
            if (this == null)
            {
                yield break;
            }

            // ShowWindow with command 3 maximizes the window.
            Win32APIUtil.ShowWindow(curHwnd, 3);
            yield return new UnityEngine.WaitForSeconds(5f);

            if (this == null)
            {
                yield break;
            }
            Win32APIUtil.ShowWindow(curHwnd, 3);
        }

        /// <summary>
        /// Converts a screen RECT into a position and size. For example, Left 100 and Right 900
        /// give a width of 800.
        /// </summary>
        void GetWndPosAndSize(IntPtr hwnd, out Vector2Int pos, out Vector2Int size)
        {
            Win32APIUtil.RECT rect = new Win32APIUtil.RECT();
            Win32APIUtil.GetWindowRect(hwnd, ref rect);
            pos = new Vector2Int(rect.Left, rect.Top);
            size = new Vector2Int(rect.Right - rect.Left, rect.Bottom - rect.Top);
        }

        /// <summary>
        /// Moves the window to the screen origin (0,0), resizes it to the given size, and forces a
        /// repaint.
        /// </summary>
        static void SetWndPosAndSize(IntPtr hwnd, Vector2Int pos, Vector2Int size)
        {
            Win32APIUtil.MoveWindow(hwnd, 0, 0, size.x, size.y, true);
            Win32APIUtil.UpdateWindow(hwnd);
        }

        /// <summary>
        /// Queries the SDK once, splits the string on '&amp;' and '=', and keeps the result in
        /// paramStr and PlayerPrefs.
        /// </summary>
        private void TryCalParamFromSDK()
        {
            if (!string.IsNullOrEmpty(paramStr))
            {
                PlayerPrefs.SetString("360_launch_arguments", paramStr);
                return;
            }
            StringBuilder parame = default;
            // A null buffer with size 0 is the length query. Its result sizes the buffer for the
            // second call.
            int length = IGetGameParam_f(m_pNativeObject, parame, 0);
            parame = new StringBuilder(length);
            IGetGameParam_f(m_pNativeObject, parame, length);
            paramStr = parame.ToString();
            // For example, "uid=5&skey=ab&is_adult" gives uid "5", skey "ab" and is_adult "". A
            // part with two '=' signs is dropped.
            string[] arr = paramStr.Split('&');
            Dictionary<string, string> dict = new Dictionary<string, string>();
            foreach (var item in arr)
            {
                var tmp = item.Split('=');
                if (tmp.Length == 2)
                {
                    // TryAdd keeps the first value when a key repeats.
                    dict.TryAdd(tmp[0], tmp[1]);
                }
                else if (tmp.Length == 1)
                {
                    dict.TryAdd(tmp[0], string.Empty);
                }
            }

            // The whole raw string is stored so that other code can read it back under this key.
            PlayerPrefs.SetString("360_launch_arguments", paramStr);
            dict.TryGetValue("uid", out uid);
            dict.TryGetValue("skey", out skey);
            dict.TryGetValue("is_adult", out is_adult);
        }

        //金额，单位是分 * 100
        public void CustomPay(int chAmount, string customSkey = "")
        {
            // An empty or null customSkey falls back to the skey parsed from the launch
            // parameters.
            if (string.IsNullOrEmpty(customSkey))
            {
                customSkey = skey;
            }
            // The amount is passed as a plain decimal string, for example 600 becomes "600".
            BShowIapPayWnd_f(m_pNativeObject, uid, customSkey, chAmount.ToString());
        }

        /// <param name="chAmount">金额（分） * 100</param>
        /// <param name="strPayKey">开发者自定义参数key</param>
        /// <param name="strExtscp">开发者自定义参数val</param>
        public void Pay(int chAmount, int roleId, string order_id, string strPayKey, string strExtscp, string customSkey = "")
        {
            if (string.IsNullOrEmpty(customSkey))
            {
                customSkey = skey;
            }
            // Argument order: roleId goes in the rid slot, the amount also fills the pid slot,
            // order_id goes to strExtscp and strPayKey goes last.
            BShowMiniPayWnd_f(m_pNativeObject, uid, customSkey, chAmount.ToString(), roleId.ToString(), chAmount.ToString(), order_id, strPayKey);
        }

        /// <summary>
        /// Releases the native object and clears the flags, handle and pointer. After this, Init
        /// and TryInitSDK start from scratch.
        /// </summary>
        public void GameExit()
        {
            UnityEngine.Debug.LogError("w21 GameExit");
            GameEngine_Release_f(m_pNativeObject);
            isInit = false;
            sdkInitSucc = false;
            curHwnd = IntPtr.Zero;
            m_pNativeObject = IntPtr.Zero;
        }

        /// <summary>
        /// Scans every argument, including index 0, and returns the first "hWndParent=" or
        /// "-parent=" value that parses as an int. For example, "-parent=1024" gives 1024;
        /// otherwise it returns zero.
        /// </summary>
        public IntPtr GetParentHandle()
        {
            string[] args = Environment.GetCommandLineArgs();
            if (args.Length > 0)
            {
                for (int i = 0; i < args.Length; i++)
                {
                    string[] tmp1 = args[i].Split('=');
                    if (tmp1.Length == 2)
                    {
                        if (tmp1[0] == "hWndParent" || tmp1[0] == "-parent")
                        {
                            if (int.TryParse(tmp1[1], out var outInt))
                            {
                                return (IntPtr)outInt;
                            }
                        }
                    }
                }
            }
            else
            {
                return IntPtr.Zero;
            }

            return IntPtr.Zero;
        }
    }
}
