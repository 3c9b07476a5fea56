/*
 * Works out which distribution channel launched the Windows client by comparing
 * WebGLChannelAgent.GetChannelID() with fixed codes, then routes startup, exit and payment calls
 * to that channel's helper. InitPCChannel runs at startup: it may start an installer and quit;
 * otherwise it saves the launch arguments to PlayerPrefs and calls ExecutePCChannelLogic, which
 * sets the window title and initialises at most one channel helper. GameExit and GetParentHandle
 * later branch on the same channel checks, so channels without a matching branch get nothing or
 * IntPtr.Zero. Members marked NoToLua are left out of the ToLua bindings.
 */
using LuaInterface;
using System;
using System.IO;
using UnityEngine;
using System.Diagnostics;
using Debug = UnityEngine.Debug;
using Application = UnityEngine.Application;
using PCChannelExtra;

public class PCPlatform
{
    private IntPtr windowHandle = IntPtr.Zero;
    private string PCChannelID = "dev";

    /// <summary>
    /// Created lazily on the first read of Instance and then shared by every caller.
    /// </summary>
    private static PCPlatform instance;
    [NoToLua]
    public static PCPlatform Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new PCPlatform();
            }
            return instance;
        }
    }

    /// <summary>
    /// Plain substring tests on the raw command line: true only when all three substrings appear,
    /// in any order and anywhere.
    /// </summary>
    private bool IsQQLoader(string commandLine)
    {
        if (commandLine.Contains("id") && commandLine.Contains("key") && commandLine.Contains("pfkey"))
        {
            return true;
        }
        return false;
    }
    
    private bool Is360Loader(string commandLine)
    {
        if (commandLine.Contains("auth_key") && commandLine.Contains("uid") && commandLine.Contains("extraInfo"))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Looks for the marker anywhere in the raw command line, not in one argument slot.
    /// </summary>
    private bool IsRalnoDorLoader(string commandLine)
    {
        if (commandLine.Contains("RalnoDorLoader"))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Each channel check below reads the channel ID again on every call and compares it with a
    /// fixed code; two of them accept either of two codes.
    /// </summary>
    private bool IsQQGame()
    {
        return WebGLChannelAgent.GetChannelID() == "wcs";
    }

    private bool Is360GameCenter()
    {
        return WebGLChannelAgent.GetChannelID() == "w36";
    }

    [NoToLua]
    public bool Is360Browser()
    {
        return WebGLChannelAgent.GetChannelID() == "w37" || WebGLChannelAgent.GetChannelID() == "w38";
    }

    private bool Is2144()
    {
        return WebGLChannelAgent.GetChannelID() == "w21";
    }

    private bool IsThunder()
    {
        return WebGLChannelAgent.GetChannelID() == "wxl";
    }

    private bool IsFeiHuo()
    {
        return WebGLChannelAgent.GetChannelID() == "wfh" || WebGLChannelAgent.GetChannelID() == "wf1";
    }

    private bool IsYY()
    {
        return WebGLChannelAgent.GetChannelID() == "wyy";
    }

    [NoToLua]
    public IntPtr GetParentHandle()
    {
        // Only the browser channel has a parent window to report; every other channel gets
        // IntPtr.Zero.
        if (Is360Browser())
        {
            return QH360SDK.Instance.GetParentHandle();
        }
        else
        {
            return IntPtr.Zero;
        }
    }

    [NoToLua]
    public string GetPCChannelID()
    {
        return WebGLChannelAgent.GetChannelID();
    }

    [NoToLua]
    public void InitPCChannel()
    {
        // CommandLine is the whole line as one string, used for the substring tests;
        // GetCommandLineArgs splits it, with args[0] being the executable path.
        string cmdLine = Environment.CommandLine;
        string[] args = Environment.GetCommandLineArgs();

        // 2144 浏览器游戏, 启动安装包
        if (Is2144() && args.Length < 2)
        {
            // Reached when this channel starts the game with no real arguments: the parent of the
            // working directory is searched for the first .exe whose path lacks "uninst", that
            // file is started, and this process quits whether or not one was found.
            var directory = new DirectoryInfo("../");
            var files = directory.GetFiles();
            if (files != null && files.Length > 0)
            {
                for (int i = 0; i < files.Length; i++)
                {
                    if (files[i].FullName.EndsWith(".exe") && !files[i].FullName.Contains("uninst"))
                    {
                        Process.Start(files[i].FullName);
                        break;
                    }
                }
            }
            // The return matters because Application.Quit does not stop the current method, so
            // without it the argument handling below would still run.
            Application.Quit();
            return;
        }

        // Order decides which rule wins: the loader marker is checked before the channel ID, so a
        // loader launch stores args[2] even when the channel would pick another branch.
        if (IsRalnoDorLoader(cmdLine))
        {
            PlayerPrefs.SetString("ralnodor_launch_arguments", args[2]);
        }
        else if (IsFeiHuo() && args.Length > 1)
        {
            PlayerPrefs.SetString("ralnodor_launch_arguments", args[1]);
        }
        else if (Is2144())
        {
            // Joins every argument after the executable with ";" and no trailing separator, so
            // {game.exe, a, b} gives "a;b" and a single argument is stored as it is.
            string ralnodorLaunchArguments = "";
            var len = args.Length;
            for (int i = 1; i < len; ++i)
            {
                ralnodorLaunchArguments += args[i];
                if(i + 1 < len)
                {
                    ralnodorLaunchArguments += ";";
                }
            }
            PlayerPrefs.SetString("ralnodor_launch_arguments", ralnodorLaunchArguments);
            Debug.LogErrorFormat("ralnodor_launch_arguments: {0}", ralnodorLaunchArguments);
        }
        // Runs for every channel, including those that stored nothing above.
        ExecutePCChannelLogic();
    }

    private void ExecutePCChannelLogic()
    {
        // The two excluded channel checks keep their existing title; all other channels get the
        // fixed title.
        if (!IsYY() && !Is360Browser())
        {
            Win32APIUtil.SetWindowText("玄影");
        }

        // The else-if chain initialises at most one helper, and GameExit uses the same checks, so
        // each helper is asked to exit only under the condition that initialised it.
        if (IsQQGame())
        {
            SocketMsg.Instance.Init();
        }
        else if (Is360GameCenter())
        {
            QH360SDK.Instance.Init("w36");
        }
        else if (Is360Browser())
        {
            // Unlike the game-center branch, this one passes the current channel ID, because this
            // check accepts two codes.
            QH360SDK.Instance.Init(WebGLChannelAgent.GetChannelID());
            Win32APIUtil.CreateEvent(IntPtr.Zero, false, false, "Global\\jmxycjb360game");
        }
        else if (Is2144())
        {
            Msg2144Handler.Instance.Init();
        }
        else if (IsThunder())
        {
        }
    }

    [NoToLua]
    public void GameExit()
    {
        if (IsQQGame())
        {
            SocketMsg.Instance.GameExit();
        }
        else if (Is360GameCenter())
        {
            QH360SDK.Instance.GameExit();
        }
        else if (Is2144())
        {
            Msg2144Handler.Instance.GameExit();
        }
    }

    [NoToLua]
    public void Update()
    {
        if (IsQQGame())
        {

        }
    }

    /// <summary>
    /// Forwards every field unchanged to the SDK; customSkey is empty when the caller omits it.
    /// </summary>
    [NoToLua]
    public static void Req360Pay(int chAmount, int roleId, string order_id, string strPayKey, string strExtscp, string customSkey = "")
    {
        QH360SDK.Instance.Pay(chAmount, roleId, order_id, strPayKey, strExtscp, customSkey);
    }

    [NoToLua]
    public static void OnLogin()
    {
    }

    public static void ReqThunderPay(string payUrl)
    {
    }

    public static void ThunderHeartBeatReport()
    {
    }

    public static void ThunderStartGameReport()
    {
    }

    public static void ThunderEventReport(int reportActionType, string param)
    {
    }

    /// <summary>
    /// Returns the current user's desktop folder as reported by the operating system.
    /// </summary>
    public static string GetDesktopPath()
    {
        return Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
    }
}
