// What several test files share: frames run until a condition holds, a free port on 127.0.0.1 and the bundle
// cache started anew.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using SrpEngine.WebGL;
using UnityEngine;

static class Shared
{
    // Runs frames, each after tick (standing in for GameRoot's module updates), until done or the time passes.
    public static void RunUntil(Func<bool> done, Action tick = null, int seconds = 10)
    {
        var end = DateTime.Now.AddSeconds(seconds);
        while (!done() && DateTime.Now < end) { tick?.Invoke(); PlayerLoop.RunFrame(); Thread.Sleep(2); }
    }

    public static int FreePort()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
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
}
