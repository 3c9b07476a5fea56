using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using SrpEngine.Modules;
using SrpEngine.WebGL;
using UnityEngine;
using Xunit;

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

public class WebGLTests
{
    static TestWebGLLoad StartModules()
    {
        var host = new TestWebGLLoad();
        WebGLLoadUtility.iWebglLoad = host;
        WebGLSharedBuffers.OnGameStop();
        WebGLSharedBuffers.Initialize();
        WebGLBundleCache.OnGameStop();
        WebGLBundleCache.Initialize();
        WebGLLzmaBundles.Initialize();
        return host;
    }

    // A pack: header (total size, 1 = Brotli, body size), then the Brotli body: Int32 table
    // length, per bundle {Int16 name length, name, Int32 offset after the table, Int32 size}, data.
    static WebGLSharedBuffers.SharedBuffer MakePack(params (string name, string text)[] bundles)
    {
        var table = new MemoryStream();
        var data = new MemoryStream();
        var w = new BinaryWriter(table);
        foreach (var (name, text) in bundles)
        {
            var bytes = Encoding.UTF8.GetBytes(text);
            w.Write((short)name.Length); w.Write(Encoding.UTF8.GetBytes(name));
            w.Write((int)data.Length); w.Write(bytes.Length);
            data.Write(bytes, 0, bytes.Length);
        }
        var body = BitConverter.GetBytes((int)table.Length);
        body = Concat(body, table.ToArray(), data.ToArray());
        var packed = new MemoryStream();
        using (var br = new BrotliStream(packed, CompressionLevel.Fastest, true)) br.Write(body, 0, body.Length);
        var head = new byte[MemoryStreamUtility.LzmaHeadByteSize];
        BitConverter.GetBytes(head.Length + (int)packed.Length).CopyTo(head, 0);
        head[4] = 1;
        BitConverter.GetBytes(body.Length).CopyTo(head, 5);
        var file = Concat(head, packed.ToArray());
        var buffer = WebGLSharedBuffers.Allocate(file.Length, "pack");
        file.CopyTo(buffer.bytes, 0);
        return buffer;
    }

    static byte[] Concat(params byte[][] parts)
    {
        var ms = new MemoryStream();
        foreach (var p in parts) ms.Write(p, 0, p.Length);
        return ms.ToArray();
    }

    [Fact]
    public void BrotliPackUnpacksAndItsBundlesLoadAndReleaseByRefcount()
    {
        StartModules();
        var pack = MakePack(("roles/hero", "hero:GameObject\n"), ("uis/icons", "icon:Texture2D\n"));
        Assert.True(MemoryStreamUtility.CheckVaildLzmaBytes(pack));

        WebGLLzmaBundles.ReadLzmaAndLoadAB("lzmas/test_brotli", "md5", pack, "lzmas/test_brotli_md5");

        var hero = WebGLBundleCache.GetAssetBundle("roles/hero");
        Assert.NotNull(hero.LoadAsset<GameObject>("hero"));
        Assert.NotNull(WebGLBundleCache.PeekAssetBundle("uis/icons").LoadAsset<Texture2D>("icon"));
        // The pack's own reference (released after 300 s) and ours: two releases unload it.
        WebGLBundleCache.ReleaseAssetBundle("roles/hero");
        Assert.NotNull(WebGLBundleCache.PeekAssetBundle("roles/hero"));
        WebGLBundleCache.ReleaseAssetBundle("roles/hero");
        Assert.Null(WebGLBundleCache.PeekAssetBundle("roles/hero"));

        var bad = WebGLSharedBuffers.Allocate(4, "bad");
        Assert.False(MemoryStreamUtility.CheckVaildLzmaBytes(bad));
    }

    [Fact]
    public void SharedBuffersAreReusedAndFreed()
    {
        StartModules();
        var a = WebGLSharedBuffers.Allocate(1000, "a");
        WebGLSharedBuffers.Release(a, WebGLSharedBuffers.DestroyType.Delay);
        var b = WebGLSharedBuffers.Allocate(1000, "b");
        Assert.Same(a, b);
        Assert.NotSame(a, WebGLSharedBuffers.Allocate(2000, "c"));

        WebGLSharedBuffers.Release(b, WebGLSharedBuffers.DestroyType.Delay);
        int total = WebGLSharedBuffers.totalBufferSize;
        WebGLSharedBuffers.DestroyAllUnused();
        Assert.Equal(total - 1000, WebGLSharedBuffers.totalBufferSize);
        Assert.NotSame(a, WebGLSharedBuffers.Allocate(1000, "d"));
    }

    [Fact]
    public void MemoryMonitorFollowsGraphicsMemory()
    {
        int reserveMb = (int)(UnityEngine.Profiling.Profiler.GetTotalReservedMemoryLong() / 1024 / 1024);
        foreach (var (graphicMb, state) in new[] { (0, WebGLMemory.MemoryState.Safe), (300, WebGLMemory.MemoryState.Warm), (700, WebGLMemory.MemoryState.Crash) })
        {
            WebGLMemory.OnGameStop();
            WebGLMemory.memoryCapacity = WebGLMemory.MemoryCapacity.High;
            WebGLMemory.Initialize();
            WebGLMemory.SetMemoryThreshold(0, reserveMb + 200, reserveMb + 400, reserveMb + 600);
            WebGLMemory.graphicMem = graphicMb * 1024 * 1024;
            WebGLMemory.Update();
            Assert.Equal(state, WebGLMemory.memoryState);
            Assert.Equal(state != WebGLMemory.MemoryState.Safe, WebGLMemory.IsNeedUnloadAsset(WebGLMemory.AssetUnloadPolicy.Normal));
        }
        WebGLMemory.OnGameStop();
        WebGLMemory.memoryCapacity = WebGLMemory.MemoryCapacity.Low;
    }

    [Fact]
    public void FpsProfileRecordsAndUploadsThroughTheHost()
    {
        var host = StartModules();
        var fps = WebGLProfiles.GetProfile(WebGLProfileType.FPS) as WebGLFpsProfile;
        fps.Start();
        var end = DateTime.Now.AddSeconds(2.2);
        while (DateTime.Now < end)
        {
            SRPTime.Update();
            fps.Update();
            Thread.Sleep(20);
        }
        bool? result = null;
        fps.Stop((ok, info) => result = ok);

        Assert.True(result);
        var lines = host.uploads["test_fps_graph.csv"].Trim().Split('\n');
        Assert.StartsWith("AvgFPS", lines[0]);
        Assert.True(lines.Length >= 2);
        Assert.Contains("Show{AvgFps:", lines[1]);
    }

    [Fact]
    public void WebSocketNetClientExchangesAFramedMessage()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        var listener = new HttpListener();
        listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        listener.Start();
        var server = Task.Run(async () =>
        {
            var ctx = await listener.GetContextAsync();
            var ws = (await ctx.AcceptWebSocketAsync(null)).WebSocket;
            var buf = new byte[1024];
            var r = await ws.ReceiveAsync(new ArraySegment<byte>(buf), CancellationToken.None);
            await ws.SendAsync(new ArraySegment<byte>(buf, 0, r.Count), System.Net.WebSockets.WebSocketMessageType.Binary, true, CancellationToken.None);
        });

        var client = new WebSocketNetClient();
        bool? connected = null;
        byte[] received = null;
        client.ReceiveEvent += (msg, len) => received = msg.AsSpan(0, len).ToArray();
        client.Connect("127.0.0.1", port, false, ok => connected = ok);
        var payload = new byte[] { 7, 0, 1, 2, 3 };
        var frame = Concat(BitConverter.GetBytes(payload.Length), payload);
        var end = DateTime.Now.AddSeconds(10);
        while (received == null && DateTime.Now < end)
        {
            PlayerLoop.RunFrame();
            SRPScheduler.Instance.Update();
            if (connected == true && frame != null) { client.SendMsg(frame); frame = null; }
            Thread.Sleep(10);
        }
        client.Clear();
        listener.Stop();

        Assert.True(connected);
        Assert.Equal(payload, received);
    }
}
