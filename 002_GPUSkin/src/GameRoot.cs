/*
 * Boots and runs the WebGL client from one scene object. Awake publishes the instance and the
 * IWebGLLoad host, brings up the platform glue and calls Boot, which starts the modules, builds
 * the LuaState, the bundle loader and a loading view made in code, then starts WebGLLoader with
 * two handlers. Update always ticks the loader and bundle loader, and ticks the modules only while
 * isModulesStarted is true. StopGame tears down in reverse, and Restart runs StopGame,
 * DestoryLoaderView and Boot in that order. The static Lua helpers read through Instance and its
 * loader and return an empty string, null or 0 when either is missing.
 */
using System;
using Json.Analysis;
using LuaInterface;
using SrpEngine;
using SrpEngine.Modules;
using SrpEngine.WebGL;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The boot object of the game, on the scene object "GameRoot". It starts the platform glue from the
/// WebGLPlatSetting asset and the WebGL modules in the order their dependencies need, runs WebGLLoader with
/// its loading view, owns the LuaState the loaded Lua runs in, ticks every module each frame and stops
/// them again. It is also the IWebGLLoad host of the modules: the platform cache and saved files are WebGLDevice's,
/// uploads and downloads go to the report URL of the settings.
/// </summary>
public class GameRoot : MonoBehaviour, IWebGLLoad
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy only while it still points at this object; the static
    /// helpers below read through it.
    /// </summary>
    public static GameRoot Instance { get; private set; }

    /// <summary>
    /// Created in Boot and set to null in StopGame; while it is null, Collectgarbage answers 0.
    /// </summary>
    public LuaState LuaState { get; private set; }

    private WebGLLoader loader;
    private WebGLLoaderView loaderView;
    private GameObject loaderViewObject;
    private LuaBundleLoader luaBundleLoader;
    private ProfileWindow profileWindow;
    private FPSSampler fpsSampler;
    /// <summary>
    /// Becomes true only as the last step of StartModules. It gates the module ticks in Update and
    /// makes the StopGame teardown run once per start.
    /// </summary>
    private bool isModulesStarted;

    void Awake()
    {
        Instance = this;
        // Keeps the root and its children across scene loads; later code finds children by path
        // (UILayer, BaseView/SnapShotBackground, ProfileWindow).
        DontDestroyOnLoad(gameObject);
        // Registers this object as the IWebGLLoad that the modules call for cache, file and report
        // access, implemented at the end of this class.
        WebGLLoadUtility.SetWebGlLoadInterface(this);

        // The glue comes up before Boot, which reads WebGLChannelAgent.platSetting and calls
        // WebGLDevice.IsMobileWeb.
        WebGLChannelAgent.Initialize();
        WebGLPlayerPrefs.Initialize();
        WebGLDevice.Initialize();
        WebGLTouch.Initialize();
        JsToUnity.Initialize();

        // Reuses an FPSSampler already on the object or adds one; GetFPSSampler hands out this
        // same instance.
        fpsSampler = gameObject.GetOrAddComponent<FPSSampler>();
        Boot();
    }

    /// <summary>
    /// Starts the modules, makes the LuaState (LuaBundleLoader requires the login scripts as soon as their
    /// bundle arrives) and starts loading with the query URLs of the settings.
    /// </summary>
    private void Boot()
    {
        // On Restart this runs again after StopGame cleared isModulesStarted, so every module is
        // initialized afresh.
        StartModules();

        // Create, start, bind the generated wraps (Register methods such as EncryptMgrWrap's),
        // then initialize the delegate factory.
        LuaState = new LuaState();
        LuaState.Start();
        LuaBinder.Bind(LuaState);
        DelegateFactory.Init();
        LuaMonitor.Start();
        // The bundle loader gets the LuaState before it is given to WebGLLoader.
        luaBundleLoader = new LuaBundleLoader();
        luaBundleLoader.SetLuaState(LuaState);

        // The settings may be null; each value read from them then falls back to an empty string
        // or false.
        var setting = WebGLChannelAgent.platSetting;
        // The view object is built first, and WebGLLoaderView then wraps it.
        loaderViewObject = CreateLoaderViewObject();
        loaderView = new WebGLLoaderView(loaderViewObject);
        loader = new WebGLLoader();
        loader.SetLuaBundleLoader(luaBundleLoader);
        loader.SetIsMobileWeb(WebGLDevice.IsMobileWeb());

        var loadParams = new WebGLLoader.LoadParams();
        loadParams.queryUrls = WebGLChannelAgent.GetQueryUrls();
        loadParams.auditQueryUrl = WebGLChannelAgent.GetAuditQueryUrl();
        loadParams.overrideUpdateUrl = setting != null ? setting.overrideUpdateUrl : string.Empty;
        loadParams.isLoadAssetBundle = SystemInfos.GetIsAssetBundle();
        loadParams.isUseWebGL2 = setting != null && setting.isUseWebGL2;
        loadParams.isOpenProfile = WebGLChannelAgent.IsOpenProfile();
        // From here the loader reports through OnLoadProgress and OnLoadComplete, while Update
        // drives both loader and luaBundleLoader.
        loader.StartLoad(loadParams, OnLoadProgress, OnLoadComplete);
    }

    private void OnLoadProgress(WebGLLoader.LoadStepType loadStepType, float progress)
    {
        // Progress goes to the view unchanged.
        loaderView.OnLoadProgress(loadStepType, progress);
    }

    private void OnLoadComplete(WebGLLoader.LoadResult result)
    {
        Debug.LogErrorFormat("[GameRoot] load complete: {0} {1}", result.isSucc, result.failedReason);
        // On failure the view shows failedReason, or a fixed Chinese message when it is empty. The
        // early return means the profile window, statistics and ReportMgr start only after a
        // successful load.
        if (!result.isSucc)
        {
            loaderView.OnLoadComplete(false, string.IsNullOrEmpty(result.failedReason) ? "加载资源失败，请重新登陆" : result.failedReason);
            return;
        }
        loaderView.OnLoadComplete(true);
        loaderView.FlushPanel();

        var setting = WebGLChannelAgent.platSetting;
        // The profile window exists only when setting.useProfile is true; if no ProfileWindow
        // child exists, Initialize receives null.
        if (setting != null && setting.useProfile)
        {
            profileWindow = new ProfileWindow();
            profileWindow.Initialize(transform.Find("ProfileWindow")?.gameObject);
            profileWindow.Open();
        }
        // Null when profiling is off, so StartGame is then skipped.
        profileWindow?.StartGame(LuaState);
        // The Nirvana.Statistics component is optional; when present it receives the LuaState.
        var statistics = GetComponent<Nirvana.Statistics>();
        if (statistics != null)
        {
            statistics.LuaState = LuaState;
        }
        // Initialized last here and stopped first in StopGame.
        ReportMgr.Initialize();
    }

    /// <summary>
    /// The PC channel starts once the engine runs its coroutines (the 360 SDK's init is one).
    /// </summary>
    void Start()
    {
        if (WebGLChannelAgent.IsWindows())
        {
            PCPlatform.Instance.InitPCChannel();
        }
    }

    void Update()
    {
        // These two run before the module gate and use ?. because StopGame sets loader to null and
        // Restart replaces the bundle loader.
        loader?.Update();
        luaBundleLoader?.Update();
        if (WebGLChannelAgent.IsWindows())
        {
            PCPlatform.Instance.Update();
        }
        // Awake boots at once, so this is false only after a StopGame that no Boot followed, as
        // after GameRealExit or destruction.
        if (!isModulesStarted)
        {
            return;
        }
        WebGLProfiles.Update();
        WebGLMemory.Update();
        WebGLSharedBuffers.Update();
        WebGLDiskCache.Update();
        WebGLBundleCache.Update();
        WebGLLzmaBundles.Update();
        AssetLoadPools.Update();
        // Runs every frame whenever the modules are started.
        WebGLAssetPools.ClearInEveryFrame();
        GameObjects.Update();
        MaterialPools.Instance.Update();
        SpriteAtlasPools.Instance.Update();
        SpritePools.Instance.Update();
        TexturePools.Instance.Update();
        MeshPools.Instance.Update();
        PrefabPools.Instance.Update();
        AnimationClipPools.Instance.Update();
        BakeMeshPools.Instance.Update();
        SceneMeshPools.Instance.Update();
        AttachPointPools.Instance.Update();
        SkeletonDataAssetPools.Instance.Update();
        SceneLoads.Update();
        WebGLActors.Update();
        WebGLJSGC.Update();
        WebGLPreLoad.Update();
        UIViewStealLoad.Update();
        ImageAttachs.Update();
        RawImageAttachs.Update();
        UIBaseViews.Update();
        UILods.Update();
        MaterialPropertyBlocks.Update();
        ShaderWarmup.Update();
        TextWarmup.Update();
        WebGLWebAudio.Update();
        EmbedWebView.Update();
        // The last call of each frame's tick, after every module update.
        SceneOptimizeMgr.OnPipelineMonitorRenderBegin();
    }

    void OnDestroy()
    {
        // After GameRealExit this is a second call. Loader and profileWindow are already null and
        // isModulesStarted is false, so it returns early.
        StopGame();
        // Only clears Instance while it still points here, so a second GameRoot being destroyed
        // leaves the live one in place.
        if (Instance == this)
        {
            Instance = null;
        }
    }

    /// <summary>
    /// Memory capacity (set by WebGLDevice) before the pools, shared buffers and the bundle cache before the
    /// loader; the profiles answer from the first buffer on.
    /// </summary>
    private void StartModules()
    {
        var setting = WebGLChannelAgent.platSetting;
        // Without settings, both the report URL and the channel id are empty; UploadFile and
        // DownLoadFile read the same reportUrl.
        WebGLProfiles.SetReportUrl(setting != null ? setting.reportUrl : string.Empty, setting != null ? setting.channelId : string.Empty);
        WebGLProfiles.SetSystemBatteryAsyncAction(WebGLDevice.GetSystemBatteryAsync);
        WebGLProfiles.SetPixelRatioAction(WebGLChannelAgent.GetDevicePixelRatio, WebGLChannelAgent.SetDevicePixelRatio);
        // Set before the LuaState exists: Boot creates it only after StartModules, so until then
        // Collectgarbage answers 0.
        WebGLProfiles.SetLuaCollectgarbageAction(Collectgarbage);
        WebGLLogs.Initialize();
        // Added here and removed in StopGame, so each Boot after Restart subscribes exactly once.
        Application.logMessageReceived += OnUnityLogMessage;
        WebGLMemory.Initialize();
        WebGLSharedBuffers.Initialize();
        // The delegate is assigned before Initialize, which may use it; the flag passed next is
        // WebGLChannelAgent.IsWeixin().
        WebGLDiskCache.setDiskCacheMode = WebGLChannelAgent.SetDiskCacheMode;
        WebGLDiskCache.Initialize(WebGLChannelAgent.IsWeixin());
        WebGLBundleCache.Initialize();
        WebGLLzmaBundles.Initialize();
        AssetLoadPools.Initialize();
        GameObjects.Initialize();
        MaterialPools.Instance.Initialize();
        SpriteAtlasPools.Instance.Initialize();
        SpritePools.Instance.Initialize();
        TexturePools.Instance.Initialize();
        MeshPools.Instance.Initialize();
        PrefabPools.Instance.Initialize();
        AnimationClipPools.Instance.Initialize();
        BakeMeshPools.Instance.Initialize();
        SceneMeshPools.Instance.Initialize();
        AttachPointPools.Instance.Initialize();
        SkeletonDataAssetPools.Instance.Initialize();
        SceneLoads.Initialize();
        WebGLActors.Initialize();
        WebGLJSGC.Initialize(WebGLJSUtility.WebJS_StartAutoTriggerGC, WebGLJSUtility.WebJS_GC);
        WebGLPreLoad.Initialize();
        MainCamerCullUIs.Initialize();
        // Cameras.mainCamera is read once, at this moment.
        UIBaseViews.SetSnapShotMainCamera(Cameras.mainCamera);
        // This requires a child BaseView/SnapShotBackground with a RawImage. Find returns null
        // otherwise, the call throws, and isModulesStarted stays false.
        UIBaseViews.SetSnapShotBackground(transform.Find("BaseView/SnapShotBackground").GetComponent<RawImage>());
        EmojiTexts.Initialize();
        WebGLWebAudio.Initialize();
        // Set only after every Initialize succeeded; if one throws, StopGame skips the module
        // teardown.
        isModulesStarted = true;
    }

    /// <summary>
    /// Stops what StartModules started, the loader and the Lua side, in reverse order.
    /// </summary>
    private void StopGame()
    {
        // The loader is stopped and dropped even when the modules never started.
        if (loader != null)
        {
            loader.StopLoad();
            loader = null;
        }
        profileWindow = null;
        if (!isModulesStarted)
        {
            return;
        }
        // Cleared before the teardown, so any later call returns at the check above.
        isModulesStarted = false;
        // Modules stop roughly in the reverse of StartModules: ReportMgr first, then the pools,
        // then the caches and memory, then logs and profiles.
        ReportMgr.OnGameStop();
        WebGLWebAudio.OnGameStop();
        EmojiTexts.OnGameStop();
        FontAttachs.OnGameStop();
        MainCamerCullUIs.OnGameStop();
        WebGLPreLoad.OnGameStop();
        WebGLActors.OnGameStop();
        SceneLoads.OnGameStop();
        UIViewStealLoad.OnGameStop();
        UILods.OnGameStop();
        UIBaseViews.OnGameStop();
        ImageAttachs.OnGameStop();
        RawImageAttachs.OnGameStop();
        MaterialPropertyBlocks.OnGameStop();
        AvatarAttachs.OnGameStop();
        SkeletonDataAssetPools.Instance.OnGameStop();
        AttachPointPools.Instance.OnGameStop();
        SceneMeshPools.Instance.OnGameStop();
        BakeMeshPools.Instance.OnGameStop();
        AnimationClipPools.Instance.OnGameStop();
        PrefabPools.Instance.OnGameStop();
        MeshPools.Instance.OnGameStop();
        TexturePools.Instance.OnGameStop();
        SpritePools.Instance.OnGameStop();
        SpriteAtlasPools.Instance.OnGameStop();
        MaterialPools.Instance.OnGameStop();
        GameObjects.OnGameStop();
        AssetLoadPools.OnGameStop();
        WebGLLzmaBundles.OnGameStop();
        WebGLBundleCache.OnGameStop();
        WebGLDiskCache.OnGameStop();
        WebGLSharedBuffers.OnGameStop();
        WebGLMemory.OnGameStop();
        RendererVisibles.OnGameStop();
        Renderers.OnGameStop();
        WebGLGameEngineEvent.OnGameStop();
        // Unsubscribed just before WebGLLogs stops, mirroring the subscription made after
        // WebGLLogs.Initialize.
        Application.logMessageReceived -= OnUnityLogMessage;
        WebGLLogs.OnGameStop();
        WebGLProfiles.OnGameStop();
        LuaMonitor.Stop();
        // After this, Collectgarbage answers 0. The static version helpers return empty because
        // loader is already null.
        LuaState = null;
        luaBundleLoader = null;
    }

    /// <summary>
    /// Unity's errors and exceptions go to the log gate, which stops logging after errors in many consecutive frames.
    /// </summary>
    private static void OnUnityLogMessage(string condition, string stackTrace, LogType type)
    {
        // Only errors and exceptions count; warnings and plain logs are ignored.
        if (type == LogType.Error || type == LogType.Exception)
        {
            WebGLLogs.OnUnityErrorMessageReceived();
        }
    }

    /// <summary>
    /// Stops everything and boots again, e.g. from the loading view's message box after a failed load.
    /// </summary>
    public void Restart()
    {
        Debug.Log("[GameRoot] Restart");
        // StopGame runs first, then the old view is destroyed, then Boot builds a new view object
        // and loader.
        StopGame();
        DestoryLoaderView();
        Boot();
    }

    public void DestoryLoaderView()
    {
        if (loaderView != null)
        {
            // The SDK background is destroyed before the view reference is dropped; the GameObject
            // is destroyed separately below.
            loaderView.DestorySdkBg();
            loaderView = null;
        }
        if (loaderViewObject != null)
        {
            Destroy(loaderViewObject);
            loaderViewObject = null;
        }
    }

    /// <summary>
    /// The loading view in its plainest working form: a panel under "GameRoot/UILayer" with the widgets
    /// WebGLLoaderView looks up by name through its UINameTable.
    /// </summary>
    private GameObject CreateLoaderViewObject()
    {
        Transform uiLayer = transform.Find("UILayer");
        var view = new GameObject("WebGLLoaderView", typeof(RectTransform));
        // The view falls back to GameRoot itself when there is no UILayer child;
        // worldPositionStays false keeps the new RectTransform's local values.
        view.transform.SetParent(uiLayer != null ? uiLayer : transform, false);
        var nameTable = view.AddComponent<Nirvana.UINameTable>();
        // The helper creates a RectTransform object under parent, adds the optional component, and
        // registers the object in the name table under its own name. It returns the object so
        // children can be hung under it.
        Func<string, Transform, Type, GameObject> add = (name, parent, type) =>
        {
            var go = new GameObject(name, typeof(RectTransform));
            go.transform.SetParent(parent, false);
            if (type != null)
            {
                go.AddComponent(type);
            }
            nameTable.Add(name, go);
            return go;
        };
        add("Background", view.transform, typeof(RawImage));
        add("BackgroundURL", view.transform, typeof(RawImage));
        add("ProgressTxt", view.transform, typeof(Text));
        add("Slider", view.transform, typeof(Slider));
        // MessageBox gets no component of its own; it only groups title, box_content and box_btn,
        // whose label is btn_name.
        var messageBox = add("MessageBox", view.transform, null);
        add("title", messageBox.transform, typeof(Text));
        add("box_content", messageBox.transform, typeof(Text));
        var button = add("box_btn", messageBox.transform, typeof(Button));
        add("btn_name", button.transform, typeof(Text));
        // The box starts hidden.
        messageBox.SetActive(false);
        return view;
    }

    //==================================================
    // Lua side

    /// <summary>
    /// Lua's collectgarbage for the profiles: "count" gives the memory in KB, "collect" runs the collector,
    /// "stop"/"restart" answer 0.
    /// </summary>
    public double Collectgarbage(string opt)
    {
        if (LuaState == null)
        {
            return 0;
        }
        // The switch matches exact strings; any other option, null included, falls to default and
        // runs a full collection. For example, "step" collects.
        switch (opt)
        {
            case "count":
                // LUA_GCCOUNT gives the Lua heap size in KB.
                return LuaState.LuaGC(LuaGCOptions.LUA_GCCOUNT);
            case "stop":
            case "restart":
                return 0;
            default:
                return LuaState.LuaGC(LuaGCOptions.LUA_GCCOLLECT);
        }
    }

    /// <summary>
    /// x: Lua memory in KB, y: the same in MB.
    /// </summary>
    public Vector2 GetLuaMemoryInfo()
    {
        // For example, 2048 KB gives (2048, 2).
        float kb = (float)Collectgarbage("count");
        return new Vector2(kb, kb / 1024f);
    }

    public void SetLuaDelayGCEnable(bool isEnable)
    {
        // The flag is inverted: enabling delayed GC passes false to SetLuaGCState.
        WebGLProfiles.SetLuaGCState(!isEnable);
    }

    public void PruneLuaBundles()
    {
        // Does nothing when there is no bundle loader.
        luaBundleLoader?.UnloadTextAssets();
    }

    public bool RequieNeedUseFullPath()
    {
        // True when the bundle loader does not read Lua files from bundles.
        return !luaBundleLoader.ReadLuaFileInBundle();
    }

    public string GetDebugTrackback()
    {
        // This is the C# stack at the moment of the call, not the Lua one.
        return Environment.StackTrace;
    }

    public FPSSampler GetFPSSampler()
    {
        return fpsSampler;
    }

    public static void AddLuaWarning(string message, string level)
    {
        Debug.LogWarningFormat("[LuaWarning][{0}] {1}", level, message);
    }

    public static int GetPackageVersion()
    {
        // Reads version_info → package_info → version from the query content. A missing level, a
        // missing tab or non-integer text gives 0, so "12" gives 12 and "1.2" gives 0.
        var tab = GetQueryContentTab();
        var element = tab?.GetValue("version_info", "package_info", "version");
        int version;
        return element != null && int.TryParse(element.ToString(), out version) ? version : 0;
    }

    public static string GetBuildVersoin()
    {
        // Empty while there is no instance or loader, e.g. after StopGame.
        return Instance != null && Instance.loader != null ? Instance.loader.buildVersion : string.Empty;
    }

    public static string GetAssetVersion()
    {
        return Instance != null && Instance.loader != null ? Instance.loader.GetAssetVersion() : string.Empty;
    }

    public static string GetUpdateUrl()
    {
        return WebGLUpdateUrl.GetUpdateUrl();
    }

    public static string GetQueryContent()
    {
        return Instance != null && Instance.loader != null ? Instance.loader.GetQueryContent() : string.Empty;
    }

    public static JsonObject GetQueryContentTab()
    {
        return Instance != null && Instance.loader != null ? Instance.loader.GetQueryContentTab() : null;
    }

    public static void OnEnterGameScene()
    {
        if (Instance == null)
        {
            return;
        }
        // The bundle loader is told first; then the game packs are queued below.
        Instance.luaBundleLoader?.OnEnterGameScene();
        // The game's packs once its scene is entered; the loader runs them in the order of its step list, StealXinshou last.
        var steps = new[]
        {
            WebGLLoader.PreLoadStepType.GameLuaLzma,
            WebGLLoader.PreLoadStepType.GamebaseLzma,
            WebGLLoader.PreLoadStepType.GameAttachLzma,
            WebGLLoader.PreLoadStepType.MainUIAliasSpriteAtlas,
            WebGLLoader.PreLoadStepType.XinshouSceneLzma,
            WebGLLoader.PreLoadStepType.Xinshou0Lzma,
            WebGLLoader.PreLoadStepType.Xinshou1Lzma,
            WebGLLoader.PreLoadStepType.StealXinshou,
        };
        // Queued in array order; nothing is queued when the loader is null.
        foreach (var step in steps)
        {
            Instance.loader?.AddPreloadStep(step);
        }
    }

    public static void OnStartRequireExtendedList()
    {
        // Forwarded only when both the instance and its bundle loader exist.
        Instance?.luaBundleLoader?.OnStartRequireExtendedList();
    }

    public static void OnExtendedListCreateSucc()
    {
        Instance?.luaBundleLoader?.OnExtendedListCreateSucc();
    }

    public void PreDownloadLuaBundles(Action<float> process, Action<bool> done)
    {
        // The Pre… methods fetch the Lua Lzma bundles and the Download… methods decompress them.
        // The last argument is true for this pair and false for the Game pair.
        loader.LoadLuaLzmaBundles(process, done, true);
    }

    public void DownloadLuaBundles(Action<float> process, Action<bool> done)
    {
        loader.DeCompressLuaLzmaBundles(process, done, true);
    }

    public void PreDownloadGameLuaBundles(Action<float> process, Action<bool> done)
    {
        loader.LoadLuaLzmaBundles(process, done, false);
    }

    public void DownloadGameLuaBundles(Action<float> process, Action<bool> done)
    {
        loader.DeCompressLuaLzmaBundles(process, done, false);
    }

    public void PreDownloadGameScene(int typeID, string sceneName, string skyBoxName)
    {
        // The bundle name is stored before the step is queued, since the GameSceneAB step reads it
        // from preloadParams.
        loader.preloadParams.gameSceneBundleName = sceneName;
        loader.AddPreloadStep(WebGLLoader.PreLoadStepType.GameSceneAB);
    }

    public void SetWXDiskInterval(float interval, int max, int limit)
    {
        WebGLDiskCache.SetInterval(interval, max, limit);
    }

    public void OpenShaderCompileOptimize()
    {
        WebGLJSUtility.WebJS_OpenShaderCompileOptimize();
    }

    public void OpenShaderPrecisionOptimize(string filter)
    {
        Debug.LogFormat("[GameRoot] OpenShaderPrecisionOptimize {0}", filter);
    }

    public void WarmShader(ShaderVariantCollection sv, Material material)
    {
        // Warms the variants in sv for the material's shader.
        UnityEngine.Experimental.Rendering.ShaderWarmup.WarmupShaderFromCollection(sv, material.shader, new UnityEngine.Experimental.Rendering.ShaderWarmupSetup());
    }

    public void SetBuglyUserID(string name)
    {
        Debug.LogFormat("[GameRoot] user id {0}", name);
    }

    public void GameRealExit()
    {
        // The PC platform exits first, then the modules stop, then the application quits.
        if (WebGLChannelAgent.IsWindows())
        {
            PCPlatform.Instance.GameExit();
        }
        StopGame();
        Application.Quit();
    }

    /// <summary>
    /// Login is done: the login CGs and the default font (whose text warm-up runs until the game scene) load next.
    /// </summary>
    public void OnLogin()
    {
        // PCPlatform hears of the login before the two steps are queued, in this order.
        PCPlatform.OnLogin();
        loader.AddPreloadStep(WebGLLoader.PreLoadStepType.LoginCgAB);
        loader.AddPreloadStep(WebGLLoader.PreLoadStepType.FontDefaultTTF);
    }

    /// <summary>
    /// The amount and the role go to their slots; the recharge type identifies the order, the user id is the pay key.
    /// </summary>
    public void Req360Pay(int roleRMB, int rechargeType, string userId, string roleId, string tipsMsg, string payLink)
    {
        // roleId must be integer text, or int.Parse throws a FormatException back to the caller.
        // The recharge type is passed on as a string.
        PCPlatform.Req360Pay(roleRMB, int.Parse(roleId), rechargeType.ToString(), userId, tipsMsg, payLink);
    }

    //==================================================
    // IWebGLLoad: the platform cache and saved files are WebGLDevice's.

    public int GetMainRoleLevel()
    {
        return WebGLGameEngineEvent.roleLevel;
    }

    /// <summary>
    /// This and the following cache and file methods forward unchanged to WebGLDevice.
    /// </summary>
    public bool IsExistABInWxCache(string abName, string md5)
    {
        return WebGLDevice.IsExistABInWxCache(abName, md5);
    }

    public bool IsExistLzmaDecompressInWxCache(string path, out int fileSize)
    {
        return WebGLDevice.IsExistLzmaDecompressInWxCache(path, out fileSize);
    }

    public AssetBundle TryLoadABInWxCache(string abName, string md5, string extension, bool isLua, int size)
    {
        return WebGLDevice.TryLoadABInWxCache(abName, md5, extension, isLua, size);
    }

    public int TryLoadBytesInWxCache(string path, WebGLSharedBuffers.SharedBuffer buffer)
    {
        return WebGLDevice.TryLoadBytesInWxCache(path, buffer);
    }

    public int TryLoadLzmaDecompressInWxCache(string path, WebGLSharedBuffers.SharedBuffer buffer)
    {
        return WebGLDevice.TryLoadLzmaDecompressInWxCache(path, buffer);
    }

    public void WriteDecompressLzmaBytesInWxCache(string abName, string md5, WebGLSharedBuffers.SharedBuffer buffer)
    {
        WebGLDevice.WriteDecompressLzmaBytesInWxCache(abName, md5, buffer);
    }

    public void WriteTextInWxCache(string textName, string content)
    {
        WebGLDevice.WriteTextInWxCache(textName, content);
    }

    public void SaveFile(string fileName, string content)
    {
        WebGLDevice.SaveFile(fileName, content);
    }

    /// <summary>
    /// Posts the file to the report URL of the settings; without one the upload fails.
    /// </summary>
    public void UploadFile(string fileName, string content, string mimeType, Action<bool, string> callback)
    {
        // This is the same report URL that StartModules gives the profiles.
        string reportUrl = WebGLChannelAgent.platSetting != null ? WebGLChannelAgent.platSetting.reportUrl : string.Empty;
        if (string.IsNullOrEmpty(reportUrl))
        {
            callback?.Invoke(false, "no report url");
            return;
        }
        var form = new WWWForm();
        // The content is encoded as UTF-8 and posted as a multipart field named "file" that
        // carries fileName and mimeType.
        form.AddBinaryData("file", System.Text.Encoding.UTF8.GetBytes(content), fileName, mimeType);
        // The coroutine runs on this MonoBehaviour; if the object is destroyed first, the callback
        // never runs.
        StartCoroutine(Send(UnityEngine.Networking.UnityWebRequest.Post(reportUrl, form), callback));
    }

    public void DownLoadFile(string fileName, Action<bool, string> callback)
    {
        string reportUrl = WebGLChannelAgent.platSetting != null ? WebGLChannelAgent.platSetting.reportUrl : string.Empty;
        if (string.IsNullOrEmpty(reportUrl))
        {
            callback?.Invoke(false, "Not Found");
            return;
        }
        // TrimEnd keeps exactly one slash, so "reports/" plus "log.txt" gives "reports/log.txt".
        StartCoroutine(Send(UnityEngine.Networking.UnityWebRequest.Get(reportUrl.TrimEnd('/') + "/" + fileName), callback));
    }

    private System.Collections.IEnumerator Send(UnityEngine.Networking.UnityWebRequest request, Action<bool, string> callback)
    {
        yield return request.SendWebRequest();
        bool isSucc = request.result == UnityEngine.Networking.UnityWebRequest.Result.Success;
        // Success passes the response text; any other result passes the request's error string.
        callback?.Invoke(isSucc, isSucc ? request.downloadHandler.text : request.error);
        // The request is disposed only after the callback, so the downloaded text is read while
        // the handler still exists.
        request.Dispose();
    }

    public string GetReportTitle()
    {
        // The title is the channel id and the frame's seconds since 1970, joined by an underscore.
        return string.Format("{0}_{1}", WebGLChannelAgent.GetChannelID(), SRPTime.GetFrameSeconds1970());
    }

    public string GetDeviceInfo()
    {
        // The result is the device system and model, joined by "|".
        return string.Format("{0}|{1}", WebGLDevice.GetDeviceSystem(), WebGLDevice.GetDeviceModel());
    }
}
