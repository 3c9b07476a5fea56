/*
 * Boots GameRoot through BootScene against a local CdnServer and checks each stage after the boot
 * by what can be observed: the loader's completion line, the requests the server logged, cached
 * bundles, strings handed from Lua to C#, web audio, preloads, the error log gate, the profile
 * window, the statistics overlay and view masking. Every test starts its own server and boots with
 * that server's query URL. RunUntilLoaded then waits, with a limit of 600, for the loader's
 * completion line. The constructor empties the asset pools before each boot, and Dispose stops the
 * scene before PlayerTest restores the shared process state.
 */
using System.Linq;
using Cdn;
using SrpEngine.WebGL;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The start: GameRoot boots against the CDN stand-in, the loader runs its steps and hands over to Lua.
public class BootTests : PlayerTest
{
    // Other tests register their own asset pools; a boot starts from none, as a new player does.
    public BootTests() => AssetLoadPools.OnGameStop();

    // Ends the game, then gives the other tests the process back (AB mode, log filter, data folder: PlayerTest).
    public override void Dispose()
    {
        // This runs before base.Dispose, so the game is stopped while the shared state it uses is
        // still in place.
        BootScene.Shutdown();
        base.Dispose();
    }

    /// <summary>
    /// This is the happy path: one boot against a live server, checked at the HTTP, bundle-cache
    /// and Lua-to-C# levels.
    /// </summary>
    [Fact]
    public void Boot_loads_from_the_cdn_and_the_login_lua_calls_into_csharp()
    {
        using var cdn = new CdnServer();
        BootScene.Boot(cdn.QueryUrl);
        // RunUntilLoaded returns the loader's completion log line. It ends in True on success and,
        // as the next test shows, in False followed by the reason on failure.
        Assert.Equal("[GameRoot] load complete: True", BootScene.RunUntilLoaded(600));
        // The server thread fills cdn.served, so the list is read under its lock. Each entry is
        // the method, the path and the status code, here the init config fetched for
        // CdnServer.Version.
        lock (cdn.served) Assert.Contains($"GET /cdn/lzmas/initcfg_brotli_{CdnServer.Version} 200", cdn.served); // the server thread adds to it
        // A non-null result shows that a bundle fetched during the load ended up in the bundle
        // cache.
        Assert.NotNull(WebGLBundleCache.GetAssetBundle("misc/bundle"));
        // login_strpool handed its strings and the asset version (asked from GameRoot) to the string pool.
        Assert.Equal(new[] { "登录", "进入游戏", CdnServer.Version }, Enumerable.Range(0, 3).Select(StringPool.IdToLuaString));
    }

    [Fact]
    public void Without_the_server_the_load_fails_with_a_reason_and_restart_boots_again()
    {
        string deadUrl;
        // The server is disposed at the end of this using statement, so the loader is pointed at a
        // URL that nothing serves any more.
        using (var gone = new CdnServer()) deadUrl = gone.QueryUrl;
        var root = BootScene.Boot(deadUrl);
        Assert.Equal("[GameRoot] load complete: False 连接服务器失败", BootScene.RunUntilLoaded(600));
        // The same failure reason must also appear in the loader view's message box, found by its
        // path under GameRoot's UI layer.
        var box = root.transform.Find("UILayer/WebGLLoaderView/MessageBox");
        Assert.True(box.gameObject.activeSelf);
        Assert.Equal("连接服务器失败", box.Find("box_content").GetComponent<Text>().text);

        using var cdn = new CdnServer();
        // Restart reads the query URL from the shared platSetting, so that setting is pointed at
        // the new server first. The same root then boots again without a new Boot call.
        WebGLChannelAgent.platSetting.queryUrl = cdn.QueryUrl;
        root.Restart();
        Assert.Equal("[GameRoot] load complete: True", BootScene.RunUntilLoaded(600));
    }

    [Fact]
    public void GameRoot_ticks_web_audio_which_downloads_a_sound_over_frames()
    {
        using var cdn = new CdnServer();
        BootScene.Boot(cdn.QueryUrl);
        BootScene.RunUntilLoaded(600);
        var setting = ScriptableObject.CreateInstance<WebGLWXAudioSetting>();
        setting.audioList.Add(new WebGLWXAudioSetting.AudioCliptem { path = CdnServer.AudioPath, md5 = cdn.AudioMd5, ext = ".wav", size = cdn.AudioSize, mixerGroup = null });
        WebGLWebAudio.SetAudioSetting(setting);
        // The download count is shared across tests, so the check below compares it against this
        // earlier value rather than a fixed number.
        int downloaded = WebGLWebAudio.totalDownloadAudioClipCount;

        var item = WebGLWebAudio.PlayAudioClip(CdnServer.AudioPath, false, null);
        // Right after PlayAudioClip returns, the source has no clip yet. The clip appears only
        // once frames run, which is the download over frames that the test checks.
        Assert.Null(item.audioSource.clip);
        Shared.RunUntil(() => item.audioSource.clip != null);
        // The length is compared to three decimal places against 0.1 s, the length of the sound
        // the server serves.
        Assert.Equal(0.1f, item.audioSource.clip.length, 3);
        Assert.Equal(downloaded + 1, WebGLWebAudio.totalDownloadAudioClipCount);
        Assert.True(WebGLWebAudio.PlayAudioClip(CdnServer.AudioPath, true, null).audioSource.loop);   // a new source, as the first still plays
    }

    [Fact]
    public void After_login_and_entering_the_game_scene_GameRoot_preloads_the_font_and_game_packs_then_the_steal_download()
    {
        using var cdn = new CdnServer();
        BootScene.Boot(cdn.QueryUrl);
        BootScene.RunUntilLoaded(600);
        // This calls the two Lua entry points in order, login first and then entry to the game
        // scene. A non-zero stealDownloadSize then marks that preloading has moved on to the steal
        // download.
        GameRoot.Instance.LuaState.DoString("GameRoot.Instance:OnLogin()\nGameRoot.OnEnterGameScene()");
        Shared.RunUntil(() => WebGLStealDownload.stealDownloadSize != 0);
        lock (cdn.served) Assert.Contains(cdn.served, s => s.StartsWith("GET /cdn/font_ttfs_"));
        Assert.NotNull(WebGLBundleCache.PeekAssetBundle("preload/xinshou1"));
        // The steal bundle must be the last request served, so it came after the font and preload
        // fetches checked above.
        lock (cdn.served) Assert.StartsWith($"GET /cdn/{CdnServer.StealBundle}_", cdn.served.Last());
    }

    [Fact]
    public void GameRoot_hands_unity_errors_to_the_log_gate_which_stops_logging_after_100_consecutive_frames()
    {
        using var cdn = new CdnServer();
        BootScene.Boot(cdn.QueryUrl);
        // The loop logs one error in each of 100 frames. The gate still lets logging through after
        // the hundredth frame.
        for (int i = 0; i < 100; i++) { Debug.LogError("error"); PlayerLoop.RunFrame(); }
        Assert.True(Debug.unityLogger.logEnabled);
        // This error adds to the streak of 100 and is expected to switch the Unity logger off.
        Debug.LogError("error");
        Assert.False(Debug.unityLogger.logEnabled);
    }

    [Fact]
    public void In_profile_mode_the_profile_window_opens_with_its_buttons_and_the_profile_lua_packs_load()
    {
        using var cdn = new CdnServer();
        var root = BootScene.Boot(cdn.QueryUrl, useProfile: true);
        // The report URL is set after Boot but before the load finishes, so the CPU profile upload
        // below posts to this server's /report path.
        WebGLChannelAgent.platSetting.reportUrl = cdn.Url + "/report";
        Assert.Equal("[GameRoot] load complete: True", BootScene.RunUntilLoaded(600));
        lock (cdn.served) Assert.Contains($"GET /cdn/lzmas/profile/lua_login_brotli_{CdnServer.Version} 200", cdn.served);
        var panel = root.transform.Find("ProfileWindow/BackGround/Panel");
        // panel.parent is BackGround, and the window starts hidden even though its buttons are
        // already set up.
        Assert.False(panel.parent.gameObject.activeSelf);
        Assert.Equal("生成分析报告", panel.Find("GenerateReportsBtn").GetComponentInChildren<Text>(true).text);
        // StartGame started the auto-open FPS profile, whose button follows the templates, ErrorLog and LuaProfile's.
        Assert.Equal("结束FpsProfile", panel.GetChild(8).GetComponentInChildren<Text>(true).text);

        // Each cloned button runs its own profile: the CPU one starts, then stops and uploads to the report URL.
        var cpu = panel.GetChild(9);
        // The console text is where the upload progress and result are shown.
        var console = root.transform.Find("ProfileWindow/BackGround/ConsoleTxt").GetComponent<Text>();
        // The first click starts the CPU profile and relabels its button. The second click stops
        // the profile and starts the upload.
        cpu.GetComponent<Button>().onClick.Invoke();
        Assert.Equal("结束CpuProfile", cpu.GetComponentInChildren<Text>(true).text);
        cpu.GetComponent<Button>().onClick.Invoke();
        Assert.Equal("正在上传，请稍候...", console.text);
        // The text changes only when the server answers the upload, so the test waits for it to
        // change before checking the result.
        Shared.RunUntil(() => console.text != "正在上传，请稍候...");
        Assert.Equal("CpuProfile上传成功", console.text);
        lock (cdn.served) Assert.Contains("POST /report 200", cdn.served);
    }

    [Fact]
    public void Statistics_on_GameRoot_draws_the_lua_memory_label_once_loaded()
    {
        using var cdn = new CdnServer();
        // Statistics is added to GameRoot's object right after Boot, so it is in place before the
        // load completes.
        BootScene.Boot(cdn.QueryUrl).gameObject.AddComponent<Nirvana.Statistics>();
        Assert.Equal("[GameRoot] load complete: True", BootScene.RunUntilLoaded(600));
        // One more frame after the load lets the overlay draw with Lua up. FrameLog.current then
        // holds what that frame drew.
        PlayerLoop.RunFrame();
        var drawn = UnityEngine.Rendering.FrameLog.current.entries;
        // The expected label sits at x 0 and reads, for example, "lua: 12.5MB". There must be
        // exactly one entry with that text.
        Assert.Matches(@"^GUI\.Label\(\(x:0\.00, y:.*\), lua: [0-9.]+MB\)$", drawn.Single(e => e.Contains("lua: ")));
        Assert.Contains(drawn, e => e.StartsWith("GUI.Button(") && e.EndsWith(", Lua GC)"));

        // A left click released over the button (the mouse counts y from the bottom) runs a full collection.
        int collections = System.GC.CollectionCount(2);
        // The pointer is set at 12% of the screen width and 5 units above the bottom edge, over
        // the Lua GC button, and the left button is marked released there.
        Input.mousePosition = new Vector3(Screen.width * 0.12f, 5f, 0f);
        Input.SetMouseButton(0, false);
        PlayerLoop.RunFrame();
        // The generation-2 collection count rises only on a full collection, so any increase shows
        // that the button ran one.
        Assert.True(System.GC.CollectionCount(2) > collections);
    }

    [Fact]
    public void Views_opened_from_lua_mask_off_those_below_a_full_screen_background_through_GameRoot()
    {
        using var cdn = new CdnServer();
        BootScene.Boot(cdn.QueryUrl);
        Assert.Equal("[GameRoot] load complete: True", BootScene.RunUntilLoaded(600));
        // This global Lua helper opens each view through Lua: OnOpen first, then SetBgType, the
        // order this test checks through GameRoot.
        GameRoot.Instance.LuaState.DoString("function open(view, bgType) view:OnOpen() view:SetBgType(bgType) end");
        // Builds a minimal view: a Canvas carries the sort order, with a Root child and a mask
        // RawImage set into the private maskBg field. The view is then opened through the Lua
        // helper.
        RawImage Open(int order, int bgType)
        {
            var go = new GameObject("View", typeof(RectTransform));
            go.AddComponent<Canvas>().sortingOrder = order;
            new GameObject("Root", typeof(RectTransform)).transform.SetParent(go.transform, false);
            var mask = new GameObject("Mask", typeof(RectTransform)).AddComponent<RawImage>();
            var view = go.AddComponent<UIBaseView>();
            Shared.SetField(view, "maskBg", mask);
            GameRoot.Instance.LuaState.GetFunction("open").Call(view, bgType);
            return mask;
        }
        // The count of messages logged so far is kept, so that only exceptions from these opens
        // and the next frame are checked.
        int from = Debug.messages.Count;
        // These are sort orders 1, 5 and 9, with only the view at 5 full-screen. The masks of the
        // views at 1 and 5 are expected to be forced off, and the mask at 9 is expected to keep
        // rendering.
        RawImage below = Open(1, 0), fullScreen = Open(5, 1), above = Open(9, 0); // bg type 1: a full-screen background
        PlayerLoop.RunFrame();
        Assert.DoesNotContain(Debug.messages.Skip(from), m => m.type == LogType.Exception);
        // m_ForceRenderingOff is a private field of Graphic, read through reflection to see which
        // masks were turned off.
        var renderingOff = typeof(Graphic).GetField("m_ForceRenderingOff", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        Assert.True((bool)renderingOff.GetValue(below));
        Assert.True((bool)renderingOff.GetValue(fullScreen));
        Assert.False((bool)renderingOff.GetValue(above));
    }
}
