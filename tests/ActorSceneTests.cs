// Actor rendering once its assets are ready, scene mesh streaming and rich-text pieces.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Cdn;
using Nirvana;
using SrpEngine;
using SrpEngine.Modules;
using SrpEngine.WebGL;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ActorSceneTests : PlayerTest
{
    /// <summary>
    /// Filled by the constructor and written back by Dispose, but only when Start ran.
    /// </summary>
    readonly Dictionary<FieldInfo, object> statics = new Dictionary<FieldInfo, object>();
    /// <summary>
    /// The loader interface and base resource in place before the test; Dispose writes them back
    /// when Start ran.
    /// </summary>
    readonly IWebGLLoad webglLoad = WebGLLoadUtility.iWebglLoad;
    readonly WebGLBaseRes baseRes = WebGLBundleCache.baseRes;
    /// <summary>
    /// Set only by Start; Dispose uses it to tell whether Start ran and so whether loads, pools,
    /// manifest entries and saved statics need undoing.
    /// </summary>
    CdnServer cdn;
    (string name, string assets)[] bundles;
    /// <summary>
    /// The string pool's list as Start built it; tests call IndexOf on it to get the ids they write
    /// into their buffers.
    /// </summary>
    List<string> strings;

    /// <summary>
    /// Saves every static field of the five types, public or not, that can be reassigned; const and
    /// readonly fields are skipped because they keep their value anyway.
    /// </summary>
    public ActorSceneTests()
    {
        foreach (var type in new[] { typeof(StringPool), typeof(WebGLDatabase), typeof(MaterialDatas), typeof(WebGLUpdateUrl), typeof(SceneOptimizeMgr) })
            foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (!f.IsLiteral && !f.IsInitOnly) statics[f] = f.GetValue(null);
    }

    /// <summary>
    /// DestroyNewObjects runs first; the teardown of loads, pools and manifest entries runs only
    /// when Start set cdn, and the saved statics are written back last, after the pools have
    /// stopped.
    /// </summary>
    public override void Dispose()
    {
        DestroyNewObjects();
        if (cdn != null)
        {
            cdn.Dispose();
            MaterialDatas.OnGameStop();
            MaterialPools.Instance.OnGameStop(); TexturePools.Instance.OnGameStop(); MeshPools.Instance.OnGameStop(); SceneMeshPools.Instance.OnGameStop();
            Shared.StopLoads();
            WebGLLoadUtility.iWebglLoad = webglLoad;
            WebGLBundleCache.baseRes = baseRes;
            // Removes only the manifest entries Start added, by bundle name, leaving any others in
            // place.
            foreach (var (name, _) in bundles) WebGLAssetBundleManifest.abMd5Dic.Remove(name);
            foreach (var s in statics) s.Key.SetValue(null, s.Value);
        }
        base.Dispose();
    }

    // The modules GameRoot starts, in asset-bundle mode, downloading from the CDN; the string pool holds the
    // bundles' names and md5s, then `names`; the manifest lists each bundle with one asset.
    void Start((string name, string assets)[] bundles, params string[] names)
    {
        this.bundles = bundles;
        cdn = new CdnServer(bundles);
        SystemInfos.SetIsAssetBundle(true);
        Shared.StartLoads(cdn);
        MaterialPools.Instance.OnGameStop(); MaterialPools.Instance.Initialize();
        TexturePools.Instance.OnGameStop(); TexturePools.Instance.Initialize();
        MeshPools.Instance.OnGameStop(); MeshPools.Instance.Initialize();
        SceneMeshPools.Instance.OnGameStop(); SceneMeshPools.Instance.Initialize();
        var setting = ScriptableObject.CreateInstance<WebGLStringPoolSetting>();
        // Each bundle adds two strings, its name and the md5 of its asset text, so with two
        // bundles the names passed in start at index 4.
        foreach (var (name, assets) in bundles) setting.strings.AddRange(new[] { name, CdnServer.Md5(Encoding.UTF8.GetBytes(assets)) });
        setting.strings.AddRange(names);
        StringPool.ReadDataInSo(setting);
        strings = setting.strings;
        // md5StrId is the name's index plus one, which is the md5 string added right after it;
        // size is the UTF-8 byte count of the asset text, 21 for "hero_d.png:Texture2D\n".
        foreach (var (name, assets) in bundles)
            WebGLAssetBundleManifest.abMd5Dic[name] = new WebGLAssetBundleManifest.AssetBundleItem
                { md5StrId = strings.IndexOf(name) + 1, size = Encoding.UTF8.GetByteCount(assets), assetCount = 1 };
    }

    // Frames with the loader's and GameRoot's module updates, until done or 10 s pass.
    static void RunUntil(Func<bool> done) => Shared.RunUntil(done, () =>
    {
        SRPTime.Update();
        WebGLLoadUtility.Update(); WebGLLoadCache.Update(); WebGLBundleCache.Update(); AssetLoadPools.Update(); WebGLAssetPools.ClearInEveryFrame();
        MaterialPools.Instance.Update(); TexturePools.Instance.Update(); MeshPools.Instance.Update(); SceneMeshPools.Instance.Update();
        SceneOptimizeMgr.OnPipelineMonitorRenderBegin();
    });

    /// <summary>
    /// Returns as a byte array whatever write puts into the writer; BinaryWriter writes ints and
    /// shorts little-endian.
    /// </summary>
    static byte[] Bytes(Action<BinaryWriter> write)
    {
        var ms = new MemoryStream();
        write(new BinaryWriter(ms));
        return ms.ToArray();
    }

    // Int32 count, then {Int32 start, Int32 length} per table (starts counted from the end of this head), the tables.
    static byte[] Tables(params byte[][] tables) => Bytes(w =>
    {
        // With tables of 12 and 4 bytes, the head is 4 + 2 × 8 = 20 bytes holding count 2, then
        // (0, 12) and (12, 4); the first table begins at byte 20 of the buffer.
        w.Write(tables.Length);
        int start = 0;
        foreach (var t in tables) { w.Write(start); w.Write(t.Length); start += t.Length; }
        foreach (var t in tables) w.Write(t);
    });

    [Fact]
    public void ActorRender_ShowsOnceMaterialAttachAndMeshAttachHaveTheirAssets()
    {
        // With the setting's list starting empty, the two bundles and their md5s take indexes 0 to
        // 3, then hero_d.png is 4, hero.asset 5 and _MainTex 6.
        Start(new[] { ("actors/hero_tex", "hero_d.png:Texture2D\n"), ("actors/hero_mesh", "hero.asset:Mesh\n") }, "hero_d.png", "hero.asset", "_MainTex");
        var db = Bytes(w =>
        {
            // A count, then for each asset its guid, its bundle's string index and its asset's
            // string index: guid 101 maps to (0, 4) and guid 102 to (2, 5).
            w.Write(2);
            w.Write(101); w.Write(strings.IndexOf("actors/hero_tex")); w.Write(strings.IndexOf("hero_d.png"));
            w.Write(102); w.Write(strings.IndexOf("actors/hero_mesh")); w.Write(strings.IndexOf("hero.asset"));
        });
        WebGLDatabase.ReadDataInBuffer(db, 0, db.Length);
        // One shader "YY/Actor" and material 1 of it with one texture, _MainTex = guid 101.
        var mats = Tables(
            Bytes(w => { w.Write(1); w.Write((short)8); w.Write(Encoding.UTF8.GetBytes("_MainTex")); w.Write(strings.IndexOf("_MainTex")); }),
            Bytes(w => w.Write(0)),
            Bytes(w => { w.Write(1); w.Write((short)0); }),
            Bytes(w => { w.Write(1); w.Write((short)0); w.Write((ushort)101); w.Write((ushort)0); }),
            Bytes(w => { w.Write(1); w.Write((short)0); }),
            Bytes(w => { w.Write(1); w.Write((short)8); w.Write(Encoding.UTF8.GetBytes("YY/Actor")); w.Write((short)0); }),
            Bytes(w => { w.Write(2); for (int i = 0; i < 2; i++) { w.Write((short)0); w.Write((short)0); w.Write((short)0); w.Write((short)2000); w.Write((byte)i); } w.Write((ushort)0); }));
        MaterialDatas.ReadDataInBuffer(mats, 0, mats.Length);
        // The bundle's text names one material asset; Unload(false) after Initialize drops the
        // bundle but not what was already loaded from it.
        var shaderBundle = AssetBundle.LoadFromMemory(Encoding.UTF8.GetBytes("yy_actor.mat:Material"));
        MaterialDatas.Initialize(shaderBundle);
        shaderBundle.Unload(false);

        var actor = new GameObject("Hero");
        // The actor stays inactive while its components are wired, so they are enabled only once
        // every field below is set.
        actor.SetActive(false);
        var body = new GameObject("Body");
        body.transform.SetParent(actor.transform, false);
        var filter = body.AddComponent<MeshFilter>();
        var renderer = body.AddComponent<MeshRenderer>();
        var materialAttach = actor.AddComponent<MaterialAttach>();
        materialAttach.materials = new[] { new MaterialAttach.MaterialItem { materialId = 1, isAutoEnable = false } };
        materialAttach.CreateSharedMaterials();   // as PrefabPools does for a loaded prefab
        var meshAttach = actor.AddComponent<MeshAttach>();
        // guidStrId 102 is the mesh's guid in the database written above.
        meshAttach.meshs = new[] { new MeshAttach.MeshItem { renderer = renderer, guidStrId = 102 } };
        var render = actor.AddComponent<ActorRender>();
        render.renderList.Add(new ActorRender.RenderItem { renderer = renderer, pbrMaterialId = 1 });
        render.materialAttach = materialAttach;
        render.meshAttach = meshAttach;
        actor.SetActive(true);
        // After one frame nothing has loaded: the renderer is forced off and the mesh filter is
        // still empty.
        PlayerLoop.RunFrame();
        Assert.True(renderer.forceRenderingOff);
        Assert.False(render.IsMatAndMeshReady());
        Assert.Null(filter.sharedMesh);

        // Rendering comes back on only once both attaches have their assets; the mesh and texture
        // then carry their asset names without the extensions.
        RunUntil(() => !renderer.forceRenderingOff);
        Assert.True(render.IsMatAndMeshReady());
        Assert.Equal("hero", filter.sharedMesh.name);
        Assert.Same(materialAttach.materials[0].material, renderer.sharedMaterial);
        Assert.Equal("hero_d", renderer.sharedMaterial.GetTexture("_MainTex").name);

        // Gray and the circle mask draw with a clone; without the mask it has the shared queue again.
        var shared = renderer.sharedMaterial;
        render.SetIsGray(true);
        render.SetIsCircleMask(true);
        // With the circle mask on, the clone draws at queue 3000.
        Assert.Equal(3000, renderer.sharedMaterial.renderQueue);
        render.SetIsCircleMask(false);
        Assert.NotSame(shared, renderer.sharedMaterial);
        // Gray is still on, so a clone is still drawn, now back at the shared material's queue.
        Assert.Equal(shared.renderQueue, renderer.sharedMaterial.renderQueue);
        // Leaving the children out of the helper's scope gives them back their shared material.
        YYPostEffectHelper.Get(actor, false);
        Assert.Same(shared, renderer.sharedMaterial);
        render.ClearAllPostEffect();

        // A second trigger keeps the material's textures after the first lets go; the last one releases them.
        int count = MaterialPools.Instance.GetMaterialCount();
        materialAttach.EnableMaterial(renderer.sharedMaterial, MaterialAttach.EnableTriggerFlag.SRPEffect, false);
        materialAttach.DisableMaterial(renderer.sharedMaterial, MaterialAttach.EnableTriggerFlag.LOD);
        Assert.Equal(count, MaterialPools.Instance.GetMaterialCount());
        materialAttach.DisableMaterial(renderer.sharedMaterial, MaterialAttach.EnableTriggerFlag.SRPEffect);
        Assert.Equal(count - 1, MaterialPools.Instance.GetMaterialCount());
    }

    [Fact]
    public void ActorRenderFade_StartedFromAFadeOutCallbackPlaysToItsEnd()
    {
        // An empty render list, so only the timing and the callbacks are exercised.
        var fade = new ActorRenderFadeEffect(new List<ActorRender.RenderItem>());
        bool done = false;
        // The fade-out's callback starts a 0.01 s fade-in on the same effect; done is set only
        // when that nested fade completes.
        fade.PlayEffect(false, 0.01f, () => fade.PlayEffect(true, 0.01f, () => done = true));
        // At most 10 frames, each running the player loop and then the effect's update.
        for (int i = 0; i < 10 && !done; i++)
        {
            PlayerLoop.RunFrame();
            fade.UpdateEffect();
        }
        Assert.True(done);
    }

    [Fact]
    public void SceneOptimize_StreamsAMeshFromItsBundleIntoTheMeshFilter()
    {
        // One bundle, whose mesh is named 1_42, matching size type 1 and mesh id 42 set below.
        Start(new[] { ("town/scenemeshs/1_42", "1_42.asset:Mesh\n") });
        // The camera sits at the origin, and the rock is placed 10 units along z from it.
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        var main = new GameObject("Main");
        main.SetActive(false);
        var models = new GameObject("Models");
        models.transform.SetParent(main.transform, false);
        var rock = new GameObject("Rock");
        rock.transform.SetParent(models.transform, false);
        rock.transform.position = new Vector3(0, 0, 10);
        var filter = rock.AddComponent<MeshFilter>();
        // A baked mesh that the streaming clears at once, as the null check right after
        // StartLoadUnityMeshs shows.
        filter.sharedMesh = new Mesh { name = "Baked" };
        var renderer = rock.AddComponent<MeshRenderer>();
        var optimize = main.AddComponent<SceneOptimize>();
        optimize.cullingDisTypes = new[] { SceneOptimize.CameraCullingDisType.Cull30, SceneOptimize.CameraCullingDisType.Cull30 };
        optimize.meshSizeTypes = new[] { 1 };
        optimize.meshIds = new[] { 42 };
        optimize.skyboxData = new SceneOptimize.SkyboxData();
        main.SetActive(true);

        // null tells a callback that never ran apart from one that reported false; Assert.False
        // also fails on null, so the callback must have run before StartLoadUnityMeshs returned.
        bool? complete = null;
        SceneOptimizeMgr.StartLoadUnityMeshs("town_main", ok => complete = ok);
        Assert.Null(filter.sharedMesh);
        // Only the meshes are set up here: materials, sky box and light maps report failure.
        Assert.False(complete);

        RunUntil(() => filter.sharedMesh != null);
        Assert.Equal("1_42", filter.sharedMesh.name);
        // Once the mesh is in, the renderer is no longer forced off.
        Assert.False(renderer.forceRenderingOff);
    }

    [Fact]
    public void RichTextGroup2_SplitsALongTextIntoPiecesThatFitTheRow()
    {
        var prefab = new GameObject("Prefab", typeof(RectTransform)).AddComponent<Text>();
        prefab.font = new Font();
        prefab.fontSize = 20;   // 10 units a Latin character
        var go = new GameObject("Rich", typeof(RectTransform));
        var flow = go.AddComponent<FlowLayoutGroup2>();
        // Rows are 100 units wide, set by name in the private field.
        Shared.SetField(flow, "workingRowWidth", 100f);
        var group = go.AddComponent<RichTextGroup2>();
        Shared.SetField(group, "textPrefab", prefab);

        group.AddText("<b>abcdefghijkl\nxy</b>");

        var pieces = Enumerable.Range(0, go.transform.childCount).Select(i => go.transform.GetChild(i).gameObject).ToList();
        // From "abcdefghijkl\nxy": two pieces for the first line, a spacer for the new line, then
        // xy.
        Assert.Equal(new[] { "RichTextItem", "RichTextItem", "RichTextNewLine", "RichTextItem" }, pieces.Select(p => p.name));
        // Each piece carries its own <b> and </b>, so every piece's tags stay balanced; Where(t =>
        // t) drops the spacer, which has no Text, through Unity's bool conversion.
        Assert.Equal(new[] { "<b>abcdefghi</b>", "<b>jkl</b>", "<b>xy</b>" }, pieces.Select(p => p.GetComponent<Text>()).Where(t => t).Select(t => t.text));
        // The spacer fills what "jkl" leaves of its row, so it does not wrap into a blank row.
        Assert.Equal(70f - 0.001f, pieces[2].GetComponent<LayoutElement>().preferredWidth, 3);

        group.Clear();
        // With no pool set, Clear leaves no children behind.
        Assert.Equal(0, go.transform.childCount);

        // After an object and a new line, text is measured against a whole row again.
        var icon = new GameObject("Icon", typeof(RectTransform));
        // The icon takes 60 of the 100 units, so "abcde" at 50 units would not fit beside it; the
        // children end up as icon, new line, text.
        icon.GetComponent<RectTransform>().sizeDelta = new Vector2(60f, 20f);
        group.AddObject(icon);
        group.AddNewLine();
        group.AddText("abcde");
        Assert.Equal("abcde", go.transform.GetChild(2).GetComponent<Text>().text);
        group.Clear();

        // With a pool the spacer is reused, with its one layout element set to the new width.
        RichTextGroup2.SetPool(new GameObject("Pool").transform, null);
        group.AddText("a\nb");
        // The children are a, the spacer for the new line, then b, which makes the spacer child 1.
        var spacer = go.transform.GetChild(1).gameObject;
        group.Clear();
        group.AddText("a\nb");
        Assert.Same(spacer, go.transform.GetChild(1).gameObject);
        // Reusing the spacer adds no second LayoutElement.
        Assert.Single(spacer.GetComponents<LayoutElement>());

        // A piece pooled by a group with another prefab takes this group's style and colour.
        group.Clear();
        var other = new GameObject("Other", typeof(RectTransform));
        other.AddComponent<FlowLayoutGroup2>();
        var boldPrefab = new GameObject("BoldPrefab", typeof(RectTransform)).AddComponent<Text>();
        boldPrefab.font = prefab.font;
        boldPrefab.fontStyle = FontStyle.Bold;
        boldPrefab.color = Color.green;
        var otherGroup = other.AddComponent<RichTextGroup2>();
        Shared.SetField(otherGroup, "textPrefab", boldPrefab);
        Shared.SetField(other.GetComponent<FlowLayoutGroup2>(), "workingRowWidth", 100f);
        otherGroup.AddText("c");
        var piece = other.transform.GetChild(0).GetComponent<Text>();
        Assert.Equal((FontStyle.Bold, Color.green), (piece.fontStyle, piece.color));
        // Unsets the static pool so that later tests start without one.
        RichTextGroup2.SetPool(null, null);
    }
}
