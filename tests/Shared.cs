// What several test files share: frames run until a condition holds, a click, a listener on 127.0.0.1, a private
// serialized field set, the bundle cache and the loads started anew and stopped, and the host side of IWebGLLoad.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Cdn;
using SrpEngine.WebGL;
using UnityEngine;

// The host side of IWebGLLoad: uploads are kept by name, nothing is in the host cache.
class TestWebGLLoad : IWebGLLoad
{
    public Dictionary<string, string> uploads = new Dictionary<string, string>();
    public int GetMainRoleLevel() => 1;
    public bool IsExistABInWxCache(string abName, string md5) => false;
    public bool IsExistLzmaDecompressInWxCache(string path, out int fileSize) { fileSize = 0; return false; }
    public AssetBundle TryLoadABInWxCache(string abName, string md5, string extension, bool isLua, int size) => null;
    public int TryLoadBytesInWxCache(string path, WebGLSharedBuffers.SharedBuffer buffer) => 0;
    public int TryLoadLzmaDecompressInWxCache(string path, WebGLSharedBuffers.SharedBuffer buffer) => 0;
    public void WriteDecompressLzmaBytesInWxCache(string abName, string md5, WebGLSharedBuffers.SharedBuffer buffer) { }
    public void WriteTextInWxCache(string textName, string content) { }
    public void SaveFile(string fileName, string content) { }
    public void UploadFile(string fileName, string content, string mimeType, Action<bool, string> callback) { uploads[fileName] = content; callback?.Invoke(true, string.Empty); }
    public void DownLoadFile(string fileName, Action<bool, string> callback) => callback(false, "Not Found");
    public string GetReportTitle() => "test";
    public string GetDeviceInfo() => "test";
}

static class Shared
{
    // Runs frames, each after tick (standing in for GameRoot's module updates), until done or the time passes.
    public static void RunUntil(Func<bool> done, Action tick = null, int seconds = 10)
    {
        var end = DateTime.Now.AddSeconds(seconds);
        while (!done() && DateTime.Now < end) { tick?.Invoke(); PlayerLoop.RunFrame(); Thread.Sleep(2); }
    }

    // A TCP listener started on a free port of 127.0.0.1.
    public static TcpListener Listen(out int port)
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        port = ((IPEndPoint)listener.LocalEndpoint).Port;
        return listener;
    }

    public static int FreePort()
    {
        Listen(out int port).Stop();
        return port;
    }

    // A WebSocket server on a free port for one client of http://{host}:{port}/: talk runs with the client's socket,
    // then the server stops.
    public static Task ServeWebSocket(string host, out int port, Func<System.Net.WebSockets.WebSocket, Task> talk)
    {
        var listener = new HttpListener();
        port = FreePort();
        listener.Prefixes.Add($"http://{host}:{port}/");
        listener.Start();
        return Task.Run(async () =>
        {
            using (listener) await talk((await (await listener.GetContextAsync()).AcceptWebSocketAsync(null)).WebSocket);
        });
    }

    // The memory monitor and an empty bundle cache with the base-res setting, as GameRoot starts them.
    public static void StartBundleCache()
    {
        WebGLMemory.OnGameStop();
        WebGLMemory.Initialize();
        WebGLBundleCache.OnGameStop();
        WebGLBundleCache.Initialize();
        WebGLBundleCache.baseRes = new WebGLBaseRes();
        WebGLBundleCache.baseRes.Initialize(ScriptableObject.CreateInstance<WebGLBaseResSetting>());
    }

    // What GameRoot starts for the loads, with a TestWebGLLoad as the host: shared buffers, the bundle cache, the lzma
    // packs and the asset load pools; with a CDN, the downloads from it as WebGLLoader sets them up after the query.
    public static TestWebGLLoad StartLoads(CdnServer cdn = null)
    {
        var host = new TestWebGLLoad();
        WebGLLoadUtility.iWebglLoad = host;
        WebGLSharedBuffers.OnGameStop();
        WebGLSharedBuffers.Initialize();
        StartBundleCache();
        WebGLLzmaBundles.Initialize();
        AssetLoadPools.OnGameStop();
        AssetLoadPools.Initialize();
        if (cdn != null)
        {
            WebGLUpdateUrl.Init(cdn.Url + "/cdn", cdn.Url + "/cdn", null);
            WebGLLoadUtility.Clear();
            WebGLLoadUtility.Initialize("127.0.0.1");
        }
        return host;
    }

    // Stops what StartLoads started, in GameRoot.StopGame's order.
    public static void StopLoads()
    {
        AssetLoadPools.OnGameStop();
        WebGLLzmaBundles.OnGameStop();
        WebGLBundleCache.OnGameStop();
        WebGLSharedBuffers.OnGameStop();
        WebGLMemory.OnGameStop();
        WebGLLoadUtility.Clear();
    }

    // Sets a private serialized field of a component or asset, as Unity's serializer fills it from the scene.
    public static void SetField(object target, string name, object value)
    {
        target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
    }

    // A left click at the middle of the screen: pressed in one frame, released in the next.
    public static void Click()
    {
        Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
        Input.SetMouseButton(0, true);
        PlayerLoop.RunFrame();
        Input.SetMouseButton(0, false);
        PlayerLoop.RunFrame();
    }
}
