// The start: does the engine's part of Unity's player (the pipeline and cameras of PipelineScene, the scene BootScene
// builds), starts the CDN stand-in the settings point at, boots GameRoot, runs the player loop until the load ends (at
// most the number of frames given on the command line), logs in and enters the game scene as the game's Lua does, runs
// the preloads until the steal download has fetched its bundle (at most 300 frames), then prints what happened.
using System;
using System.Linq;
using Cdn;
using SrpEngine.WebGL;
using UnityEngine;

static class HostMain
{
    static int Main(string[] args)
    {
        int frames = args.Length > 0 ? int.Parse(args[0]) : 600;
        Debug.printToConsole = false;
        PipelineScene.Build();
        using var cdn = new CdnServer();
        Console.WriteLine($"CDN stand-in at {cdn.Url}");
        BootScene.Boot(cdn.QueryUrl);
        string result = BootScene.RunUntilLoaded(frames);
        // What the game's Lua does once the player has logged in and entered the game scene: GameRoot adds the preloads.
        if (result != null && result.EndsWith("True")) GameRoot.Instance.LuaState.DoString("GameRoot.Instance:OnLogin()\nGameRoot.OnEnterGameScene()");
        for (int i = 0; i < 300 && WebGLStealDownload.stealDownloadSize == 0; i++) { PlayerLoop.RunFrame(); System.Threading.Thread.Sleep(5); }
        var log = BootScene.Messages(0);
        Console.WriteLine("load steps:");
        foreach (var m in log.Where(m => m.StartsWith("[WebGLLoader]") || m.StartsWith("[GameRoot]") || m.StartsWith("[WebGLLogs]"))) Console.WriteLine("  " + m);
        Console.WriteLine("served:");
        lock (cdn.served) foreach (var s in cdn.served) Console.WriteLine("  " + s);
        Console.WriteLine($"steal download: {WebGLStealDownload.stealDownloadIndex} bundle(s), {WebGLStealDownload.stealDownloadSize} bytes");
        Console.WriteLine("Lua's login_strpool put into the C# string pool:");
        for (int i = 0; i < StringPool.luaStrCount; i++) Console.WriteLine($"  {i}: {StringPool.IdToLuaString(i)}");
        foreach (var (type, m) in Debug.messages.Where(m => m.type == LogType.Exception)) Console.WriteLine("exception: " + m);
        Console.WriteLine($"frame log: {UnityEngine.Rendering.FrameLog.Summary()}");
        Console.WriteLine($"result: {result ?? "load not finished"}");
        Console.WriteLine($"ran {PlayerLoop.frameCount} frames, {Debug.messages.Count} log messages");
        BootScene.Shutdown();
        return result != null && result.EndsWith("True") ? 0 : 1;
    }
}
