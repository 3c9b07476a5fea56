// The engine's part for rendering: what the project's pipeline asset, the scene's cameras, light and renderers
// would be in a Unity player. Build() makes them; the player loop then renders them through the pipeline.
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using SrpEngine;
using SrpEngine.Components.Control;
using UnityEngine;
using UnityEngine.Rendering;

/// <summary>
/// Holds the rendering scene. Build must run before the player loop renders, since it sets the
/// active pipeline asset and creates the cameras, light and renderers that the loop draws.
/// </summary>
public static class PipelineScene
{
    /// <summary>
    /// Set by Build. Each of its settings objects comes from Make, so their nested serializable
    /// fields are already objects.
    /// </summary>
    public static CaldadexRenderPipelineAsset asset;
    public static Camera mainCamera;

    public static void Build()
    {
        // Because Make fills class fields, the lines below can write into builtinShaders,
        // postShaders, featureMaterials or cullingSetting.hiz without creating those objects
        // first.
        asset = Make<CaldadexRenderPipelineAsset>();
        asset.builtinResources = Make<PipelineResources>();
        asset.featuresSetting = Make<FeaturesSettings>();
        asset.terrainSetting = Make<TerrainSetting>();
        asset.clusterSetting = Make<ClusterSetting>();
        asset.cullingSetting = Make<SrpEngine.Culling.CullingSetting>();
        asset.modulesSetting = Make<SrpEngine.Modules.ModulesSetting>();
        asset.lodSetting = Make<LodSetting>();
        asset.optimizeSetting = Make<PipelineOptimizeSetting>();
        asset.srpFeaturesSetting = Make<SrpFeaturesProfile>();
        // The editor's "add component" fills typeFeatureFullName from the component's menu attribute.
        foreach (var type in typeof(SrpFeaturesComponent).Assembly.GetTypes())
            if (type.GetCustomAttribute<SrpFeaturesComponentMenu>() is SrpFeaturesComponentMenu menu && typeof(SrpFeaturesComponent).IsAssignableFrom(type))
            {
                // One component is made for each type that both carries the menu attribute and
                // derives from SrpFeaturesComponent. It is filled through Make like the assets.
                var component = (SrpFeaturesComponent)Make(type);
                component.typeFeatureFullName = menu.typeFeature.FullName;
                asset.srpFeaturesSetting.components.Add(component);
            }
        var resources = asset.builtinResources;
        resources.builtinShaders.blit = Shader.Find("Hidden/SrpEngine/Blit");
        resources.builtinShaders.copyDepthCS = new ComputeShader { name = "CopyDepth" };
        resources.postShaders.uber = Shader.Find("Hidden/SrpEngine/Uber");
        resources.postShaders.bloom = Shader.Find("Hidden/SrpEngine/Bloom");
        resources.featureMaterials.bloom = new Material(Shader.Find("Hidden/SrpEngine/BloomFeature"));
        resources.featureMaterials.blur = new Material(Shader.Find("Hidden/SrpEngine/Blur"));
        resources.featureMaterials.ssao = new Material(Shader.Find("Hidden/SrpEngine/SSAO"));
        resources.featureMaterials.lensFlare = new Material(Shader.Find("Hidden/SrpEngine/LensFlare"));
        asset.cullingSetting.hiz.genHizMipmap = Shader.Find("Hidden/SrpEngine/GenHizMipmap");
        asset.cullingSetting.hiz.genHizMipmapCS = new ComputeShader { name = "GenHizMipmap" };
        asset.shadow.isSupportShadow = true;
        asset.shadow.screenShadowShader = Shader.Find("Hidden/SrpEngine/ScreenShadow");
        asset.postProcessing.scenePostProcessing = PipelinePostProcessingSetting.PostProcessingFlag.Bloom;
        // Makes this asset the active pipeline that the player loop renders through.
        GraphicsSettings.renderPipelineAsset = asset;

        // The cameras split on layer 5. The main camera culls every layer but 5 (mask ~(1 << 5))
        // and clears to the skybox. The UI camera at depth 10 draws after it, sees only layer 5,
        // and clears depth alone, so the scene's colour stays under the UI.
        mainCamera = NewCamera("Main Camera", "MainCamera", 0, ~(1 << 5), CameraClearFlags.Skybox);
        mainCamera.transform.position = new Vector3(0, 3, -10);
        NewCamera("UICamera", "UICamera", 10, 1 << 5, CameraClearFlags.Depth);

        var sun = new GameObject("Directional Light").AddComponent<Light>();
        sun.type = LightType.Directional;
        sun.shadows = LightShadows.Soft;
        sun.transform.rotation = Quaternion.Euler(50, -30, 0);

        var lit = new Material(Shader.Find("SrpEngine/PBRLit")) { name = "Lit" };
        // Queue 3000 puts the glass in Unity's transparent range, which is drawn after the opaque
        // lit boxes.
        var glass = new Material(Shader.Find("SrpEngine/Transparent")) { name = "Glass", renderQueue = 3000 };
        NewRenderer("Ground", new Vector3(0, -1, 0), new Vector3(20, 0.2f, 20), lit);
        NewRenderer("Box", new Vector3(-2, 0, 0), Vector3.one, lit);
        NewRenderer("Pillar", new Vector3(2, 1, 1), new Vector3(1, 3, 1), lit);
        // The window casts no shadow; the other three renderers keep the default.
        NewRenderer("Window", new Vector3(0, 1, -2), new Vector3(2, 2, 0.1f), glass).shadowCastingMode = ShadowCastingMode.Off;
    }

    /// <summary>
    /// Creates a tagged GameObject with a Camera. Lower depth renders first, so the camera with
    /// depth 0 draws before the one with depth 10.
    /// </summary>
    public static Camera NewCamera(string name, string tag, float depth, int cullingMask, CameraClearFlags clearFlags)
    {
        var go = new GameObject(name) { tag = tag };
        var camera = go.AddComponent<Camera>();
        camera.depth = depth;
        camera.cullingMask = cullingMask;
        camera.clearFlags = clearFlags;
        return camera;
    }

    /// <summary>
    /// Every renderer shares one cube mesh, created on first use and kept in s_cube. Position and
    /// scale shape it: Ground becomes a 20 x 0.2 x 20 slab centred at y = -1.
    /// </summary>
    public static MeshRenderer NewRenderer(string name, Vector3 position, Vector3 scale, Material material)
    {
        var go = new GameObject(name);
        go.transform.position = position;
        go.transform.localScale = scale;
        go.AddComponent<MeshFilter>().sharedMesh = s_cube ??= NewCube();
        var renderer = go.AddComponent<MeshRenderer>();
        renderer.sharedMaterial = material;
        return renderer;
    }

    static Mesh s_cube;
    /// <summary>
    /// Builds a unit cube centred on the origin, with eight shared corners and twelve triangles,
    /// two per face. Only positions and triangles are set.
    /// </summary>
    static Mesh NewCube()
    {
        var mesh = new Mesh { name = "Cube" };
        var v = new Vector3[8];
        // The bits of i pick the corner: bit 0 gives x, bit 1 gives y and bit 2 gives z, with 0
        // mapped to -0.5 and 1 to 0.5. For example, i = 5 (binary 101) gives (0.5, -0.5, 0.5).
        for (int i = 0; i < 8; i++) v[i] = new Vector3((i & 1) - 0.5f, ((i >> 1) & 1) - 0.5f, ((i >> 2) & 1) - 0.5f);
        mesh.vertices = v;
        // Faces come in pairs of triangles: z = -0.5 (corners 0 to 3), z = 0.5 (4 to 7), y = -0.5,
        // y = 0.5, x = -0.5, then x = 0.5.
        mesh.triangles = new[] { 0, 2, 1, 1, 2, 3, 4, 5, 6, 5, 7, 6, 0, 1, 4, 1, 5, 4, 2, 6, 3, 3, 6, 7, 0, 4, 2, 2, 4, 6, 1, 3, 5, 3, 7, 5 };
        return mesh;
    }

    static T Make<T>() where T : ScriptableObject => (T)Make(typeof(T));

    // Unity's serializer gives an asset every [Serializable] field as an object, never null; CreateInstance here does not.
    static ScriptableObject Make(Type type)
    {
        var so = ScriptableObject.CreateInstance(type);
        Fill(so);
        return so;
    }

    /// <summary>
    /// Walks the public and private instance fields and gives each null field a new object, so
    /// settings reached through nested fields can be written without null checks.
    /// </summary>
    static void Fill(object o)
    {
        foreach (var f in o.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            var t = f.FieldType;
            bool isParameter = typeof(VolumeParameter).IsAssignableFrom(t);
            // Skips fields that are already set, structs and primitives, abstract or
            // non-serializable classes, and Unity object references, which stay null. It also
            // skips classes without a parameterless constructor unless they are VolumeParameters.
            if (f.GetValue(o) != null || !t.IsClass || t.IsAbstract || !t.IsSerializable || typeof(UnityEngine.Object).IsAssignableFrom(t) || (t.GetConstructor(Type.EmptyTypes) == null && !isParameter)) continue;
            // A VolumeParameter has no parameterless constructor; the serializer makes it anyway, holding the default value.
            var value = t.GetConstructor(Type.EmptyTypes) == null ? RuntimeHelpers.GetUninitializedObject(t) : Activator.CreateInstance(t);
            f.SetValue(o, value);
            // The new object is filled in turn, so a settings class held inside another settings
            // class also gets its fields.
            Fill(value);
        }
    }
}
