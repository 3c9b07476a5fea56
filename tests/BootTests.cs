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
        BootScene.Shutdown();
        base.Dispose();
    }

    [Fact]
    public void Boot_loads_from_the_cdn_and_the_login_lua_calls_into_csharp()
    {
        using var cdn = new CdnServer();
        BootScene.Boot(cdn.QueryUrl);
        Assert.Equal("[GameRoot] load complete: True", BootScene.RunUntilLoaded(600));
        lock (cdn.served) Assert.Contains($"GET /cdn/lzmas/initcfg_brotli_{CdnServer.Version} 200", cdn.served); // the server thread adds to it
        Assert.NotNull(WebGLBundleCache.GetAssetBundle("misc/bundle"));
        // login_strpool handed its strings and the asset version (asked from GameRoot) to the string pool.
        Assert.Equal(new[] { "登录", "进入游戏", CdnServer.Version }, Enumerable.Range(0, 3).Select(StringPool.IdToLuaString));
    }

    [Fact]
    public void Without_the_server_the_load_fails_with_a_reason_and_restart_boots_again()
    {
        string deadUrl;
        using (var gone = new CdnServer()) deadUrl = gone.QueryUrl;
        var root = BootScene.Boot(deadUrl);
        Assert.Equal("[GameRoot] load complete: False 连接服务器失败", BootScene.RunUntilLoaded(600));
        var box = root.transform.Find("UILayer/WebGLLoaderView/MessageBox");
        Assert.True(box.gameObject.activeSelf);
        Assert.Equal("连接服务器失败", box.Find("box_content").GetComponent<Text>().text);

        using var cdn = new CdnServer();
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
        int downloaded = WebGLWebAudio.totalDownloadAudioClipCount;

        var item = WebGLWebAudio.PlayAudioClip(CdnServer.AudioPath, false, null);
        Assert.Null(item.audioSource.clip);
        Shared.RunUntil(() => item.audioSource.clip != null);
        Assert.Equal(0.1f, item.audioSource.clip.length, 3);
        Assert.Equal(downloaded + 1, WebGLWebAudio.totalDownloadAudioClipCount);
    }

    [Fact]
    public void After_login_and_entering_the_game_scene_GameRoot_preloads_the_font_and_game_packs_then_the_steal_download()
    {
        using var cdn = new CdnServer();
        BootScene.Boot(cdn.QueryUrl);
        BootScene.RunUntilLoaded(600);
        GameRoot.Instance.LuaState.DoString("GameRoot.Instance:OnLogin()\nGameRoot.OnEnterGameScene()");
        Shared.RunUntil(() => WebGLStealDownload.stealDownloadSize != 0);
        lock (cdn.served) Assert.Contains(cdn.served, s => s.StartsWith("GET /cdn/font_ttfs_"));
        Assert.NotNull(WebGLBundleCache.PeekAssetBundle("preload/xinshou1"));
        lock (cdn.served) Assert.StartsWith($"GET /cdn/{CdnServer.StealBundle}_", cdn.served.Last());
    }

    [Fact]
    public void GameRoot_hands_unity_errors_to_the_log_gate_which_stops_logging_after_100_consecutive_frames()
    {
        using var cdn = new CdnServer();
        BootScene.Boot(cdn.QueryUrl);
        for (int i = 0; i < 100; i++) { Debug.LogError("error"); PlayerLoop.RunFrame(); }
        Assert.True(Debug.unityLogger.logEnabled);
        Debug.LogError("error");
        Assert.False(Debug.unityLogger.logEnabled);
    }

    [Fact]
    public void In_profile_mode_the_profile_window_opens_with_its_buttons_and_the_profile_lua_packs_load()
    {
        using var cdn = new CdnServer();
        var root = BootScene.Boot(cdn.QueryUrl, useProfile: true);
        Assert.Equal("[GameRoot] load complete: True", BootScene.RunUntilLoaded(600));
        lock (cdn.served) Assert.Contains($"GET /cdn/lzmas/profile/lua_login_brotli_{CdnServer.Version} 200", cdn.served);
        var panel = root.transform.Find("ProfileWindow/BackGround/Panel");
        Assert.False(panel.parent.gameObject.activeSelf);
        Assert.Equal("生成分析报告", panel.Find("GenerateReportsBtn").GetComponentInChildren<Text>(true).text);
        // StartGame started the auto-open FPS profile, whose button follows the templates, ErrorLog and LuaProfile's.
        Assert.Equal("结束FpsProfile", panel.GetChild(8).GetComponentInChildren<Text>(true).text);
    }

    [Fact]
    public void Statistics_on_GameRoot_draws_the_lua_memory_label_once_loaded()
    {
        using var cdn = new CdnServer();
        BootScene.Boot(cdn.QueryUrl).gameObject.AddComponent<Nirvana.Statistics>();
        Assert.Equal("[GameRoot] load complete: True", BootScene.RunUntilLoaded(600));
        PlayerLoop.RunFrame();
        var drawn = UnityEngine.Rendering.FrameLog.current.entries;
        Assert.Matches(@"^GUI\.Label\(\(x:0\.00, y:.*\), lua: [0-9.]+MB\)$", drawn.Single(e => e.Contains("lua: ")));
        Assert.Contains(drawn, e => e.StartsWith("GUI.Button(") && e.EndsWith(", Lua GC)"));
    }
}
