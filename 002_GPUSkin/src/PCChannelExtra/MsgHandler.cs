/*
 * Takes the hall's login details from the launch string and opens a named pipe to the hall. Init
 * must run once first: it keeps the window handle and quits if any detail or the connection is
 * missing. Update pumps the pipe, and OnReceiveMsg sends each command number to a window or
 * connection handler. GameExit and ReqestNewConnection send empty messages back, and a broken pipe
 * quits the game.
 */
using System;
using UnityEngine;

namespace PCChannelExtra;

public sealed class MsgHandler : INamedPipeClientCallBack
{
    /// <summary>
    /// Created by Instance on first access and shared by every caller after that.
    /// </summary>
    private static MsgHandler m_instance;

    /// <summary>
    /// Set before any check, so a second Init call never retries a start that failed.
    /// </summary>
    private bool isInit;

    private NamedPipeClient pipe;

    private IntPtr currentWindow;

    private string openID = "";

    private string openKey = "";

    private string pipeName = "";

    public static MsgHandler Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new MsgHandler();
            }
            return m_instance;
        }
    }

    public void Init()
    {
        if (isInit)
        {
            return;
        }
        isInit = true;
        currentWindow = Win32APIUtil.GetProcessWnd();
        string[] commandLineArgs = Environment.GetCommandLineArgs();
        // Element 0 is the executable path, so fewer than two elements means no launch string was
        // passed.
        if (commandLineArgs.Length < 2)
        {
            Win32APIUtil.MessageBox("请在QQ游戏大厅中启动【玄影】", "");
            Application.Quit();
            return;
        }
        // Expects one argument such as "ID=a,Key=b,PROCPARA=c". If a name appears twice, the later
        // value wins.
        string[] pairs = commandLineArgs[1].Split(',');
        foreach (string pair in pairs)
        {
            string[] nameAndValue = pair.Split('=');
            // Pieces without exactly one '=' are skipped, so a value that contains '=' is never
            // read.
            if (nameAndValue.Length != 2)
            {
                continue;
            }
            if (nameAndValue[0] == "ID")
            {
                openID = nameAndValue[1];
            }
            else if (nameAndValue[0] == "Key")
            {
                openKey = nameAndValue[1];
            }
            else if (nameAndValue[0] == "PROCPARA")
            {
                pipeName = nameAndValue[1];
            }
        }
        if (openID == "" || openKey == "" || pipeName == "")
        {
            Win32APIUtil.MessageBox("请在QQ游戏大厅中启动【玄影】", "");
            Application.Quit();
            return;
        }
        pipe = new NamedPipeClient(this);
        if (!pipe.Connect(pipeName, 5000u))
        {
            Win32APIUtil.MessageBox("跟大厅建立连接失败", "");
            Application.Quit();
            return;
        }
        // Every place the key appears in the log line becomes "***". The full string is still
        // saved for later reads.
        Debug.LogErrorFormat("arguments : {0}", commandLineArgs[1].Replace(openKey, "***"));
        PlayerPrefs.SetString("qqgame_launch_arguments", commandLineArgs[1]);
    }

    public void Update()
    {
        if (pipe != null)
        {
            pipe.UpdateMsg();
        }
    }

    public void OnReceiveMsg(int cmd, byte[] data)
    {
        switch (cmd)
        {
        case 3:
            OnBossKey(data);
            break;
        case 4:
            OnBringToTop();
            break;
        case 11:
            OnNewConnectionAccepted(data);
            break;
        case 12:
            OnNewConnectionRefused();
            break;
        }
    }

    public void OnConnectionBroken(object obj)
    {
        // Only the current pipe counts. Clearing it makes Update, GameExit and ReqestNewConnection
        // do nothing afterwards.
        if ((object)pipe == obj)
        {
            pipe = null;
            Application.Quit();
        }
    }

    public void ReqestNewConnection()
    {
        if (pipe != null)
        {
            byte[] array = new byte[0];
            pipe.SendMsg(11, array);
        }
    }

    public void GameExit()
    {
        if (pipe != null)
        {
            byte[] array = new byte[0];
            pipe.SendMsg(1, array);
            // Message 1 is queued before the disconnect so it goes out while the pipe is still
            // open.
            pipe.Disconnect();
        }
    }

    private void OnBossKey(byte[] data)
    {
        // Reads the first four bytes in machine byte order, and shorter data throws. Zero hides
        // the window and any other value shows it.
        int num = BitConverter.ToInt32(data, 0);
        if (currentWindow == IntPtr.Zero)
        {
            return;
        }
        if (num == 0)
        {
            Win32APIUtil.ShowWindow(currentWindow, 0);
        }
        else
        {
            Win32APIUtil.ShowWindow(currentWindow, 5);
        }
    }

    private void OnBringToTop()
    {
        Win32APIUtil.ForegroundWindow(currentWindow);
    }

    private void OnNewConnectionAccepted(byte[] data)
    {
    }

    private void OnNewConnectionRefused()
    {
        Win32APIUtil.MessageBox("跟大厅建立新连接失败", "");
        Application.Quit();
    }
}
