// The render pipeline's jobs through the player loop: each test builds the host's scene (PipelineScene), runs frames
// and reads the frame log.
using System;
using System.Collections.Generic;
using System.Linq;
using SrpEngine;
using SrpEngine.Modules;
using SrpEngine.Particle;
using Unity.Mathematics;
using UnityEngine;
using UnityEngine.Rendering;
using Xunit;

public class PipelineTests : PlayerTest
{
    /// <summary>
    /// Each fact starts from a freshly built PipelineScene and an empty frame log.
    /// </summary>
    public PipelineTests()
    {
        PipelineScene.Build();
        FrameLog.Clear();
    }

    public override void Dispose()
    {
        // Objects created during the fact are destroyed before the base cleanup runs.
        DestroyNewObjects();
        base.Dispose();
    }

    /// <summary>
    /// Returns the entries of the latest logged frame. Enumerable.Last throws if no frame has been
    /// logged yet.
    /// </summary>
    static List<string> LastFrame() => FrameLog.frames.Last().entries;
    /// <summary>
    /// Returns -1 when no entry matches. A -1 index breaks the ordered comparisons in the facts
    /// below, so they fail.
    /// </summary>
    static int IndexOf(List<string> log, Func<string, bool> match) => log.FindIndex(e => match(e));
    /// <summary>
    /// True when any message in Debug.messages contains the text.
    /// </summary>
    static bool Logged(string text) => Debug.messages.Any(m => m.ToString().Contains(text));

    /// <summary>
    /// Records "event@camera" for each pass-event call, ignores process steps and reports no
    /// attribute flags.
    /// </summary>
    class RecordingFeature : IFeature
    {
        public readonly List<string> calls = new List<string>();
        public void Execute(PassEvent passEvent, PipelineContext context) => calls.Add(passEvent + "@" + context.camera.name);
        public void Execute(ProcessStep processStep, PipelineContext context) { }
        public AttributeFlag GetAttributeFlag(PipelineContext context) => AttributeFlag.None;
    }

    /// <summary>
    /// Removes and re-adds itself from inside its own Execute, so the fact can check that
    /// registration survives the change during the run.
    /// </summary>
    class SelfReAddingFeature : IFeature
    {
        public int runs;
        public void Execute(PassEvent passEvent, PipelineContext context)
        {
            runs++;
            Features.Instance.RemoveFeature(this);
            Features.Instance.AddFeature(this, CameraTagFlag.MainCamera, PassEvent.AfterRenderingOpaques, false, null, true);
        }
        public void Execute(ProcessStep processStep, PipelineContext context) { }
        public AttributeFlag GetAttributeFlag(PipelineContext context) => AttributeFlag.None;
    }

    /// <summary>
    /// Records the active flag of each culling callback and always answers 1.
    /// </summary>
    class Observer : IBoundsCullingObserver
    {
        public readonly List<bool> calls = new List<bool>();
        public int OnCullingInvoke(bool active, int param) { calls.Add(active); return 1; }
        public bool IsActive() => true;
    }

    [Fact]
    public void EngineStartsThePipelineAndDisposesIt()
    {
        // The first frame starts the engine. That frame renders Main Camera and UICamera in a
        // single Render call.
        PlayerLoop.RunFrame();
        Assert.True(SRPEngine.isEngineRunning);
        Assert.True(Logged("[CaldadexRenderPipeline] Initialize"));
        Assert.Contains("Render(Main Camera, UICamera)", LastFrame());

        // After disposal the engine is started again, so the fact ends with it running as it
        // began.
        SRPEngine.DisposeEngine();
        Assert.False(SRPEngine.isEngineRunning);
        Assert.True(Logged("[CaldadexRenderPipeline] Dispose"));
        SRPEngine.StartUpEngine();
        Assert.True(SRPEngine.isEngineRunning);
    }

    [Fact]
    public void FrameDrawsShadowsOpaquesSkyTransparentsThenBlitsToScreen()
    {
        PipelineScene.asset.depthmap = CaldadexRenderPipelineAsset.DepthMapOption.DelayBlit; // depth copy needs an intermediate target
        PlayerLoop.RunFrames(2);
        var log = LastFrame();
        int shadows = IndexOf(log, e => e.StartsWith("DrawShadows"));
        // Opaques draw Ground, Box and Pillar; the transparent pass draws only Window.
        int opaque = IndexOf(log, e => e.StartsWith("DrawRenderers(Forward") && e.EndsWith("Ground, Box, Pillar"));
        int sky = IndexOf(log, e => e == "DrawSkybox(Main Camera)");
        int transparent = IndexOf(log, e => e.StartsWith("DrawRenderers(Forward") && e.EndsWith("Window"));
        int blit = IndexOf(log, e => e.Contains("Blit(RT IntermediateColor") && e.Contains("CameraTarget"));
        // The expected order is shadows, opaques, sky, transparents, then the blit to the screen.
        // The whole log is printed if the order fails.
        Assert.True(shadows >= 0 && shadows < opaque && opaque < sky && sky < transparent && transparent < blit, string.Join("\n", log));
        // Exactly four DrawShadows entries are expected in one frame.
        Assert.Equal(4, log.Count(e => e.StartsWith("DrawShadows")));
    }

    [Fact]
    public void BloomAndUberRunFromTheCameraVolume()
    {
        var bloom = ScriptableObject.CreateInstance<Bloom>();
        // Bloom intensity 1.5 is overridden on a profile placed on a Volume on the main camera.
        bloom.intensity.Override(1.5f);
        var profile = ScriptableObject.CreateInstance<VolumeProfile>();
        profile.components.Add(bloom);
        PipelineScene.mainCamera.gameObject.AddComponent<Volume>().profile = profile;
        PlayerLoop.RunFrames(2);
        var log = LastFrame();
        // The command buffer names are matched exactly as they are logged.
        int bloomPass = IndexOf(log, e => e.StartsWith("ExecuteCommandBuffer(PostPosing Bloom)"));
        int uber = IndexOf(log, e => e.StartsWith("ExecuteCommandBuffer(UberPost)"));
        Assert.True(bloomPass >= 0 && bloomPass < uber, string.Join("\n", log));
        // A blit to the camera target has to follow the uber pass.
        Assert.Contains(log.Skip(uber), e => e.Contains("Blit(") && e.Contains("CameraTarget"));
    }

    [Fact]
    public void RegisteredFeatureRunsAtItsPassEventUntilRemoved()
    {
        var feature = new RecordingFeature();
        Features.Instance.AddFeature(feature, CameraTagFlag.MainCamera, PassEvent.AfterRenderingOpaques, false, null, true);
        PlayerLoop.RunFrame();
        // One frame after registration the feature has been called exactly once, for Main Camera
        // after opaques.
        Assert.Equal(new[] { PassEvent.AfterRenderingOpaques + "@Main Camera" }, feature.calls); // an alias may print in its place

        var gated = new RecordingFeature(); // no profile component names its type: the quality check keeps it off
        Features.Instance.AddFeature(gated, CameraTagFlag.MainCamera, PassEvent.AfterRenderingOpaques);
        // The first feature is removed before the next frame, so its call count stays at one.
        Features.Instance.RemoveFeature(feature);
        PlayerLoop.RunFrame();
        Assert.Single(feature.calls);
        Assert.Empty(gated.calls);
        // Features.Instance is shared between facts, so the gated feature is removed here.
        Features.Instance.RemoveFeature(gated);
    }

    [Fact]
    public void FeatureRemovedAndAddedAgainWhileRunningStaysRegistered()
    {
        var feature = new SelfReAddingFeature();
        Features.Instance.AddFeature(feature, CameraTagFlag.MainCamera, PassEvent.AfterRenderingOpaques, false, null, true);
        // Three frames give exactly three runs. Removing and re-adding during Execute neither
        // drops the feature nor runs it twice in one frame.
        PlayerLoop.RunFrames(3);
        Assert.Equal(3, feature.runs);
        Features.Instance.RemoveFeature(feature);
    }

    [Fact]
    public void AreaGradientUIMaskAndHeightFogTakeEffectOnAFrame()
    {
        // An extra UISceneCamera is added before the area gradient, fog and UI mask objects. Their
        // passes are then looked for in the third frame's log.
        PipelineScene.NewCamera("UISceneCamera", "UISceneCamera", 5, 1 << 5, CameraClearFlags.Depth);
        var go = new GameObject("AreaGradient");
        go.AddComponent<AreaGradientRTSetting>().material = new Material(Shader.Find("Hidden/AreaBlend"));
        go.AddComponent<AreaGradientBlendSetting>();
        var fog = new GameObject("Fog").AddComponent<SrpMatHeightFog>();
        fog.heightColor = new Color(1, 0, 0, 1);
        new GameObject("UIMask").AddComponent<UIMaskSetting>();
        PlayerLoop.RunFrames(3);
        var log = LastFrame();
        Assert.Contains("ExecuteCommandBuffer(Area Gradient Tmp RT) [2]", log);
        Assert.Contains(log, e => e.StartsWith("ExecuteCommandBuffer(Area Blend)"));
        Assert.Contains(log, e => e.StartsWith("DrawRenderers(UIMask, CanvasOrder"));
        // Within one frame the height fog keyword is both enabled and disabled.
        Assert.Contains("  EnableShaderKeyword(ENABLE_HEIGHT_FOG)", log);
        Assert.Contains("  DisableShaderKeyword(ENABLE_HEIGHT_FOG)", log);
    }

    [Fact]
    public void HizStaysOffWithoutComputeAndBoundsCullingReportsToObservers()
    {
        PipelineScene.asset.cullingSetting.hiz.useHiz = true;
        var observer = new Observer();
        // The returned id is used later to update and then remove the bounds.
        int inView = WebGLBoundsCullings.Instance.AddCullingBounds(new float3(0, 0, 0), new float3(1, 1, 1), 5f, 0.01f, observer, 0);
        PlayerLoop.RunFrames(2);
        Assert.Empty(observer.calls); // visible from the start: nothing changes
        // Moving the bounds to z = -100 reports them inactive exactly once: one false call, not
        // one per frame.
        WebGLBoundsCullings.Instance.UpdateCullingBounds(inView, new float3(0, 0, -100), new float3(1, 1, 1), 5f, 0.01f);
        PlayerLoop.RunFrames(2);
        Assert.Equal(new[] { false }, observer.calls);
        WebGLBoundsCullings.Instance.RemoveCullingBounds(inView);
        // WebGL 2 has no compute: no Hi-Z pyramid is built and the main camera asks no depth map for it.
        Assert.DoesNotContain(FrameLog.All, e => e.Contains("Hiz-GenMipMap"));
    }

    [Fact]
    public void EffectQualityAndScreenSizeCullingChangeRendererVisibility()
    {
        PipelineScene.asset.quality.qualityLevel = SRPQualityLevel.Normal;
        PipelineScene.asset.modulesSetting.effect.useCulling = true;
        var root = new GameObject("Effect");
        // The root stays inactive until the SRPEffect's culling list is filled.
        root.SetActive(false);
        var lowOnly = PipelineScene.NewRenderer("LowTagged", Vector3.zero, Vector3.one, new Material(Shader.Find("Fx")));
        lowOnly.renderingLayerMask = 1 << 5;
        var always = PipelineScene.NewRenderer("Always", Vector3.zero, Vector3.one, new Material(Shader.Find("Fx")));
        lowOnly.transform.SetParent(root.transform);
        always.transform.SetParent(root.transform);
        var effect = root.AddComponent<SRPEffect>();
        effect.cullingRendererList = new List<SRPEffect.RenderCullingItem> { new() { renderer = lowOnly, size = 1 }, new() { renderer = always, size = 1 } };
        root.SetActive(true);
        PlayerLoop.RunFrames(2);
        // At Normal quality, the renderer with rendering layer bit 5 is forced off while the other
        // stays on.
        Assert.True(lowOnly.forceRenderingOff);
        Assert.False(always.forceRenderingOff);

        effect.SetOverrideQualityLevel((int)SRPQualityLevel.Perfect);
        // The quality override takes effect at once, without stepping a frame.
        Assert.False(lowOnly.forceRenderingOff);

        root.transform.position = new Vector3(0, 0, -200); // behind the main camera
        effect.SetDirtyScreenSizeCulling();
        PlayerLoop.RunFrames(4);
        // Once marked dirty and given four frames, screen-size culling forces the other renderer
        // off as well.
        Assert.True(always.forceRenderingOff);
    }

    [Fact]
    public void MeshParticleRendererMovesItsTransformOverFrames()
    {
        var go = new GameObject("Particle");
        // The object stays inactive until the move settings are assigned. Once active, it reports
        // Playing straight away.
        go.SetActive(false);
        go.AddComponent<MeshFilter>();
        go.AddComponent<MeshRenderer>();
        var particle = go.AddComponent<MeshParticleRenderer>();
        particle.duration = 1f;
        particle.moveParticles = new Move { enable = true, type = MoveType.AxesGradiant, moveDistance = new Vector3(0, 6, 0) };
        go.SetActive(true);
        Assert.Equal(ParticlePlayState.Playing, particle.GetPlayState);
        PlayerLoop.RunFrames(3);
        float y1 = go.transform.position.y;
        PlayerLoop.RunFrames(3);
        // Six units up over a duration of 1 s: y has to be above 0 after three frames and higher
        // still after six.
        Assert.True(y1 > 0f && go.transform.position.y > y1, $"{y1} {go.transform.position.y}");
    }

    [Fact]
    public void MaterialMgrClonesPerRendererAndResumesTheShared()
    {
        var shared = new Material(Shader.Find("SrpEngine/PBRLit")) { name = "Shared" };
        var renderer = PipelineScene.NewRenderer("Cloned", Vector3.zero, Vector3.one, shared);
        // One clone per material slot; the clone replaces the renderer's shared material. A repeat
        // call returns the same list, and ResumeSharedMaterials puts the original back.
        var clones = MaterialMgr.Instance.GetClonedMaterials(renderer);
        Assert.Single(clones);
        Assert.NotSame(shared, clones[0]);
        Assert.Same(clones[0], renderer.sharedMaterial);
        Assert.Same(clones, MaterialMgr.Instance.GetClonedMaterials(renderer));
        MaterialMgr.Instance.ResumeSharedMaterials(renderer);
        Assert.Same(shared, renderer.sharedMaterial);
    }

    [Fact]
    public void AnimatorUtilitySkipsMissingStates()
    {
        var animator = new GameObject("Actor").AddComponent<Animator>();
        // The controller has only an Idle clip. Playing "Run" leaves the state hash at 0, while
        // "Idle" sets it.
        animator.runtimeAnimatorController = new RuntimeAnimatorController { animationClips = new[] { new AnimationClip { name = "Idle" } } };
        AnimatorUtility.Play(animator, "Run", 0, 0);
        Assert.Equal(0, animator.GetCurrentAnimatorStateInfo(0).fullPathHash);
        AnimatorUtility.Play(animator, "Idle", 0, 0);
        Assert.NotEqual(0, animator.GetCurrentAnimatorStateInfo(0).fullPathHash);
        AnimatorUtility.SetLayerWeight(animator, "Run", 0.5f); // missing: no layer is touched
        AnimatorUtility.SetLayerWeight(animator, "Idle", 0.5f);
    }

    // A profile component naming the feature's type switches it on, as one added in the editor does.
    static void EnableFeature(Type type)
    {
        var component = ScriptableObject.CreateInstance<SrpEngine.Components.Control.SrpFeaturesComponent>();
        // The component names the feature by the type's full name and is added to the asset's
        // srpFeaturesSetting list.
        component.typeFeatureFullName = type.FullName;
        PipelineScene.asset.srpFeaturesSetting.components.Add(component);
    }

    [Fact]
    public void ShadowProjectorDrawsItsCastersThenProjectsOntoTheReceivers()
    {
        EnableFeature(typeof(YYShadowProject));
        var lit = new Material(Shader.Find("SrpEngine/PBRLit"));
        // Casters use rendering layer mask 4 and receivers 256. The receive material reaches the
        // projector through its private field.
        PipelineScene.NewRenderer("Caster", Vector3.zero, Vector3.one, lit).renderingLayerMask = 4;
        PipelineScene.NewRenderer("Receiver", Vector3.zero, Vector3.one, lit).renderingLayerMask = 256;
        var go = new GameObject("Shadow");
        go.SetActive(false);
        go.AddComponent<Projector>().orthographic = true;
        var receive = new Material(Shader.Find("YY/ShadowReceive")) { name = "ShadowReceive" };
        Shared.SetField(go.AddComponent<ShadowProjector>(), "shadowReceive", receive);
        go.SetActive(true);
        PlayerLoop.RunFrames(2);
        var log = LastFrame();
        int caster = IndexOf(log, e => e.StartsWith("DrawRenderers(ShadowProjection") && e.EndsWith(": Caster"));
        int sky = IndexOf(log, e => e == "DrawSkybox(Main Camera)");
        int receiver = IndexOf(log, e => e.EndsWith("override ShadowReceive): Receiver"));
        // Casters are drawn for the shadow projection before the sky. Receivers are drawn with the
        // ShadowReceive override after it.
        Assert.True(caster >= 0 && caster < sky && sky < receiver, string.Join("\n", log));
    }

    [Fact]
    public void UnderWaterFeatureBlitReachesTheScreen()
    {
        var water = new GameObject("Water");
        water.SetActive(false);
        water.transform.position = new Vector3(0, 10, 0); // above the main camera
        var feature = water.AddComponent<SrpEngine.Terrain.SrpUnderWaterFeature>();
        feature.material = new Material(Shader.Find("YY/UnderWater")) { name = "UnderWater" };
        feature.triggerCollider = water.AddComponent<BoxCollider>();
        // The trigger box is 100 × 1 × 100.
        feature.triggerCollider.GetComponent<BoxCollider>().size = new Vector3(100, 1, 100);
        water.SetActive(true);
        PlayerLoop.RunFrames(2);
        var log = LastFrame();
        int blit = IndexOf(log, e => e == "  Blit(RT IntermediateColor1, RT IntermediateColor2, UnderWater, 0)");
        int screen = IndexOf(log, e => e.StartsWith("  Blit(RT IntermediateColor2, CameraTarget"));
        // The underwater pass copies IntermediateColor1 into IntermediateColor2, and only then is
        // IntermediateColor2 blitted to the screen.
        Assert.True(blit >= 0 && blit < screen, string.Join("\n", log));
    }

    [Fact]
    public void MaterialMgrRemovesASharedMaterialAfterANullSlot()
    {
        var lit = Shader.Find("SrpEngine/PBRLit");
        Material body = new Material(lit) { name = "Body" }, hair = new Material(lit) { name = "Hair" };
        var renderer = PipelineScene.NewRenderer("Actor", Vector3.zero, Vector3.one, body);
        // The renderer ends up with three slots: body, an empty one, then hair.
        renderer.sharedMaterials = new[] { body, null, hair };
        var clones = MaterialMgr.Instance.GetClonedMaterials(renderer);
        MaterialMgr.Instance.TryRemoveSharedMaterial(renderer, hair);
        // From [body, null, hair], removing hair also drops the empty slot, leaving only the clone
        // of body.
        Assert.Equal(new[] { clones[0] }, renderer.sharedMaterials);
    }

    [Fact]
    public void UnderWaterAndVolumetricLightReachTheScreen()
    {
        EnableFeature(typeof(UnderWater));
        var settings = ScriptableObject.CreateInstance<YYFeaturesSettings>();
        settings.volumeLight = new VolumeLightSetting { enable = true };
        // OnEnable is called by hand once volumeLight is set, before the settings are given to the
        // asset.
        settings.OnEnable();
        PipelineScene.asset.featuresSetting = settings;
        var go = new GameObject("Weather");
        go.SetActive(false);
        var underWater = go.AddComponent<UnderWaterStartup>();
        underWater.material = new Material(Shader.Find("YY/UnderWater")) { name = "UnderWater" };
        underWater.bubble = new GameObject("Bubble", typeof(YYSmallBubbleBehaviour));
        var volume = go.AddComponent<YYVolumLightObject>();
        volume.fogProfile = ScriptableObject.CreateInstance<YYFogProfile>();
        volume.materialFog = new Material(Shader.Find("YY/VolumFog")) { name = "Fog" };
        volume.materialBlur = new Material(Shader.Find("YY/VolumBlur")) { name = "Blur" };
        go.AddComponent<VolumeLightStartup>().volumLightObject = volume;
        go.SetActive(true);
        PlayerLoop.RunFrames(2);
        var log = LastFrame();
        int transparent = IndexOf(log, e => e.StartsWith("DrawRenderers(Forward") && e.EndsWith("Window"));
        int underWaterBlit = IndexOf(log, e => e == "  Blit(RT IntermediateColor1, RT IntermediateColor2, UnderWater, 0)");
        int lightBlit = IndexOf(log, e => e == "  Blit(_MainTex3, RT IntermediateColor2, Blur, 1)");
        int screen = IndexOf(log, e => e.StartsWith("  Blit(RT IntermediateColor2, CameraTarget"));
        // Required order: transparents, the underwater blit, the volumetric light blur blit, then
        // the blit to the screen.
        Assert.True(transparent < underWaterBlit && underWaterBlit < lightBlit && lightBlit < screen, string.Join("\n", log));
    }

    [Fact]
    public void FourUIMirrorsTakeFourSlotsFromZero()
    {
        PipelineScene.asset.featuresSetting.uiReflection.enable = true;
        // The settings' OnEnable is called again after enabling UI reflection.
        PipelineScene.asset.featuresSetting.OnEnable();
        for (int i = 0; i < 4; i++)
        {
            var mirror = PipelineScene.NewRenderer("Mirror", Vector3.zero, Vector3.one, new Material(Shader.Find("YY/UIMirror")));
            // Each mirror's texture is cleared before a UIReflection is added to it.
            mirror.sharedMaterial.SetTexture("_UIRefelctionTexture", null);
            mirror.gameObject.AddComponent<UIReflection>();
        }
        PlayerLoop.RunFrames(3);
        var log = LastFrame();
        for (int i = 0; i < 4; i++)
            Assert.Contains(log, e => e.Contains($"SetRenderTarget(RT _UIRefelctionTexture_{i},"));
        Assert.DoesNotContain(log, e => e.Contains("_UIRefelctionTexture_4"));
    }
}
