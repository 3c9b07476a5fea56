/*
 * Wraps Windows kernel32 and user32 calls so the Unity player can find its own top-level window,
 * raise or retitle it, and send text messages to another window through WM_COPYDATA. GetProcessWnd
 * is the shared lookup: SetWindowText depends on it, and callers can pass its handle to
 * ForegroundWindow or the send methods. OnSendMessageLogin and OnSendMessageExit differ only in
 * the message ID they pass to OnSendMessage. OnSendMessage serializes the payload to JSON, sizes
 * it with AnsiByteCount and passes it through the marshalled COPYDATASTRUCT.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using UnityEngine;

namespace PCChannelExtra
{
    internal class Win32APIUtil
    {
        public static uint SWP_NOSIZE = 1u;

        public static uint SWP_NOMOVE = 2u;

        public static uint SWP_FRAMECHANGED = 32u;

        public static readonly nint HWND_TOPMOST = new nint(-1);

        public static readonly nint HWND_NOTOPMOST = new nint(-2);

        public static readonly int WM_COPYDATA = 74;

        /// <summary>
        /// Message IDs for OnSendMessage. Each is written both to FCDATASTRUCT.dwMsgID and to
        /// COPYDATASTRUCT.dwData, so the receiver can read the ID without parsing the JSON.
        /// OnSendMessageExit sends 1 and OnSendMessageLogin sends 2.
        /// </summary>
        public static readonly int FCMsg_SHOWWND = 1;

        public static readonly int FCMsg_SYNCTOKEN = 2;

        [DllImport("kernel32.dll", EntryPoint = "GetModuleHandle")]
        public static extern nint GetModuleHandle(string lpLibFileName);

        [DllImport("kernel32.dll", CharSet = CharSet.Ansi, EntryPoint = "LoadLibrary")]
        public static extern nint LoadLibrary(string lpLibFileName);

        [DllImport("kernel32.dll", CharSet = CharSet.Ansi, EntryPoint = "LoadLibraryEx")]
        public static extern nint LoadLibraryEx(string lpLibFileName, nint hModule, uint dwFlags);

        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress")]
        public static extern nint GetProcAddress(nint hModule, string lpProcName);

        [DllImport("kernel32.dll")]
        public static extern uint GetCurrentProcessId();

        [DllImport("kernel32.dll")]
        public static extern uint GetCurrentThreadId();

        [DllImport("kernel32.dll", EntryPoint = "SetLastError")]
        public static extern void SetLastError(uint dwErrCode);

        [DllImport("kernel32.dll")]
        public static extern nint CreateEvent(nint lpEventAttributes, bool bManualReset, bool bInitialState, string lpName);

        [DllImport("user32.dll")]
        public static extern bool ShowWindow(nint hwnd, int nCmdShow);

        [DllImport("user32.dll")]
        public static extern bool SetWindowPos(nint hwnd, nint hwndlnsertAfter, int X, int Y, int cx, int cy, uint flags);

        [DllImport("user32.dll")]
        public static extern nint SetForegroundWindow(nint hwnd);

        [DllImport("user32.dll", EntryPoint = "GetForegroundWindow")]
        public static extern nint GetForegroundWindow();

        [DllImport("user32.dll", EntryPoint = "SetFocus")]
        public static extern nint SetFocus(nint hWnd);

        [DllImport("user32.dll", EntryPoint = "EnableWindow")]
        public static extern bool EnableWindow(nint hWnd, bool bEnable);

        [DllImport("user32.dll", EntryPoint = "GetWindowText")]
        public static extern int GetWindowText(nint hWnd, StringBuilder lpString, int nMaxCount);

        [DllImport("user32.dll")]
        public static extern uint AttachThreadInput(uint thread, uint attachToThread, bool attach);


        /// <summary>
        /// This extern stays private. Callers use the public overload below, which always passes no
        /// owner window and type 0, giving a plain OK box.
        /// </summary>
        [DllImport("User32", CharSet = CharSet.Auto, SetLastError = true, ThrowOnUnmappableChar = true)]
        private static extern int MessageBox(nint handle, string message, string title, int type);

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern int SendMessage(nint hWnd, int wMsg, nint wParam, ref COPYDATASTRUCT lParam);

        [DllImport("user32.dll", EntryPoint = "FindWindowEx")]
        public static extern nint FindWindowEx(nint hWndParent, nint hWndChildAfter, string lpszClass, string lpszWindow);

        [DllImport("user32.dll", EntryPoint = "GetSystemMetrics")]
        public static extern int GetSystemMetrics(int nIndex);

        [DllImport("user32.dll", CharSet = CharSet.Unicode, EntryPoint = "SetWindowTextW")]
        public static extern nint SetWindowTextW(nint hWnd, string title);

        [DllImport("user32.dll", EntryPoint = "EnumWindows", SetLastError = true)]
        public static extern bool EnumWindows(WNDENUMPROC lpEnumFunc, uint lParam);

        [DllImport("user32.dll", EntryPoint = "GetParent", SetLastError = true)]
        public static extern nint GetParent(nint hWnd);

        [DllImport("user32.dll", EntryPoint = "SetParent", SetLastError = true)]
        public static extern nint SetParent(nint hWndChild, nint hWndParent);

        [DllImport("user32.dll")]
        public static extern int SetWindowLong(nint hWnd, int nIndex, int dwNewLong);

        [DllImport("user32.dll")]
        public static extern int GetWindowLong(nint hWnd, int nIndex);
        [DllImport("user32.dll")]
        public static extern uint GetWindowThreadProcessId(nint hWnd, ref uint lpdwProcessId);

        [DllImport("user32.dll")]
        public static extern bool GetWindowRect(nint hWnd, ref RECT rect);

        [DllImport("user32.dll")]
        public static extern bool MoveWindow(nint hWnd, int x, int y, int nWidth, int nHeight, bool bRepaint);

        [DllImport("user32.dll")]
        public static extern bool UpdateWindow(nint hWnd);


        public static int GWL_STYLE = -16;

        public static int WS_BORDER = 8388608;

        public static int WS_SIZEBOX = 262144;

        /// <summary>
        /// Returns the first top-level window, meaning one with no parent, that belongs to the
        /// current process. It returns zero if no such window exists or if enumeration failed.
        /// </summary>
        public static nint GetProcessWnd()
        {
            nint ptrWnd = IntPtr.Zero;
            uint curProcessId = GetCurrentProcessId();

            // EnumWindows returns true only when it visits every window, which means no match was
            // found. When the callback stops early it returns false. The last-error check then
            // separates a deliberate stop from a real failure.
            if (EnumWindows((nint hwnd, uint processId) =>
            {
                uint windowProcessId = 0u;
                if (GetParent(hwnd) == IntPtr.Zero)
                {
                    GetWindowThreadProcessId(hwnd, ref windowProcessId);
                    if (windowProcessId == processId)
                    {
                        ptrWnd = hwnd;
                        // Clearing the last error here matters because stopping the enumeration
                        // early would otherwise look like a failure to the GetLastWin32Error
                        // check. Without it, a found window could be thrown away.
                        SetLastError(0u);
                        return false;
                    }
                }

                return true;
            }, curProcessId) || Marshal.GetLastWin32Error() != 0)
            {
                return IntPtr.Zero;
            }

            return ptrWnd;
        }

        /// <summary>
        /// Attaching this thread's input to the foreground window's thread lets SetForegroundWindow
        /// take focus from another application. The input is detached again once the window has
        /// been raised.
        /// </summary>
        public static void ForegroundWindow(nint hwnd)
        {
            uint foregroundThreadId;
            uint currentThreadId;
            uint foregroundProcessId = 0u;
            nint foregroundWnd = GetForegroundWindow();
            currentThreadId = GetCurrentThreadId();
            foregroundThreadId = GetWindowThreadProcessId(foregroundWnd, ref foregroundProcessId);
            AttachThreadInput(currentThreadId, foregroundThreadId, true);
            ShowWindow(hwnd, 1);
            // Setting the window topmost and then immediately not-topmost moves it to the top of
            // the z-order without leaving it permanently topmost. The NOSIZE and NOMOVE flags make
            // the zero coordinates and size ignored.
            SetWindowPos(hwnd, HWND_TOPMOST, 0, 0, 0, 0, SWP_NOSIZE | SWP_NOMOVE);
            SetWindowPos(hwnd, HWND_NOTOPMOST, 0, 0, 0, 0, SWP_NOSIZE | SWP_NOMOVE);
            SetForegroundWindow(hwnd);
            AttachThreadInput(currentThreadId, foregroundThreadId, false);
        }

        public static void MessageBox(string message, string title = "")
        {
            MessageBox(IntPtr.Zero, message, title, 0);
        }


        /// <summary>
        /// Does nothing when GetProcessWnd finds no window. The title goes through the
        /// wide-character entry point, so it is not converted to ANSI.
        /// </summary>
        public static void SetWindowText(string _window_title_name = "")
        {
            nint processWnd = GetProcessWnd();
            if (processWnd != IntPtr.Zero)
            {
                SetWindowTextW(processWnd, _window_title_name);
            }
        }

        public static void OnSendMessageLogin(nint hwnd, nint wHwnd, string msg)
        {
            OnSendMessage(hwnd, wHwnd, msg, FCMsg_SYNCTOKEN);
        }

        public static void OnSendMessageExit(nint hwnd, nint wHwnd, string msg)
        {
            OnSendMessage(hwnd, wHwnd, msg, FCMsg_SHOWWND);
        }

        /// <summary>
        /// Packs msgID and msg into a WM_COPYDATA message for hwnd. wHwnd is passed as wParam,
        /// which WM_COPYDATA treats as the sending window. SendMessage blocks until the target
        /// window has handled the message.
        /// </summary>
        public static void OnSendMessage(nint hwnd, nint wHwnd, string msg, int msgID)
        {
            FCDATASTRUCT structure = default(FCDATASTRUCT);
            structure.dwMsgID = msgID;
            structure.wszContent = msg;
            // This is the character count plus one for a terminator. For "abc" it is 4, and for
            // null or empty input it is 1.
            structure.dwData = (msg == null ? 0 : msg.Length) + 1;
            COPYDATASTRUCT lParam = default(COPYDATASTRUCT);
            lParam.dwData = (nint)msgID;
            // Null and empty messages skip JSON entirely: no data pointer is sent and the byte
            // count is still 1.
            if (msg == null || msg == "")
            {
                lParam.lpData = null;
                lParam.cbData = 1;
            }
            else
            {
                lParam.lpData = JsonUtility.ToJson(structure);
                // cbData counts the ANSI bytes of the JSON plus the terminating zero, matching
                // the LPStr marshalling of lpData. For "{}" it is 3.
                lParam.cbData = AnsiByteCount(lParam.lpData) + 1;
            }

            SendMessage(hwnd, WM_COPYDATA, wHwnd, ref lParam);
            if (lParam.lpData != null)
                Debug.Log("SendMessage msgID " + msgID + ", " + lParam.cbData + " bytes");
            else
                Debug.Log("SendMessage null");
        }

        /// <summary>
        /// Returns the number of bytes msg takes in the system ANSI code page, excluding the
        /// terminator. This can exceed the string's Length when characters need multibyte encoding.
        /// Counting stops at the first zero byte, so an embedded null character truncates the
        /// count. The unmanaged buffer is freed in the finally block even if reading fails.
        /// </summary>
        private static int AnsiByteCount(string s)
        {
            nint p = Marshal.StringToHGlobalAnsi(s);
            try
            {
                int n = 0;
                while (Marshal.ReadByte(p, n) != 0)
                    n++;
                return n;
            }
            finally
            {
                Marshal.FreeHGlobal(p);
            }
        }

        /// <summary>
        /// The field order and types mirror the Win32 COPYDATASTRUCT layout of pointer-sized data,
        /// a 32-bit byte count, then a data pointer, so reordering the fields would break the
        /// receiver.
        /// </summary>
        public struct COPYDATASTRUCT
        {
            public nint dwData;

            public int cbData;

            /// <summary>
            /// Marshalled as a null-terminated ANSI string, which is why cbData is computed from
            /// ANSI bytes rather than from the string's Length.
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            public string lpData;
        }

        /// <summary>
        /// This is the payload serialized to JSON in OnSendMessage. dwData holds the content length
        /// plus one rather than the serialized size.
        /// </summary>
        public struct FCDATASTRUCT
        {
            public int dwMsgID;

            public string wszContent;

            public int dwData;
        }

        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        /// <summary>
        /// Matches the EnumWindows callback. Returning false stops the enumeration. GetProcessWnd
        /// uses the lParam slot to pass in the current process ID.
        /// </summary>
        public delegate bool WNDENUMPROC(nint hwnd, uint lParam);
    }
}
