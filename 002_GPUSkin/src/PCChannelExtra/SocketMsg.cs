/*
 * Does the same job as the pipe handler, but over a local websocket and with separate name=value
 * launch arguments. Init sizes the window, parses the arguments, opens the socket and saves the
 * login string. Hall messages arrive as JSON and drive hiding, showing or raising the window.
 * Every close or error rebuilds the socket with the same handlers.
 */
using System;
using System.Collections.Generic;
using BestHTTP.JSON;
using BestHTTP.WebSocket;
using UnityEngine;

namespace PCChannelExtra;

public sealed class SocketMsg
{
    private static SocketMsg m_instance;

    private bool isInit;

    public string openID = "";

    public string Key = "";

    public string Pfkey = "";

    private IntPtr currentWindow;

    public string[] CommandLineArgs;

    public int Port;

    private WebSocket webSocket;

    public static SocketMsg Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new SocketMsg();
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
        // Each side is 70% of the primary screen, truncated. For example, 1920×1080 gives a
        // 1344×756 window.
        int screenWithRatio = (int)((double)Win32APIUtil.GetSystemMetrics(0) * 0.7);
        int screenHigRatio = (int)((double)Win32APIUtil.GetSystemMetrics(1) * 0.7);
        Screen.SetResolution(screenWithRatio, screenHigRatio, fullscreen: false);
        CommandLineArgs = Environment.GetCommandLineArgs();
        ParseParam();
        // Unlike the pipe path, missing values only show a message. The game keeps running without
        // a socket.
        if (openID == "" || Key == "" || Pfkey == "" || Port == 0)
        {
            Win32APIUtil.MessageBox("请在QQ游戏大厅中启动【玄影】", "");
        }
        else
        {
            InitSocket();
            Connect();
            // Saved in the same "ID=…,Key=…" shape the pipe launch stores under this key, with
            // PfKey added.
            string text = "ID=" + openID + ",Key=" + Key + ",PfKey=" + Pfkey;
            Debug.LogErrorFormat("saveStr : {0}", text.Replace(Key, "***").Replace(Pfkey, "***"));
            PlayerPrefs.SetString("qqgame_launch_arguments", text);
        }
    }

    public void GameExit()
    {
        if (webSocket != null && webSocket.IsOpen)
        {
            Send("{\"cmd\":\"game_exit\"}");
            Close();
            // Handlers are cleared after Close so that OnClosed does not build a new socket during
            // shutdown.
            antiInit();
        }
    }

    private void OnBossKey(double show)
    {
        if (currentWindow == IntPtr.Zero)
        {
            return;
        }
        if (show == 0.0)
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

    private void InitSocket()
    {
        string text = "ws://localhost:" + Port + "/websocket/" + openID;
        Debug.Log((object)("ws Url= " + text));
        webSocket = new WebSocket(new Uri(text));
        webSocket.OnOpen += OnOpen;
        webSocket.OnMessage += OnMessageReceived;
        webSocket.OnError += OnError;
        webSocket.OnClosed += OnClosed;
    }

    public void ParseParam()
    {
        for (int i = 0; i < CommandLineArgs.Length; i++)
        {
            // Arguments starting with key= or pfkey= are logged as "***" instead of their text.
            bool isSecret = CommandLineArgs[i].StartsWith("key=") || CommandLineArgs[i].StartsWith("pfkey=");
            Debug.LogErrorFormat("CommandLineArgs[{0}] : {1}", i, isSecret ? "***" : CommandLineArgs[i]);
            // Names are lowercase and must match exactly. Only the text between the first and
            // second '=' is kept, and an empty or non-numeric port makes int.Parse throw.
            string[] array = CommandLineArgs[i].Split('=');
            if (array[0] == "port")
            {
                Port = int.Parse(array[1]);
            }
            else if (array[0] == "id")
            {
                openID = array[1];
            }
            else if (array[0] == "key")
            {
                Key = array[1];
            }
            else if (array[0] == "pfkey")
            {
                Pfkey = array[1];
            }
        }
        Debug.LogErrorFormat("port:{0}, openId:{1}, Key:{2}, pfkey:{3}", Port, openID, "***", "***");
    }

    private void antiInit()
    {
        // All handlers are detached before the reference is dropped, so later events from the old
        // socket do not reach this object.
        webSocket.OnOpen = null;
        webSocket.OnMessage = null;
        webSocket.OnError = null;
        webSocket.OnClosed = null;
        webSocket = null;
    }

    public void Connect()
    {
        webSocket.Open();
    }

    public void Send(string str)
    {
        webSocket.Send(str);
    }

    public void Close()
    {
        webSocket.Close();
    }

    private void OnOpen(WebSocket ws)
    {
        Debug.Log((object)"Connected");
    }

    private void OnMessageReceived(WebSocket ws, string message)
    {
        // A message without "cmd" throws KeyNotFoundException, and unknown commands are ignored.
        // The decoder returns numbers as double, so "show" is cast to double.
        Dictionary<string, object> dictionary = (Dictionary<string, object>)BestHTTP.JSON.Json.Decode(message);
        if (dictionary["cmd"].Equals("boss_key"))
        {
            double show = (double)dictionary["show"];
            OnBossKey(show);
        }
        else if (dictionary["cmd"].Equals("bring_to_top"))
        {
            OnBringToTop();
        }
    }

    private void OnClosed(WebSocket ws, ushort code, string message)
    {
        // Builds a new socket but does not open it. Connect must be called again to link to the
        // hall.
        antiInit();
        InitSocket();
    }

    private void OnError(WebSocket ws, Exception ex)
    {
        string arg = string.Empty;
        // Response exists only when the server answered. Otherwise an empty string is logged.
        if (ws.InternalRequest.Response != null)
        {
            arg = $"Status Code from Server: {ws.InternalRequest.Response.StatusCode} and Message: {ws.InternalRequest.Response.Message}";
        }
        Debug.Log((object)arg);
        antiInit();
        InitSocket();
    }
}
