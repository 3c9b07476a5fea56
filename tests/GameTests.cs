// The 002_GPUSkin top-level jobs: scene culling, the sky dome and snapshot features, the endless list,
// the dropdown's open state, the channel's query URLs, the PC channel's start and the step report.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Json.Analysis;
using SrpEngine;
using SrpEngine.WebGL;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;
using Xunit;
using static Shared;

public class GameTests : PlayerTest
{
    public override void Dispose()
    {
        // The objects each test created are destroyed before the base class restores the shared
        // state.
        DestroyNewObjects();
        base.Dispose();
    }

    /// <summary>
    /// Registers a fresh plat setting under the resource name the agent loads, then reinitialises
    /// the agent so that it picks the setting up. The platform type is set to WebGL_WindowsApp, and
    /// the URLs below expect os=windows.
    /// </summary>
    static void UsePlatSetting(string queryUrl, string channelId)
    {
        var setting = ScriptableObject.CreateInstance<WebGLPlatSetting>();
        setting.queryUrl = queryUrl;
        setting.channelId = channelId;
        setting.platType = WebGLPlatType.WebGL_WindowsApp;
        Resources.Register("WebGLPlatSetting", setting);
        WebGLChannelAgent.Initialize();
    }

    [Fact]
    public void WebGLChannelAgent_BuildsQueryUrlsWithSavedFallbacksFirst()
    {
        // The first URL in this comma-separated list is the query URL, which gets os, plat, pkg,
        // data and device appended. The second is the audit URL, whose {{...}} placeholders are
        // filled in, with speed left empty.
        UsePlatSetting("http://127.0.0.1:9/init-query.php,http://127.0.0.1:9/audit.php?os={{os}}&plat={{plat}}&device={{device}}&speed={{speed}}", "tw01");
        // Clearing the prefs removes any saved fallback URLs, so only the configured query URL
        // comes back.
        PlayerPrefs.DeleteAll();
        string device = ReportMgr.GetDeviceID();
        Assert.Equal(new[] { "http://127.0.0.1:9/init-query.php?os=windows&plat=tw01&pkg=&data=&device=" + device }, WebGLChannelAgent.GetQueryUrls());
        Assert.Equal("http://127.0.0.1:9/audit.php?os=windows&plat=tw01&device=" + device + "&speed=", WebGLChannelAgent.GetAuditQueryUrl());

        // The saved fallback is expected ahead of the configured URL. Each URL is cut at '?' so
        // that only the addresses are compared.
        WebGLChannelAgent.SaveFallbackUrl((JsonArray)JsonConvert.AnalysisJson("[\"http://127.0.0.1:8/q.php\"]"));
        Assert.Equal(new[] { "http://127.0.0.1:8/q.php", "http://127.0.0.1:9/init-query.php" },
            WebGLChannelAgent.GetQueryUrls().Select(u => u.Substring(0, u.IndexOf('?'))));
    }

    // The QQ hall channel's start through the PC platform and the Windows stand-ins: the window takes 70% of the screen.
    [Fact]
    public void PCPlatform_QQHallChannelSizesTheWindowFromTheScreen()
    {
        // Channel id wcs selects the QQ hall start. 1344x756 is 70% of a 1920x1080 screen.
        UsePlatSetting("http://127.0.0.1:9/init-query.php", "wcs");
        int width = Screen.width, height = Screen.height;
        PCPlatform.Instance.InitPCChannel();
        Assert.Equal((1344, 756), (Screen.width, Screen.height));
        // The original resolution is restored for the tests that follow.
        Screen.SetResolution(width, height, false);
    }

    [Fact]
    public void ReportMgr_PostsAStepLineToTheReportUrl()
    {
        string url = $"http://127.0.0.1:{Shared.FreePort()}/";
        var posted = new List<string>();
        using var listener = new HttpListener();
        listener.Prefixes.Add(url);
        listener.Start();
        Task.Run(async () =>
        {
            var ctx = await listener.GetContextAsync();
            // Method and body are stored as one string under the lock, since the handler runs on a
            // pool thread.
            using (var reader = new StreamReader(ctx.Request.InputStream)) lock (posted) posted.Add(ctx.Request.HttpMethod + " " + reader.ReadToEnd());
            ctx.Response.Close();
        });
        UsePlatSetting("http://127.0.0.1:9/init-query.php", "dev");
        // The query answer the loader hands over through GameRoot; ReportMgr keeps it once read.
        typeof(ReportMgr).GetField("queryTab", BindingFlags.NonPublic | BindingFlags.Static)
            .SetValue(null, JsonConvert.AnalysisJson("{\"param_list\":{\"report_url\":\"" + url + "report\",\"agent_id\":\"a7\"}}"));

        // One tab-separated line is posted. The checks expect "POST 12" in field 0, then wc05, cn
        // and a7 in fields 1 to 3, 9000 in field 10 and the device id in field 13.
        ReportMgr.Step((int)ReportSysType.LoadQueryUrlSucc);
        RunUntil(() => { lock (posted) return posted.Count > 0; });

        var fields = posted.Single().Split('\t');
        Assert.Equal("POST 12", fields[0]);
        Assert.Equal(new[] { "wc05", "cn", "a7" }, fields.Skip(1).Take(3));
        Assert.Equal("9000", fields[10]);
        Assert.Equal(ReportMgr.GetDeviceID(), fields[13]);
        // The static queryTab is cleared, so later tests do not read this answer.
        typeof(ReportMgr).GetField("queryTab", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    [Fact]
    public void DropdownEx_ShowsItsObjectsWhileTheListIsOpenAndHidesThemWhenItCloses()
    {
        var go = new GameObject("Dropdown", typeof(RectTransform));
        var template = new GameObject("Template", typeof(RectTransform));
        template.transform.SetParent(go.transform, false);
        template.SetActive(false);
        var arrowUp = new GameObject("ArrowUp");
        arrowUp.SetActive(false);
        var dropdown = go.AddComponent<DropdownEx>();
        dropdown.template = template.GetComponent<RectTransform>();
        dropdown.activeGameObject = new[] { arrowUp };
        var states = new List<bool>();
        dropdown.AddListChangeListener(states.Add);

        // The click opens the list and shows the objects in activeGameObject. Hide closes it, and
        // after one frame the "Dropdown List" object is gone and the arrow is hidden.
        dropdown.OnPointerClick(null);
        Assert.True(arrowUp.activeSelf);
        dropdown.Hide();
        PlayerLoop.RunFrame();
        Assert.False(arrowUp.activeSelf);
        Assert.Null(go.transform.Find("Dropdown List"));
        dropdown.Show();
        // Each change is reported once: open, close, then open again.
        Assert.Equal(new[] { true, false, true }, states);
    }

    [Fact]
    public void LoopScrollView_RecyclesTheTopCellToTheBottom()
    {
        var go = new GameObject("List", typeof(RectTransform));
        // The list stays inactive until the viewport, content, cell prefab and loop root are set.
        go.SetActive(false);
        var scroll = go.AddComponent<ScrollRect>();
        scroll.viewport = new GameObject("Viewport", typeof(RectTransform)).GetComponent<RectTransform>();
        scroll.viewport.SetParent(go.transform, false);
        // The viewport is 550 high and the cells are 100 high. For these sizes the asserts expect
        // ten cells and a moveDistance of 450.
        scroll.viewport.sizeDelta = new Vector2(100, 550);
        // Content and the cells' root as a prefab lays them out: anchored at the top left.
        RectTransform TopLeft(string name, Transform parent)
        {
            var rect = new GameObject(name, typeof(RectTransform)).GetComponent<RectTransform>();
            rect.SetParent(parent, false);
            rect.anchorMin = rect.anchorMax = rect.pivot = new Vector2(0, 1);
            rect.anchoredPosition = Vector2.zero;
            return rect;
        }
        scroll.content = TopLeft("Content", scroll.viewport);
        var loopRoot = TopLeft("LoopRoot", scroll.content);
        var cell = new GameObject("Cell", typeof(RectTransform));
        cell.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 100);
        var list = go.AddComponent<LoopScrollView>();
        list.isVertical = true;
        list.childItemPrefab = cell;
        list.loopRoot = loopRoot.gameObject;
        go.SetActive(true);
        Assert.Equal(10, list.childCount);
        Assert.Equal(450f, list.moveDistance);

        var flushed = new List<(GameObject, int)>();
        list.flushAction = (item, index) => flushed.Add((item, index));
        var top = list.goLinkedList.First.Value;
        // Scrolling up 420 takes the top cell out of view. It is moved to the bottom and flushed
        // with index 10, the first index after the ten existing cells, and firstGoIndex becomes 1.
        scroll.content.anchoredPosition = new Vector2(0, 420);
        PlayerLoop.RunFrame();

        Assert.Equal(new[] { (top, 10) }, flushed);
        Assert.Same(top, list.goLinkedList.Last.Value);
        Assert.Equal(1, list.firstGoIndex);
    }

    [Fact]
    public void SceneOptimize_HidesModelsBeyondTheirCullingDistance()
    {
        var cam = new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        var main = new GameObject("Main");
        main.SetActive(false);
        var models = new GameObject("Models");
        models.transform.SetParent(main.transform, false);
        MeshRenderer Model(string name, float z)
        {
            var model = new GameObject(name);
            model.transform.SetParent(models.transform, false);
            model.transform.position = new Vector3(0, 0, z);
            model.AddComponent<MeshFilter>();
            return model.AddComponent<MeshRenderer>();
        }
        var near = Model("Near", 10);
        var far = Model("Far", 200);
        var optimize = main.AddComponent<SceneOptimize>();
        // One entry for each object and each of its renderers; Cull30 hides beyond 70 units.
        optimize.cullingDisTypes = Enumerable.Repeat(SceneOptimize.CameraCullingDisType.Cull30, 4).ToArray();
        main.SetActive(true);
        // The camera is at the origin, so Near is 10 units away and Far is 200 units away, beyond
        // the 70-unit limit. Far is expected hidden and moved to the Invisible layer.
        PlayerLoop.RunFrames(2);

        Assert.False(near.forceRenderingOff);
        Assert.Equal(GameLayers.Default, near.gameObject.layer);
        Assert.True(far.forceRenderingOff);
        Assert.Equal(GameLayers.Invisible, far.gameObject.layer);

        // At z 180 the distances swap: Near is 170 away and must hide, while Far is 20 away and
        // must show.
        cam.transform.position = new Vector3(0, 0, 180);
        PlayerLoop.RunFrames(2);
        Assert.True(near.forceRenderingOff);
        Assert.False(far.forceRenderingOff);

        PlayerLoop.RunFrames(6); // the camera stands still
        // Near is 170 away, past 70 but within three times 70, and is expected to render again
        // after the factor is set to 3.
        SceneOptimizeMgr.SetCullDistanceFactor(3f);
        PlayerLoop.RunFrames(4);
        Assert.False(near.forceRenderingOff);
    }

    [Fact]
    public void BackgroundDome_IsDrawnAsTheSkybox()
    {
        // Build sets up the render pipeline scene and its main camera.
        PipelineScene.Build();
        var dome = new GameObject("SkyDome");
        dome.AddComponent<MeshFilter>().sharedMesh = new Mesh { name = "DomeMesh" };
        var go = new GameObject("Background");
        go.SetActive(false);
        var background = go.AddComponent<BackgroundDome>();
        background.SkyDome = dome;
        background.Shader = Shader.Find("YY/Skybox");
        background.texture = new Texture2D(4, 4) { name = "Sky" };
        go.SetActive(true);
        // The log is cleared, so the last frame holds only what this frame drew.
        FrameLog.Clear();
        PlayerLoop.RunFrame();

        var entries = FrameLog.frames.Last().entries;
        // The dome mesh must be drawn by the command right after the DrawSkybox command buffer,
        // and no DrawSkybox call may appear.
        int at = entries.FindIndex(e => e.StartsWith("ExecuteCommandBuffer(DrawSkybox)"));
        Assert.True(at >= 0);
        Assert.StartsWith("  DrawMesh(DomeMesh", entries[at + 1]);
        Assert.DoesNotContain(entries, e => e.StartsWith("DrawSkybox("));
        // The texture given to the component must end up as the material's main texture.
        Assert.Same(background.texture, background.GetMaterial().mainTexture);
    }

    [Fact]
    public void CameraSnapshot_BlursTheFrameIntoItsTextureAndHandsItOver()
    {
        PipelineScene.Build();
        PlayerLoop.RunFrame();
        var snapshot = PipelineScene.mainCamera.gameObject.AddComponent<CameraSnapshot>();
        // The asserts expect the blur on the first frame with no shot yet, then the shot handed
        // over and the main camera disabled on the second.
        snapshot.stopRenderTime = 2;
        Texture shot = null;
        snapshot.SnapShot(t => shot = t);
        FrameLog.Clear();
        PlayerLoop.RunFrame();
        Assert.Null(shot);
        Assert.Contains(FrameLog.All, e => e.Contains("Blit") && e.Contains("CameraSnapshot"));

        PlayerLoop.RunFrame();
        Assert.Equal("CameraSnapshot", shot.name);
        Assert.False(PipelineScene.mainCamera.enabled);
    }
}
