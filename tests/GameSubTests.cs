// The 002_GPUSkin subfolder jobs: GPU skinning, attached prefabs, emoji text, web audio and the hall socket.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using EmojiTextSpace;
using GPUSkin;
using PCChannelExtra;
using SrpEngine.Modules;
using SrpEngine.WebGL;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Tests that use pools call OnGameStop before Initialize on each pool they need, so every test
/// starts with those pools empty.
/// </summary>
public class GameSubTests : PlayerTest
{
    // Lists stand-in bundles (one `asset:Type` line each) in the manifest and puts them in the bundle cache, as
    // the loader does once they are downloaded.
    static void CacheBundles(params (string name, string assets)[] bundles)
    {
        // The cache is started and the manifest cleared first, so bundles listed by earlier tests
        // do not linger.
        Shared.StartBundleCache();
        WebGLAssetBundleManifest.Clear();
        foreach (var (name, assets) in bundles)
        {
            var bytes = Encoding.UTF8.GetBytes(assets);
            // Size is the byte length of the text and assetCount is its line count. For example,
            // "fire.prefab:GameObject" gives a size of 22 and one asset.
            WebGLAssetBundleManifest.abMd5Dic[name] = new WebGLAssetBundleManifest.AssetBundleItem { size = bytes.Length, assetCount = assets.Split('\n').Length };
            WebGLBundleCache.CacheAssetBundle(name, AssetBundle.LoadFromMemory(bytes));
        }
    }

    // Runs frames (after tick, standing in for GameRoot's module updates) until done or 10 s pass.
    static void RunUntil(Func<bool> done, Action tick) =>
        Shared.RunUntil(done, () => { SRPTime.Update(); WebGLAssetPools.ClearInEveryFrame(); tick(); });

    [Fact]
    public void ActorGPUSkinPlayer_PlaysAnAnimatorStateAndWritesItsPropertyBlocks()
    {
        // Two bundles are cached: one holds the bind-pose and bone textures, the other holds the
        // clip the override controller is expected to receive.
        CacheBundles(("actors/hero_skin", "poses.png:Texture2D\nidle_bone.png:Texture2D"), ("anims/gpuskinanim", "gpuskin_301.anim:AnimationClip"));
        AssetLoadPools.OnGameStop();
        TexturePools.Instance.OnGameStop();
        TexturePools.Instance.Initialize();
        AnimationClipPools.Instance.OnGameStop();
        AnimationClipPools.Instance.Initialize();
        // The base controller has a single "idle" clip and the state machine behaviour. The
        // override controller built on it is what the player swaps in while the actor is active.
        var baseController = new RuntimeAnimatorController { animationClips = new[] { new AnimationClip { name = "idle", length = 1f } } };
        baseController.behaviours.Add(ScriptableObject.CreateInstance<ActorAnimStateMachineBehaviour>());
        var skin = ScriptableObject.CreateInstance<ActorGPUSkinAnimController>();
        skin.bindPosesABName = "actors/hero_skin";
        skin.bindPosesAssetName = "poses.png";
        skin.overrideController = new AnimatorOverrideController(baseController);
        skin.layerControllers = new[] { new ActorGPUSkinAnimLayerController { animClipDatas = new[] { new AnimClipData {
            // The asserts read frameLength 30, size 64x32 and boneCount 24 back from the property
            // block: skinInfo1.x is 24, and skinInfo2's y, z and w are 30, 64 and 1.
            stateName = "idle", abName = "actors/hero_skin", assetName = "idle_bone.png", frameLength = 30, isLooping = true,
            size = new Vector2Int(64, 32), boneCount = 24, nameHash = Animator.StringToHash("Base Layer.idle"), overrideClipNames = new[] { "idle" } } } } };

        var actor = new GameObject("Hero");
        // The actor stays inactive until all of the player's fields are set. The asserts right
        // after activation expect the override controller to be in place and the renderer to be
        // hidden.
        actor.SetActive(false);
        var animator = actor.AddComponent<Animator>();
        animator.runtimeAnimatorController = baseController;
        var renderer = new GameObject("Body").AddComponent<MeshRenderer>();
        renderer.transform.SetParent(actor.transform);
        var skinRenderers = actor.AddComponent<GPUSkinRenderers>();
        skinRenderers.meshRenderers = new[] { renderer };
        skinRenderers.worldToLocalMatrixs = new[] { Matrix4x4.identity };
        var player = actor.AddComponent<ActorGPUSkinPlayer>();
        player.animator = animator;
        player.animController = skin;
        player.skinRenderers = skinRenderers;
        actor.SetActive(true);
        Assert.Same(skin.overrideController, animator.runtimeAnimatorController);
        Assert.True(renderer.forceRenderingOff);

        animator.Play("idle");
        var block = new MaterialPropertyBlock();
        RunUntil(() =>
        {
            // This runs before each read, as at the start of rendering, so the block read back
            // holds what was set since the last poll.
            MaterialPropertyBlocks.OnPipelineMonitorRenderBegin();
            renderer.GetPropertyBlock(block);
            return block.GetTexture(GPUSkinShaderID.boneTexID) != null;
        }, () => { TexturePools.Instance.Update(); AnimationClipPools.Instance.Update(); });

        // The bone texture in the block must be the same instance the texture pool holds, not a
        // copy.
        Assert.Same(TexturePools.Instance.DetectionTexture("actors/hero_skin", "idle_bone.png"), block.GetTexture(GPUSkinShaderID.boneTexID));
        Assert.Same(TexturePools.Instance.DetectionTexture("actors/hero_skin", "poses.png"), block.GetTexture(GPUSkinShaderID.bindPosesTexID));
        Assert.Equal(24f, block.GetVector(GPUSkinShaderID.skinInfo1ID).x);
        var info2 = block.GetVector(GPUSkinShaderID.skinInfo2ID);
        Assert.Equal(new Vector3(30f, 64f, 1f), new Vector3(info2.y, info2.z, info2.w));
        Assert.False(renderer.forceRenderingOff);
        // The override entry for "idle" must be the pooled clip from the second bundle.
        Assert.Same(AnimationClipPools.Instance.pools.DetectionAsset("anims/gpuskinanim", "gpuskin_301.anim"), skin.overrideController["idle"]);

        Assert.True(skin.layerControllers[0].isAnimClipFinish);

        actor.SetActive(false);
        // Deactivating the actor puts the animator back on the base controller it had before.
        Assert.Same(baseController, animator.runtimeAnimatorController);
        // Released with its last reference, the layer is no longer finished.
        Assert.False(skin.layerControllers[0].isAnimClipFinish);
        UnityEngine.Object.DestroyImmediate(actor);
    }

    [Fact]
    public void GameObjectAttach_AttachesAPooledPrefab()
    {
        // The attach below asks for "Effects/Fire" and "Fire", so a successful load shows that
        // these lower-case names are matched despite the difference in case.
        CacheBundles(("effects/fire", "fire.prefab:GameObject"));
        AssetLoadPools.OnGameStop();
        PrefabPools.Instance.OnGameStop();
        PrefabPools.Instance.Initialize();
        GameObjects.OnGameStop();
        GameObjects.Initialize();
        var sword = new GameObject("Sword");
        sword.SetActive(false);
        var attach = sword.AddComponent<Game.GameObjectAttach>();
        attach.BundleName = "Effects/Fire";
        attach.AssetName = "Fire";
        // These are the per-frame updates the attach needs: the scheduler, the prefab pool and the
        // game objects.
        Action tick = () => { SRPScheduler.Instance.Update(); PrefabPools.Instance.Update(); GameObjects.Update(); };
        sword.SetActive(true);
        RunUntil(() => attach.HasLoaded, tick);

        var fire = attach.GetGameObject();
        Assert.NotNull(fire);
        Assert.Same(sword.transform, fire.transform.parent);
        // The attached object is an instance, so TryGetGoPrefab finds its prefab, which is a
        // different object.
        var prefab = GameObjects.TryGetGoPrefab(fire);
        Assert.NotNull(prefab);
        Assert.NotSame(prefab, fire);

        // Deactivating detaches the instance at once, since GetGameObject returns null. The
        // instance leaves the sword's hierarchy only over later frames.
        sword.SetActive(false);
        Assert.Null(attach.GetGameObject());
        RunUntil(() => fire.transform.parent != sword.transform, tick);
        Assert.False(fire.activeInHierarchy);
        sword.SetActive(true);
        RunUntil(() => attach.HasLoaded, tick);
        // Reactivating the sword reuses the same instance rather than creating a new one.
        Assert.Same(fire, attach.GetGameObject());
        UnityEngine.Object.DestroyImmediate(sword);
    }

    [Fact]
    public void EmojiText_LaysOutAnEmojiAndFiresItsButton()
    {
        // The table is tab-separated, with a header and one row. "smile" has x 0.25, y 0.5, w 0.25
        // and h 0.25.
        EmojiText.BuildEmojiLookUp("id\tkey\tcount\tx\ty\tw\th\tflags\n1\tsmile\t1\t0.25\t0.5\t0.25\t0.25\t1\n");
        var cam = new GameObject("UICamera").AddComponent<Camera>();
        cam.orthographic = true;
        // An orthographic size of half the screen height gives one world unit per screen pixel, so
        // the text's local points map straight to screen points.
        cam.orthographicSize = Screen.height / 2f;
        cam.transform.position = new Vector3(0f, 0f, -10f);
        var canvas = new GameObject("Canvas", typeof(RectTransform)).AddComponent<Canvas>();
        canvas.worldCamera = cam;
        var go = new GameObject("Chat", typeof(RectTransform));
        go.transform.SetParent(canvas.transform, false);
        var text = go.AddComponent<EmojiText>();
        text.font = new Font();
        text.fontSize = 20;
        var clicks = new List<Vector2>();
        // The listener is registered for button id 1, which matches the <1> tag in the text below.
        text.AddClickListener((x, y) => clicks.Add(new Vector2(x, y)), 1);

        text.text = "<button><1>[smile]</button>";
        Assert.True(text.HasEmoji());
        Assert.Equal(new Vector2(21f, 21f), text.rectTransform.sizeDelta);
        // The rebuild lays out the emoji, so clicks can be tested against its position.
        text.Rebuild(CanvasUpdate.PreRender);

        Vector2 ToScreen(float x, float y) => cam.WorldToScreenPoint(text.transform.TransformPoint(new Vector3(x, y, 0f)));
        // The local point (50, -10) lies outside the centered 21x21 rect, so it must not fire. The
        // point (10, -10) lies inside it.
        text.OnPointerClick(new PointerEventData(null) { button = PointerEventData.InputButton.Left, pressPosition = ToScreen(50f, -10f) });
        Assert.Empty(clicks);
        var inside = ToScreen(10f, -10f);
        text.OnPointerClick(new PointerEventData(null) { button = PointerEventData.InputButton.Left, pressPosition = inside });
        Assert.Equal(new[] { inside }, clicks);
        UnityEngine.Object.DestroyImmediate(canvas.gameObject);
        UnityEngine.Object.DestroyImmediate(cam.gameObject);
    }

    [Fact]
    public void SocketMsg_TakesHallCommandsAndSaysGoodbye()
    {
        string received = null;
        var sent = new TaskCompletionSource<bool>();
        // SocketMsg connects to ws://localhost:{port}/websocket/{id}.
        var server = Shared.ServeWebSocket("localhost", out int port, async ws =>
        {
            await ws.SendAsync(Encoding.UTF8.GetBytes("{\"cmd\":\"boss_key\",\"show\":1}"), System.Net.WebSockets.WebSocketMessageType.Text, true, CancellationToken.None);
            sent.SetResult(true);
            var buf = new byte[256];
            var r = await ws.ReceiveAsync(buf, CancellationToken.None);
            received = Encoding.UTF8.GetString(buf, 0, r.Count);
            await ws.ReceiveAsync(buf, CancellationToken.None);
        });
        var exceptions = new List<string>();
        // Exceptions logged anywhere while the socket runs are collected, so that an error on the
        // receive path fails the test.
        Application.LogCallback onLog = (c, s, t) => { if (t == LogType.Exception) exceptions.Add(c); };
        Application.logMessageReceived += onLog;

        var msg = SocketMsg.Instance;
        // The arguments are key=value pairs after the executable name. ParseParam reads Port and
        // openID from the port and id entries.
        msg.CommandLineArgs = new[] { "game.exe", "port=" + port, "id=u1", "key=k", "pfkey=p" };
        msg.ParseParam();
        Assert.Equal(port, msg.Port);
        Assert.Equal("u1", msg.openID);
        // InitSocket is private and is invoked through reflection to set up the socket before
        // Connect.
        typeof(SocketMsg).GetMethod("InitSocket", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(msg, null);
        msg.Connect();
        Shared.RunUntil(() => sent.Task.IsCompleted);
        // Twenty frames with 5 ms sleeps give the client time to act on the boss_key command
        // before the exit.
        for (int i = 0; i < 20; i++) { PlayerLoop.RunFrame(); Thread.Sleep(5); }
        msg.GameExit();
        // The wait is bounded at 10 s, so a server that never sees the close cannot hang the test.
        server.Wait(10000);
        Application.logMessageReceived -= onLog;

        Assert.Equal("{\"cmd\":\"game_exit\"}", received);
        Assert.Empty(exceptions);
    }
}
