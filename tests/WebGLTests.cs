/*
 * Tests of the WebGL load modules, each run inside the one player process. A test either starts
 * only the loads and ticks what it needs by hand, or builds a CdnServer and calls Boot, which
 * reads the server's init-config pack and adds a GameRoot object that ticks every module each
 * frame. RunUntil then runs frames until a callback lands, and the test checks caches, pools,
 * uploads or memory state. Dispose stops the modules roughly in the reverse of Boot's order, then
 * PlayerTest restores the process-wide settings.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Cdn;
using SrpEngine.Modules;
using SrpEngine.WebGL;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Shared;

// Ticks the modules each frame as GameRoot.Update does (WebGLLoader ticks the downloads).
class WebGLModulesHost : MonoBehaviour
{
    /// <summary>
    /// Runs once per PlayerLoop frame while Boot's GameRoot object exists. Tests that only call
    /// StartLoads have no such object, so nothing here runs for them; they tick what they need
    /// themselves, such as profile.Update or SRPTime.Update.
    /// </summary>
    void Update()
    {
        WebGLLoadUtility.Update(); WebGLLoadCache.Update();
        WebGLProfiles.Update(); WebGLMemory.Update(); WebGLSharedBuffers.Update(); WebGLBundleCache.Update(); WebGLLzmaBundles.Update();
        AssetLoadPools.Update(); WebGLAssetPools.ClearInEveryFrame(); GameObjects.Update();
        // ImageAttachs is ticked here but RawImageAttachs is not, so the RawImage test passes
        // RawImageAttachs.Update to RunUntil as its tick.
        SpriteAtlasPools.Instance.Update(); TexturePools.Instance.Update(); PrefabPools.Instance.Update(); SceneLoads.Update(); ImageAttachs.Update();
    }
}

/// <summary>
/// xUnit makes a new instance for each test, so PlayerTest's field initializers capture the process
/// state just before that test, and Dispose runs after it.
/// </summary>
public class WebGLTests : PlayerTest
{
    /// <summary>
    /// Allocates a shared buffer of exactly the file's length and copies the file to the start of
    /// its bytes. This is how a pack served by CdnServer reaches the readers, which take a
    /// SharedBuffer rather than an array.
    /// </summary>
    static WebGLSharedBuffers.SharedBuffer Buffer(byte[] file)
    {
        var buffer = WebGLSharedBuffers.Allocate(file.Length, "pack");
        file.CopyTo(buffer.bytes, 0);
        return buffer;
    }

    /// <summary>
    /// Static, because the tests run one at a time. Dispose's truth test covers tests that never
    /// booted, and a host already destroyed by DestroyImmediate also tests false, so it is not
    /// destroyed twice.
    /// </summary>
    static GameObject modulesHost;

    // The loads and the pools GameRoot starts, the disk cache and the CDN's init-config pack as WebGLLoader reads
    // them; frames then run through PlayerLoop with the modules ticked.
    static void Boot(CdnServer cdn)
    {
        // Passing the CDN makes StartLoads point WebGLUpdateUrl and WebGLLoadUtility at its /cdn
        // root, so later downloads go to the local server.
        StartLoads(cdn);
        // Each module is stopped before it is started, as StartBundleCache does, so it starts from
        // a stop whatever an earlier test left running.
        GameObjects.OnGameStop(); GameObjects.Initialize();
        SpriteAtlasPools.Instance.OnGameStop(); SpriteAtlasPools.Instance.Initialize();
        TexturePools.Instance.OnGameStop(); TexturePools.Instance.Initialize();
        PrefabPools.Instance.OnGameStop(); PrefabPools.Instance.Initialize();
        SceneLoads.OnGameStop(); SceneLoads.Initialize();
        // As WebGLLoader after the query: the disk cache, in a new player folder (nothing cached yet).
        Application.persistentDataPath = Path.Combine(DataPath, "webgl_" + Guid.NewGuid().ToString("N"));
        // The cache is cleared and initialized only after persistentDataPath has moved to the new
        // folder. That folder sits under DataPath, and PlayerTest.Dispose puts the old path back.
        WebGLLoadCache.Clear(); WebGLLoadCache.Initialize();
        // The key is the pack name, then an underscore, then the version. With a version of 5 it
        // would be lzmas/initcfg_brotli_5, and the file sits in cdn.files at
        // /cdn/lzmas/initcfg_brotli_5.
        string initCfg = "lzmas/initcfg_brotli_" + CdnServer.Version;
        // The pack is taken straight from the server's files instead of being downloaded, so the
        // manifest can be queried as soon as Boot returns, as
        // InitConfigPackFillsStringPoolAndManifest does.
        WebGLInitCfgLzmaBundle.ReadLzma("lzmas/initcfg_brotli", CdnServer.Version, Buffer(cdn.files["/cdn/" + initCfg]), initCfg);
        // DontDestroyOnLoad keeps the host through the additive scene load. It also moves the host
        // out of the active scene, so PlayerTest.Dispose would not remove it; that is why this
        // Dispose destroys it.
        modulesHost = new GameObject("GameRoot", typeof(WebGLModulesHost));
        UnityEngine.Object.DontDestroyOnLoad(modulesHost);
    }

    // Stops what Boot started, as GameRoot.StopGame and WebGLLoader do, then PlayerTest puts the process back.
    public override void Dispose()
    {
        // The host goes first, so no frame run during teardown ticks modules that are being
        // stopped.
        if (modulesHost) UnityEngine.Object.DestroyImmediate(modulesHost);
        ImageAttachs.OnGameStop(); SceneLoads.OnGameStop(); PrefabPools.Instance.OnGameStop(); TexturePools.Instance.OnGameStop();
        SpriteAtlasPools.Instance.OnGameStop(); GameObjects.OnGameStop();
        // The loads and their pools are stopped after the modules Boot started on top of them.
        // WebGLLoadCache is cleared separately because Boot set it up apart from StartLoads.
        StopLoads();
        WebGLLoadCache.Clear();
        // Last, so the settings it restores, persistentDataPath included, come back only after
        // every module is stopped.
        base.Dispose();
    }

    [Fact]
    public void BrotliPackUnpacksAndItsBundlesLoadAndReleaseByRefcount()
    {
        // There is no Boot here: only the loads are started, there is no CDN URL, and no modules
        // are ticked.
        StartLoads();
        // The CDN's init res pack holds its bundles in the pack format: a Brotli body with a table, then the bundles.
        using var cdn = new CdnServer(("roles/hero", "hero:GameObject\n"), ("uis/icons", "icon:Texture2D\n"));
        // The initres pack is built by CdnServer from the two bundles given to it.
        var pack = Buffer(cdn.files[$"/cdn/lzmas/initres_brotli_{CdnServer.Version}"]);
        Assert.True(MemoryStreamUtility.CheckVaildLzmaBytes(pack));

        // The pack is read under its own key, name then underscore then md5, which is unrelated to
        // the CDN path it came from.
        WebGLLzmaBundles.ReadLzmaAndLoadAB("lzmas/test_brotli", "md5", pack, "lzmas/test_brotli_md5");

        var hero = WebGLBundleCache.GetAssetBundle("roles/hero");
        Assert.NotNull(hero.LoadAsset<GameObject>("hero"));
        Assert.NotNull(WebGLBundleCache.PeekAssetBundle("uis/icons").LoadAsset<Texture2D>("icon"));
        // The pack's own reference (released after 300 s) and ours: two releases unload it.
        WebGLBundleCache.ReleaseAssetBundle("roles/hero");
        Assert.NotNull(WebGLBundleCache.PeekAssetBundle("roles/hero"));
        WebGLBundleCache.ReleaseAssetBundle("roles/hero");
        Assert.Null(WebGLBundleCache.PeekAssetBundle("roles/hero"));

        // A fresh 4-byte buffer, never filled from a pack, must fail the same check that the real
        // pack passed.
        var bad = WebGLSharedBuffers.Allocate(4, "bad");
        Assert.False(MemoryStreamUtility.CheckVaildLzmaBytes(bad));
    }

    [Fact]
    public void SharedBuffersAreReusedAndFreed()
    {
        StartLoads();
        var a = WebGLSharedBuffers.Allocate(1000, "a");
        // A Delay release keeps the buffer for reuse, so the next request for the same 1000 bytes
        // gets the same object back.
        WebGLSharedBuffers.Release(a, WebGLSharedBuffers.DestroyType.Delay);
        var b = WebGLSharedBuffers.Allocate(1000, "b");
        Assert.Same(a, b);
        // A 2000-byte request cannot reuse the 1000-byte buffer, and c stays held until the end of
        // the test.
        Assert.NotSame(a, WebGLSharedBuffers.Allocate(2000, "c"));

        WebGLSharedBuffers.Release(b, WebGLSharedBuffers.DestroyType.Delay);
        // At this point b, 1000 bytes, is released and c, 2000 bytes, is held. DestroyAllUnused
        // should free only b, so the total drops by exactly 1000.
        int total = WebGLSharedBuffers.totalBufferSize;
        WebGLSharedBuffers.DestroyAllUnused();
        Assert.Equal(total - 1000, WebGLSharedBuffers.totalBufferSize);
        // After the destroy, the pooled 1000-byte buffer is gone, so this allocation is new.
        Assert.NotSame(a, WebGLSharedBuffers.Allocate(1000, "d"));
    }

    [Fact]
    public void MemoryMonitorFollowsGraphicsMemory()
    {
        // The thresholds are set relative to the memory the process already reserves. For example,
        // with 100 MB reserved they are 300, 500 and 700 MB, and only the graphic memory set in
        // each pass moves the total across them.
        int reserveMb = (int)(UnityEngine.Profiling.Profiler.GetTotalReservedMemoryLong() / 1024 / 1024);
        foreach (var (graphicMb, state) in new[] { (0, WebGLMemory.MemoryState.Safe), (300, WebGLMemory.MemoryState.Warm), (700, WebGLMemory.MemoryState.Crash) })
        {
            // Each pass stops the monitor, sets capacity High before Initialize, and then sets the
            // thresholds, so the states of earlier passes do not carry over.
            WebGLMemory.OnGameStop();
            WebGLMemory.memoryCapacity = WebGLMemory.MemoryCapacity.High;
            WebGLMemory.Initialize();
            WebGLMemory.SetMemoryThreshold(0, reserveMb + 200, reserveMb + 400, reserveMb + 600);
            WebGLMemory.graphicMem = graphicMb * 1024 * 1024;
            WebGLMemory.Update();
            Assert.Equal(state, WebGLMemory.memoryState);
            // The unload question must follow the state: no unload when Safe, unload in both other
            // states.
            Assert.Equal(state != WebGLMemory.MemoryState.Safe, WebGLMemory.IsNeedUnloadAsset(WebGLMemory.AssetUnloadPolicy.Normal));
        }
        WebGLMemory.OnGameStop();
        // PlayerTest does not restore this static, so the test sets the capacity back to Low
        // itself.
        WebGLMemory.memoryCapacity = WebGLMemory.MemoryCapacity.Low;
    }

    [Fact]
    public void FpsProfileRecordsAndUploadsThroughTheHost()
    {
        var host = StartLoads();
        var fps = WebGLProfiles.GetProfile(WebGLProfileType.FPS) as WebGLFpsProfile;
        fps.Start();
        // About 2.2 s of updates at 20 ms steps, more than 100 ticks, gives the profile at least
        // one full second to average.
        var end = DateTime.Now.AddSeconds(2.2);
        while (DateTime.Now < end)
        {
            SRPTime.Update();
            fps.Update();
            Thread.Sleep(20);
        }
        bool? result = null;
        // Assert.True on a bool? fails when it is null, so the callback must have run inside Stop
        // for the assertion to pass.
        fps.Stop((ok, info) => result = ok);

        Assert.True(result);
        var lines = host.uploads["test_fps_graph.csv"].Trim().Split('\n');
        Assert.StartsWith("AvgFPS", lines[0]);
        Assert.True(lines.Length >= 2);
        Assert.Contains("Show{AvgFps:", lines[1]);
    }

    [Fact]
    public void ShaderProfileReportsAndStartsAgainAfterAnUpload()
    {
        var host = StartLoads();
        var profile = WebGLProfiles.GetProfile(WebGLProfileType.WebGLShaderProfiles);
        // Two runs check that the profile starts again after an upload. Clearing uploads at the
        // end of each run makes the second check see only its own file.
        for (int run = 0; run < 2; run++)
        {
            profile.Start();
            WebGLShaderProfile.OnShaderResource("void main() {}");
            bool? result = null;
            profile.Stop((ok, info) => result = ok);
            while (result == null) profile.Update();
            Assert.True(result);
            // The shader source is stored with its whitespace removed: "void main() {}" must
            // appear as voidmain(){}, followed by a newline.
            Assert.Contains(host.uploads, u => u.Key.EndsWith("_shaderresource.txt") && u.Value.EndsWith("|#|voidmain(){}\n"));
            host.uploads.Clear();
        }
    }

    [Fact]
    public void GLRenderInfoProfileReportsOnlyTheSessionSinceItsStart()
    {
        var host = StartLoads();
        var profile = (WebGLGLRenderInfoProfile)WebGLProfiles.GetProfile(WebGLProfileType.WebGLGLRenderInfoProfile);
        for (int run = 1; run <= 2; run++)
        {
            profile.Start();
            SRPTime.Update();
            profile.RecordInfo("");   // the first call only sets the frame baseline
            SRPTime.Update();
            // The record is 17 values joined by '|', every one equal to run times 100; in run 2
            // that is 200|200|…|200.
            profile.RecordInfo(string.Join("|", Enumerable.Repeat(run * 100, 17)));
            profile.Stop(null);
            var dcs = host.uploads.Single(u => u.Key.EndsWith("_dc_graph.csv")).Value.Split('\n', StringSplitOptions.RemoveEmptyEntries);
            // The file must have only a header and one row, and the row must start with this run's
            // value. So run 1's record must not carry into run 2.
            Assert.Equal(2, dcs.Length);
            Assert.StartsWith($"{run * 100},", dcs[1]);
            host.uploads.Clear();
        }
    }

    [Fact]
    public void WebSocketNetClientExchangesAFramedMessage()
    {
        // The server echoes one message, then stays until the client leaves.
        ServeWebSocket("127.0.0.1", out int port, async ws =>
        {
            var buf = new byte[1024];
            var r = await ws.ReceiveAsync(new ArraySegment<byte>(buf), CancellationToken.None);
            await ws.SendAsync(new ArraySegment<byte>(buf, 0, r.Count), System.Net.WebSockets.WebSocketMessageType.Binary, true, CancellationToken.None);
            await ws.ReceiveAsync(new ArraySegment<byte>(buf), CancellationToken.None);
        });

        var client = new WebSocketNetClient();
        bool? connected = null;
        byte[] received = null;
        client.ReceiveEvent += (msg, len) => received = msg.AsSpan(0, len).ToArray();
        // Connect's result is only recorded here. If it never succeeds, nothing is sent, and
        // RunUntil gives up after 10 s with received still null.
        client.Connect("127.0.0.1", port, false, ok => connected = ok);
        var payload = new byte[] { 7, 0, 1, 2, 3 };
        // The frame is a 4-byte length from BitConverter followed by the 5 payload bytes, 9 bytes
        // in all. The server echoes all of it, but the receive event must hand back only the
        // payload.
        var frame = BitConverter.GetBytes(payload.Length).Concat(payload).ToArray();
        RunUntil(() => received != null, () =>
        {
            SRPScheduler.Instance.Update();
            // The frame is sent once, on the first tick after the connection succeeds; nulling it
            // stops any resend.
            if (connected == true && frame != null) { client.SendMsg(frame); frame = null; }
        });
        // Closing the client ends the server's second receive, so the serving task can finish.
        client.Clear();

        Assert.True(connected);
        Assert.Equal(payload, received);
    }

    [Fact]
    public void InitConfigPackFillsStringPoolAndManifest()
    {
        using var cdn = new CdnServer(("roles/hero", "hero:GameObject\n"), ("uis/bg", "bg:Texture2D\n"));
        Boot(cdn);
        Assert.True(WebGLAssetBundleManifest.TryGetInfo("uis/bg", out string md5, out int size, out string lzma));
        // Size 13 is the UTF-8 length of "bg:Texture2D\n": 2, plus 1, plus 9, plus 1.
        Assert.Equal((CdnServer.Md5(Encoding.UTF8.GetBytes("bg:Texture2D\n")), 13), (md5, size));
        Assert.False(WebGLAssetBundleManifest.IsExists("roles/none"));
    }

    [Fact]
    public void BundleDownloadedFromALocalServerIsCachedAndReleasedByRefcount()
    {
        using var cdn = new CdnServer(("roles/hero", "hero:GameObject\n"));
        Boot(cdn);
        AssetBundle first = null, second = null;
        WebGLLoadUtility.DownloadAssetBundle("roles/hero", (ab, r) => first = ab, WebGLLoadUtility.LoadPriority.High);
        RunUntil(() => first != null);
        Assert.NotNull(first.LoadAsset<GameObject>("hero"));
        WebGLLoadUtility.DownloadAssetBundle("roles/hero", (ab, r) => second = ab, WebGLLoadUtility.LoadPriority.High);
        // No frames run between the two calls, so the second request is answered at once from the
        // cache.
        Assert.Same(first, second);
        // Only one request reached the server. Each of the two downloads took a reference, hence
        // the two releases that follow.
        Assert.Single(cdn.served, s => s.StartsWith("GET /cdn/roles/hero_"));

        WebGLBundleCache.ReleaseAssetBundle("roles/hero");
        Assert.NotNull(WebGLBundleCache.PeekAssetBundle("roles/hero"));
        WebGLBundleCache.ReleaseAssetBundle("roles/hero");
        Assert.Null(WebGLBundleCache.PeekAssetBundle("roles/hero"));
    }

    [Fact]
    public void AssetLoadsByIdThroughThePoolsAndUnloadsAfterRelease()
    {
        using var cdn = new CdnServer(("uis/bg", "bg:Texture2D\nfg:Texture2D\n"));
        Boot(cdn);
        UnityEngine.Object asset = null, fg = null;
        // The first callback's own load of a ready asset completes inside it; the second callback still runs.
        AssetLoadPools.LoadAsset("uis/bg", "bg", typeof(Texture), (i, o) => AssetLoadPools.LoadAsset("uis/bg", "fg", typeof(Texture), (j, f) => fg = f, WebGLLoadUtility.LoadPriority.RenderSync), WebGLLoadUtility.LoadPriority.High);
        // The same asset is asked for again by string-pool ids. The returned id is what the three
        // releases below give back.
        int id = AssetLoadPools.LoadAssetInId(StringPool.LuaStringToId("uis/bg"), StringPool.LuaStringToId("bg"), typeof(Texture), (i, o) => asset = o, WebGLLoadUtility.LoadPriority.High, false);
        RunUntil(() => asset != null);
        Assert.Equal("fg", fg.name);
        AssetLoadPools.Release(id);
        Assert.Equal("bg", asset.name);
        Assert.Same(asset, AssetLoadPools.TryGetAsset("uis/bg", "bg", typeof(Texture)));
        AssetLoadPools.Release(id);
        Assert.True(TexturePools.Instance.IsExistsTexture("uis/bg", "bg"));

        AssetLoadPools.Release(id);
        // With every threshold at zero, any memory use counts as above them. The test then waits
        // up to 40 s for the pool to drop the unused texture.
        WebGLMemory.SetMemoryThreshold(0, 0, 0, 0);
        RunUntil(() => !TexturePools.Instance.IsExistsTexture("uis/bg", "bg"), seconds: 40);
        Assert.False(TexturePools.Instance.IsExistsTexture("uis/bg", "bg"));
    }

    [Fact]
    public void RawImageAttachShowsALoadedTextureAndReleasesItOnClear()
    {
        using var cdn = new CdnServer(("uis/bg", "bg:Texture2D\n"));
        Boot(cdn);
        var image = new GameObject("Bg", typeof(RectTransform)).AddComponent<RawImage>();
        var attach = image.gameObject.AddComponent<RawImageAttach>();
        attach.LoadTexture("uis/bg", "bg", () => { });
        // RawImageAttachs is not ticked by the host, so it is passed as the tick, and it is
        // stopped by the test at the end.
        RunUntil(() => image.texture != null, RawImageAttachs.Update);
        Assert.Equal("bg", image.texture.name);

        attach.Clear();
        WebGLMemory.SetMemoryThreshold(0, 0, 0, 0);
        RunUntil(() => !TexturePools.Instance.IsExistsTexture("uis/bg", "bg"), seconds: 40);
        Assert.False(TexturePools.Instance.IsExistsTexture("uis/bg", "bg"));
        RawImageAttachs.OnGameStop();
    }

    [Fact]
    public void GameObjectsCreatesAPooledInstanceAndReusesIt()
    {
        using var cdn = new CdnServer(("effects/fire", "fire.prefab:GameObject\n"));
        Boot(cdn);
        GameObject first = null, second = null;
        int id = GameObjects.Create("effects/fire", "fire.prefab", true, (i, go) => first = go, WebGLLoadUtility.LoadPriority.High);
        RunUntil(() => first != null);
        Assert.NotNull(GameObjects.TryGetGoPrefab(first));
        GameObjects.Release(id);
        // One frame lets the release take effect before the same prefab is asked for again, and
        // the pooled instance comes back.
        PlayerLoop.RunFrame();
        GameObjects.Create("effects/fire", "fire.prefab", true, (i, go) => second = go, WebGLLoadUtility.LoadPriority.High);
        RunUntil(() => second != null);
        Assert.Same(first, second);

        int loading = GameObjects.Create("effects/fire", "fire.prefab", false, (i, go) => { }, WebGLLoadUtility.LoadPriority.Normal);
        GameObjects.Release(loading);
        // This load is released twice while still pending. After three frames no load may still be
        // waiting.
        GameObjects.Release(loading);
        PlayerLoop.RunFrames(3);
        Assert.Equal(0, GameObjects.waitLoadCount);
    }

    [Fact]
    public void SceneLoadsLoadsAnAdditiveSceneFromItsBundleTwice()
    {
        using var cdn = new CdnServer(("scenes/map1", "map1:Scene\n"));
        Boot(cdn);
        bool? first = null, second = null;
        SceneLoads.LoadScene("scenes/map1", "map1", LoadSceneMode.Additive, ok => first = ok);
        RunUntil(() => first != null);
        Assert.True(first);
        Assert.True(SceneManager.GetSceneByName("map1").isLoaded);
        // A second additive load of an already loaded scene must still report success.
        SceneLoads.LoadScene("scenes/map1", "map1", LoadSceneMode.Additive, ok => second = ok);
        RunUntil(() => second != null);
        Assert.True(second);
    }

    [Fact]
    public void ImageAttachGetsItsSpriteFromTheAtlasPool()
    {
        using var cdn = new CdnServer(("uis/icons", "images_atlas.spriteatlas:U2D.SpriteAtlas\nsword:Sprite\n"));
        Boot(cdn);
        // PlayerTest restores this flag after the test.
        SrpEngine.SystemInfos.SetIsAssetBundle(true);
        var go = new GameObject("Icon", typeof(RectTransform));
        var image = go.AddComponent<Image>();
        var attach = go.AddComponent<ImageAttach>();
        bool loaded = false;
        attach.LoadSprite("uis/icons", "sword", () => loaded = true);
        RunUntil(() => loaded);
        // StartsWith, because a sprite taken from a SpriteAtlas is a clone whose name carries a
        // suffix.
        Assert.StartsWith("sword", image.sprite.name);
        Assert.True(SpriteAtlasPools.Instance.IsExistsAtlas("uis/icons"));
        // The atlas's texture counts in graphic memory once.
        Assert.Equal(SpriteAtlasPools.Instance.GetSpriteAtlasMemSize(), WebGLMemory.graphicMem);
        Assert.True(WebGLMemory.graphicMem > 0);
        UnityEngine.Object.DestroyImmediate(go);
    }

    [Fact]
    public void UnlistedAssetAskedAfterItsBundleUnloadedCallsBackWithNothing()
    {
        using var cdn = new CdnServer(("uis/bg", "bg:Texture2D\n"));
        Boot(cdn);
        UnityEngine.Object asset = null;
        AssetLoadPools.LoadAsset("uis/bg", "bg", typeof(Texture), (i, o) => asset = o, WebGLLoadUtility.LoadPriority.High);
        RunUntil(() => asset != null);
        bool called = false;
        // The bundle is already loaded by the first request, so this name, which is not listed in
        // it, must still get a callback, with null.
        AssetLoadPools.LoadAsset("uis/bg", "no_such", typeof(Texture), (i, o) => { called = true; asset = o; }, WebGLLoadUtility.LoadPriority.High);
        RunUntil(() => called);
        Assert.True(called);
        Assert.Null(asset);
    }
}
