#if UNITY_WEBGL

using Json.Analysis;
using SrpEngine;
using SrpEngine.Modules;
using SrpEngine.WebGL;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DecodeUtility = SrpEngine.WebGL.DecodeUtility;
using static SrpEngine.WebGL.WebGLSharedBuffers;

public class WebGLLoader
{            
    public class LoadParams
    {
        public string[] queryUrls;
        public string auditQueryUrl;
        public string overrideUpdateUrl;
        public bool isLoadAssetBundle;
        public bool isUseWebGL2;
        public bool isOpenProfile;

    }
    public class LoadResult
    {
        public bool isSucc;
        public bool isLoading;
        public string failedReason;        
    }

    public class LuaAssetBundleItem
    {
        public string abName;
        public string md5;
        public SharedBuffer sharedBuffer;
        public WebGLLuaLzmaBundles.LuaLzmaBundle lzmaBundle;
        public State state;

        public void Dispose(DestroyType destroyType)
        {
            this.sharedBuffer = null;
            this.lzmaBundle.Dispose(destroyType);
            this.lzmaBundle = null;
        }
    }
    public enum LoadStepType
    {
        QueryUrl,
        ApkUpdate,
        VersionTxt,
        InitCfgLzma,
        InitResLzma,
        LoginLuaLzma,
        Max,
    }
    public enum PreLoadStepType
    {
        LoginBaseLzma,
        LoginCgAB,
        XinshouLuaLzma,
        GameLuaLzma,
        GamebaseLzma,
        FontDefaultTTF,
        GameAttachLzma,
        MainUIAliasSpriteAtlas,
        XinshouSceneLzma,
        GameSceneAB,
        Xinshou0Lzma,
        Xinshou1Lzma,
        StealXinshou,
        Max,
    }
    public enum State
    {
        None,
        WaitLoad,
        Loading,
        LoadSucc,
        LoadFail,
        LoadCancel,
        WaitDecompress,
        DecompressEnd,
    }
    public class UpdateApkData
    {
        public string ApkUrl;
        public string ApkMD5;
        public string ApkVersion;
        public string ApkName;
        public string ApkDesc;
        public int ApkSize;
        public string Msg;
        public bool ClearCache;
    }
    public class PreloadParams
    {
        public List<string> loginCgs = new List<string>();
        public string gameSceneBundleName;
    }

    public WebGLLoader.LoadParams loadParams;
    public PreloadParams preloadParams = new PreloadParams();

    private string queryContent = "";
    /// version
    public string buildVersion = "V2";
    private string assetVersion = "";

    private Action<LoadStepType, float> loadProgressCallback;
    private Action<LoadResult> loadCompeteCallback;

    private Dictionary<LoadStepType, State> loadStepDic = new Dictionary<LoadStepType, State>();
    private int curQueryUrlIndex = -1;
    private string curQueryUrl;
    private JsonObject queryContentTab;
    private List<LuaAssetBundleItem> luaBundleItemList = new List<LuaAssetBundleItem>();

    private Dictionary<PreLoadStepType, State> preloadStepDic = new Dictionary<PreLoadStepType, State>();
    public Action<JsonArray> saveFallbackUrlCallback;

    public Action<string> setDataCDNFunc;
    private Action gameBaseLzmaLoadSuccCallback;

    bool updateUrl1Fail;
    bool updateUrl2Fail;

    private LoadResult loadResult;

    private float nextLoadTime;
    private float nextPreloadTime;

    private bool useDxt;
    private bool isMobileWeb;

    private int loadLuaBundleIndex = -1;
    private int loadLuaBundleTargetIndex = -1;
    private int decompressLuaLzmaIndex = -1;
    private int decompressLuaLzmaTargetIndex = -1;

    private const string CS_START_REQUIRE_QUERY_FLAG_KEY = "CS_START_REQUIRE_QUERY_FLAG_KEY";
    private const string JS_START_REQUIRE_QUERY_FLAG_KEY = "JS_START_REQUIRE_QUERY_FLAG_KEY";
    private const string PRELOAD_QUERY_DATA_CACHE_KEY = "PRELOAD_QUERY_DATA_CACHE_KEY";
    private const string PRELOAD_ASSET_START_FLAG_KEY = "PRELOAD_ASSET_START_FLAG_KEY";
    private const string PRELOAD_INIT_CFG_END_FLAG_KEY = "PRELOAD_INIT_CFG_END_FLAG_KEY";
    private const string PRELOAD_LUA_LOGIN_END_FLAG_KEY = "PRELOAD_LUA_LOGIN_END_FLAG_KEY";
    private const string PRELOAD_INIT_RES_END_FLAG_KEY = "PRELOAD_INIT_RES_END_FLAG_KEY";

    private LuaAssetBundleItem logingLuaAbItem;
    private Action<bool> loadLuaComplete;
    private Action<float> loadLuaProgress;
    private Action<bool> deCompressLzmaComplete;
    private Action<float> deCompressLzmaProgress;

    private LuaBundleLoader luaBundleLoader;
    public static string loginLuaLzmaName = "lzmas/lua_login_brotli";
    public static string gameCfgLuaLzmaName = "lzmas/lua_gamecfg_brotli";
    public static string gameLuaLzmaName = "lzmas/lua_game_brotli";
    public static string miscLuaLzmaName = "lzmas/lua_misc_brotli";
    public static string xinshouLuaLzmaName = "lzmas/lua_xinshou_brotli";


    //=================================================
    public string GetAssetVersion()
    {
        return this.assetVersion;
    }

    public string GetQueryContent()
    {
        string result = queryContent;
        queryContent = "";
        return result;
    }

    public JsonObject GetQueryContentTab()
    {
        return queryContentTab;
    }

    public void SetIsUseDxt(bool useDxt)
    {
        this.useDxt = useDxt;
    }

    public void SetIsMobileWeb(bool isMobileWeb)
    {
        this.isMobileWeb = isMobileWeb;
    }

    public void SetLuaBundleLoader(LuaBundleLoader luaBundleLoader)
    {
        this.luaBundleLoader = luaBundleLoader;
    }

    /// <summary>
    /// 1﹑QueryUrl
    /// </summary>
    public void StartLoad(LoadParams loadParams, Action<LoadStepType, float> loadProgressCallback, Action<LoadResult> loadCompeteCallback)
    {
        this.loadResult = new LoadResult();
        this.loadResult.isLoading = true;

        this.loadParams = loadParams;
        this.loadProgressCallback = loadProgressCallback;
        this.loadCompeteCallback = loadCompeteCallback;

        this.curQueryUrl = string.Empty;

        if (!string.IsNullOrEmpty(loadParams.auditQueryUrl))
        {
            this.curQueryUrl = loadParams.auditQueryUrl;
            this.curQueryUrlIndex = -1;
        }
        else
        {
            this.curQueryUrl = loadParams.queryUrls[0];
            this.curQueryUrlIndex = 0;
        }
        preloadStepDic.Clear();
        for (int i = 0; i < (int)PreLoadStepType.Max; i++)
        {
            preloadStepDic.Add((PreLoadStepType)i, State.None);
        }

        loadStepDic.Clear();
        for (int i = 0; i < (int)LoadStepType.Max; i++)
        {
            loadStepDic.Add((LoadStepType)i, State.None);
        }
        loadStepDic[LoadStepType.QueryUrl] = State.WaitLoad;
        nextLoadTime = SRPTime.GetFrameTime() + 0.1f;

        WebGLLoginLog.LogStep("[WebGLLoader] StartLoad");
    }

    public void StopLoad()
    {
        WebGLPlayerPrefs.DeleteKey(CS_START_REQUIRE_QUERY_FLAG_KEY);
        WebGLPlayerPrefs.DeleteKey(JS_START_REQUIRE_QUERY_FLAG_KEY);
        WebGLPlayerPrefs.DeleteKey(PRELOAD_QUERY_DATA_CACHE_KEY);
        WebGLPlayerPrefs.DeleteKey(PRELOAD_ASSET_START_FLAG_KEY);
        WebGLPlayerPrefs.DeleteKey(PRELOAD_INIT_CFG_END_FLAG_KEY);
        WebGLPlayerPrefs.DeleteKey(PRELOAD_LUA_LOGIN_END_FLAG_KEY);
        WebGLPlayerPrefs.DeleteKey(PRELOAD_INIT_RES_END_FLAG_KEY);

        this.loadResult.isLoading = false;
        this.loadProgressCallback = null;
        this.loadCompeteCallback = null;        
        this.Dispose();
    }

    private void Dispose()
    {
        if(WebGLBundleCache.baseRes != null)
        {
            WebGLBundleCache.baseRes.Dispose();
            WebGLBundleCache.baseRes = null;
        }
        WebGLLoadUtility.Clear();
        WebGLLoadCache.Clear();
        ShaderWarmup.Clear();
        TextWarmup.Clear();
        WebGLStealDownload.Clear();
        WebGLStealLoad.Clear();
        WebGLAssetPools.DestroyGlobalPoolData();
    }

    public void Update()
    {
        UpdateLoadStep();

        WebGLStealDownload.Update();
        WebGLStealLoad.Update();
        WebGLLoadUtility.Update();
        WebGLLoadCache.Update();
        MaterialDatas.Update();

        if (WebGLBundleCache.baseRes != null)
        {
            WebGLBundleCache.baseRes.Update();
        }

        UpdatePreloadStep();
        this.TryUpdateLoadLuaLzmaBundle();
        this.TryDecompressLoadLuaLzmaBundle();
    }

    //==================================================
    // 1. QueryUrl
    private void RequestQueryUrl(string queryUrl)
    {
        int queryIniterState = WebGLPlayerPrefs.GetInt(JS_START_REQUIRE_QUERY_FLAG_KEY, 0);
        if (WebGLChannelAgent.IsWeixin() && queryIniterState == 1)
        {
            string cacheData = WebGLPlayerPrefs.GetString(PRELOAD_QUERY_DATA_CACHE_KEY, "");
            if(!string.IsNullOrEmpty(cacheData))
            {
                UnityEngine.Debug.LogErrorFormat("[WebGLLoader] RequestQueryUrl, Start {0}", queryUrl);
                this.OnLoadStepStart(LoadStepType.QueryUrl);

                WebGLPlayerPrefs.DeleteKey(WebGLLoader.PRELOAD_QUERY_DATA_CACHE_KEY);
                this.OnQueryRequestCallback(queryUrl, true, cacheData);
                return;
            }
        }
        else
        {
            UnityEngine.Debug.LogErrorFormat("[WebGLLoader] RequestQueryUrl, Start {0}", queryUrl);
            this.OnLoadStepStart(LoadStepType.QueryUrl);

            WebGLPlayerPrefs.SetInt(CS_START_REQUIRE_QUERY_FLAG_KEY, 1);

            WebGLLoadUtility.RequestGet(queryUrl, (bool isSucc, string content) =>
            {
                this.OnQueryRequestCallback(queryUrl, isSucc, content);
            }, 8, 15);
        }
    }
    /// <summary>
    /// query url 返回结果会哟
    /// </summary>
    /// <param name="isSucc"></param>
    /// <param name="content"></param>
    private void OnQueryRequestCallback(string queryUrl, bool isSucc, string content)
    {
        if (isSucc)
        {
            this.queryContent = this.DecodeQueryContent(queryUrl, content);

            string invalidReason = string.Empty;
            if (!this.CheckQueryDataIsValid(this.queryContent, out this.queryContentTab, ref invalidReason))
            {
                this.OnLoadFail(LoadStepType.QueryUrl, invalidReason);
                return;
            }

            this.OnLoadStepSuccess(LoadStepType.QueryUrl);

            int checkPkgVertionResult = this.CheckPkgVertion();
            if (checkPkgVertionResult == -1)
            {
                this.OnLoadFail(LoadStepType.ApkUpdate, "执行换包失败");
                return;
            }

            this.OnLoadStepSuccess(LoadStepType.ApkUpdate);

            if (checkPkgVertionResult == 1)
            {
                return;
            }

            string updateUrl = this.queryContentTab.GetValue("param_list", "update_url").ToString().Replace("\\", "");

            string updateUrl2 = string.Empty;
            bool overrideUpdateUrl = false;
            JsonElement element = this.queryContentTab.GetValue("param_list", "update_url2");
            if (element != null && !string.IsNullOrEmpty(element.ToString ()))
            {
                updateUrl2 = element.ToString().Replace("\\", "");
            }

            //如果有指定资源链接，则强制使用指定链接
            if (!string.IsNullOrEmpty(this.loadParams.overrideUpdateUrl))
            {
                UnityEngine.Debug.LogErrorFormat("[WebGLLoader] 注意! 当前正在使用OverrideUpdateUrl, {0}", this.loadParams.overrideUpdateUrl);
                updateUrl = this.loadParams.overrideUpdateUrl;
                updateUrl2 = string.Empty;

                overrideUpdateUrl = true;
            }

            updateUrl = this.UpdateUrlFormat(updateUrl);
            updateUrl2 = this.UpdateUrlFormat(updateUrl2);

            WebGLUpdateUrl.Init(updateUrl, updateUrl2, this.setDataCDNFunc);
            UnityEngine.Debug.LogErrorFormat("[WebGLLoader] RequestQueryUrl Complete, CDN1: {0} CDN2: {1}", updateUrl, updateUrl2);

            //资源
            WebGLAssetBundleManifest.Clear();
            WebGLLoadCache.Initialize();

            string clientIp = string.Empty;
            JsonElement clientIpElement = this.queryContentTab.GetValue("param_list", "client_ip");
            if (clientIpElement != null)
            {
                clientIp = clientIpElement.ToString();
            }
            WebGLLoadUtility.Initialize(clientIp);
            this.SaveFallbackQueryUrl(this.queryContentTab.GetArrayValue("param_list", "fallback_url"));

            string version = this.queryContentTab.GetValue("version_info", "assets_info", "version")?.ToString();
            UnityEngine.Debug.LogFormat("[WebGLLoader] RequestQueryUrl Success {0}, UpdateUrl = {1}, UpdateUrl2 = {2}, version = {3}", queryUrl, updateUrl, updateUrl2, version);

            if (string.IsNullOrEmpty(version) || overrideUpdateUrl || !string.IsNullOrEmpty(this.loadParams.overrideUpdateUrl))
            {
                this.LoadVersionTxt();
            }
            else
            {
                if (version.IndexOf("_") <= 0)
                {
                    UnityEngine.Debug.LogErrorFormat("[WebGLLoader] RequestQueryUrl Fail, version is Invalid {0}  {1}", queryUrl, version);
                    this.OnLoadFail(LoadStepType.QueryUrl, "version is Invalid: " + version);
                    return;
                }
                string[] versions = version.Split("|");
                bool useWebGL2 = this.loadParams.isUseWebGL2;
                string useVersion = versions[0];
                if(this.useDxt || this.isMobileWeb)
                {
                    if(versions.Length < 2 && this.useDxt)
                    {
                        UnityEngine.Debug.LogErrorFormat("[WebGLLoader] RequestQueryUrl Fail，使用了DXT格式，却没有指定版本号 {0} {1}", queryUrl, version);
                    }
                    else if(versions.Length < 2 && this.isMobileWeb)
                    {
                        UnityEngine.Debug.LogErrorFormat("[WebGLLoader] RequestQueryUrl Fail，mobileWeb取不到版本号 {0} {1}", queryUrl, version);
                    }
                    else
                    {
                        useVersion = versions[1];
                    }
                }
                this.assetVersion = useVersion.Split('_')[0];
                UnityEngine.Debug.LogFormat("[WebGLLoader] useVersion = {0}", this.assetVersion); 
                
                WebGLUpdateUrl.SetAssetVersion(assetVersion);
                this.OnLoadStepSuccess(LoadStepType.VersionTxt);
            }
            return;
        }

        if (queryUrl != this.loadParams.auditQueryUrl && curQueryUrlIndex < (this.loadParams.queryUrls.Length - 1))
        {
            this.RequestQueryUrl(this.loadParams.queryUrls[++this.curQueryUrlIndex]);
            return;
        }

        UnityEngine.Debug.LogErrorFormat("[WebGLLoader] RequestQueryUrl Fail {0}", queryUrl);
        this.OnLoadFail(LoadStepType.QueryUrl, "连接服务器失败");
    }

    private void LoadVersionTxt()
    {
        if (!this.loadParams.isLoadAssetBundle)
        {
            this.OnLoadStepSuccess(LoadStepType.VersionTxt);
            this.LoadInitCfgLzma();
        }
        else
        {
            WebGLLoadUtility.DelDiskCacheFile("version.txt");

            System.Random random = new System.Random();
            string useUrl = WebGLUpdateUrl.GetUpdateUrl();
            string url = string.Format("{0}/version.txt?version={1}", useUrl, random.Next(1, 1000000));

            UnityEngine.Debug.LogErrorFormat("[WebGLLoader] LoadVersionTxt, Start {0}", url);
            OnLoadStepStart(LoadStepType.VersionTxt);

            WebGLLoadUtility.RequestGet(url, (bool isSucc, string content) =>
            {
                if (isSucc)
                {
                    this.loadProgressCallback(LoadStepType.VersionTxt, 1);
                    string[] versions = content.Split("|");
                    string useVersion = versions[0];
                    if (this.useDxt)
                    {
                        if(versions.Length < 2)
                        {
                            UnityEngine.Debug.LogErrorFormat("[WebGLLoader] LoadVersionTxt 失败，使用了DXT格式，却没有指定版本号, {0}", content);
                        }
                        else
                        {
                            useVersion = versions[1];
                        }
                    }

                    if (useVersion.IndexOf("_") <= 0)
                    {
                        UnityEngine.Debug.LogErrorFormat("[WebGLLoader] LoadVersionTxt Fail, version is Invalid {0}  {1}", url, useVersion);
                        this.OnLoadFail(LoadStepType.VersionTxt);
                        return;
                    }

                    UnityEngine.Debug.LogErrorFormat("[WebGLLoader] LoadVersionTxt Succes, url = {0}, luaVersion = {1}", url, useVersion);
                    this.assetVersion = useVersion.Split('_')[0];
                    WebGLUpdateUrl.SetAssetVersion(this.assetVersion);
                    this.OnLoadStepSuccess(LoadStepType.VersionTxt);
                }
                else
                {
                    this.MarkUpdateUrlFail(useUrl);

                    if (this.AllUpdateUrlFail())
                    {
                        UnityEngine.Debug.LogErrorFormat("[WebGLLoader] LoadVersionTxt Fail {0}", url);
                        this.OnLoadFail(LoadStepType.VersionTxt);
                        return;
                    }

                    WebGLUpdateUrl.SwitchUpdateUrl(useUrl);
                    this.LoadVersionTxt();
                }
            }, 8, 60);
        }
    }

    private void LoadInitCfgLzma()
    {
        if (!this.loadParams.isLoadAssetBundle)
        {
            this.OnLoadStepStart(LoadStepType.InitCfgLzma);
            this.OnLoadStepSuccess(LoadStepType.InitCfgLzma);
        }
        else
        {
            if (WebGLChannelAgent.IsWeixin())
            {
                bool isPreloadLoadStart = WebGLPlayerPrefs.HasKey(PRELOAD_ASSET_START_FLAG_KEY);
                bool touchLoadEnd = WebGLPlayerPrefs.HasKey(PRELOAD_INIT_CFG_END_FLAG_KEY);
                if (isPreloadLoadStart && !touchLoadEnd)
                {
                    return;
                }
            }
            if (this.loadStepDic[LoadStepType.InitCfgLzma] == State.WaitLoad)
            {
                this.OnLoadStepStart(LoadStepType.InitCfgLzma);
            }

            string useUrl = WebGLUpdateUrl.GetUpdateUrl();
            string filePath = string.Format("lzmas/initcfg_brotli_{1}", useUrl, this.assetVersion);
            string url = string.Format("{0}/{1}", useUrl, filePath);
            UnityEngine.Debug.LogFormat("[WebGLLoader] LoadInitCfg, Start {0}", url);

            WebGLLoadUtility.RequestGetLzma(url, (bool isSucc, SharedBuffer sharedBuffer) =>
            {
                if (isSucc)
                {
                    WebGLInitCfgLzmaBundle.ReadLzma("lzmas/initcfg_brotli", this.assetVersion, sharedBuffer, filePath);
                    this.CreateLoginLuaAssetBundleItems();
                    this.CreateLuaAssetBundleItems();
                    this.OnLoadStepSuccess(LoadStepType.InitCfgLzma);
                    UnityEngine.Debug.LogFormat("[WebGLLoader] LoadInitCfg Success {0}  {1} ", url, sharedBuffer.Length);
                }
                else
                {
                    this.MarkUpdateUrlFail(useUrl);

                    if (this.AllUpdateUrlFail())
                    {
                        UnityEngine.Debug.LogErrorFormat("[WebGLLoader] LoadInitCfg Fail {0}", url);
                        this.OnLoadFail(LoadStepType.InitCfgLzma);
                        return;
                    }

                    WebGLUpdateUrl.SwitchUpdateUrl(useUrl);
                    this.LoadInitCfgLzma();
                }
            }, 8, 60, true);
        }
    }
    private void CreateLoginLuaAssetBundleItems()
    {
        this.logingLuaAbItem = new LuaAssetBundleItem();
        this.logingLuaAbItem.abName = loginLuaLzmaName;
        this.logingLuaAbItem.md5 = this.assetVersion;
        this.logingLuaAbItem.state = State.WaitLoad;
        
    }

    private void CreateLuaAssetBundleItems() 
    {
        Dictionary<string, LuaAssetBundleItem> luaAbDict = new Dictionary<string, LuaAssetBundleItem>();
        foreach (WebGLAssetBundleManifest.LuaAssetBundleItem item in WebGLAssetBundleManifest.luaAbList)
        {
            if(item.name == WebGLLoader.loginLuaLzmaName)
            {
                continue;
            }
            LuaAssetBundleItem luaAbItem = new LuaAssetBundleItem();
            luaAbItem.abName = item.name;
            luaAbItem.md5 = item.md5;
            luaAbItem.state = WebGLLoader.State.WaitLoad;
            if (this.loadParams.isOpenProfile)
            {
                luaAbItem.abName = luaAbItem.abName.Replace("lzmas/", "lzmas/profile/");
                luaAbDict.Add(item.name, luaAbItem);
            }
            else
            {
                luaAbDict.Add(luaAbItem.abName, luaAbItem);
            }
        }

        this.luaBundleItemList.Clear();
        string[] luaLzmaNames = new string[] {
            xinshouLuaLzmaName,
            miscLuaLzmaName,
            gameCfgLuaLzmaName,
            gameLuaLzmaName,
        };
        for (int i = 0; i < luaLzmaNames.Length; i++)
        {
            this.luaBundleItemList.Add(luaAbDict[luaLzmaNames[i]]);
        }
    }

    private void LoadLoginLuaLzma()
    {
        if (!this.loadParams.isLoadAssetBundle)
        {
            this.OnLoadStepStart(LoadStepType.LoginLuaLzma);
            this.OnLoadStepSuccess(LoadStepType.LoginLuaLzma);
        }
        else
        {
            if (WebGLChannelAgent.IsWeixin())
            {
                bool isPreloadLoadStart = WebGLPlayerPrefs.HasKey(PRELOAD_ASSET_START_FLAG_KEY);
                bool touchLoadEnd = WebGLPlayerPrefs.HasKey(PRELOAD_LUA_LOGIN_END_FLAG_KEY);
                if (isPreloadLoadStart && !touchLoadEnd)
                {
                    return;
                }
            }

            if (this.loadStepDic[LoadStepType.LoginLuaLzma] == State.WaitLoad)
            {
                this.OnLoadStepStart(LoadStepType.LoginLuaLzma);
            }

            string useUrl = WebGLUpdateUrl.GetUpdateUrl();
            string filePath = string.Format("{0}_{1}", this.loadParams.isOpenProfile ? 
                WebGLLoader.loginLuaLzmaName.Replace("lzmas/", "lzmas/profile/") : WebGLLoader.loginLuaLzmaName, this.assetVersion);
            string url = string.Format("{0}/{1}", useUrl, filePath);

            WebGLLoadUtility.RequestGetLzma(url, (bool isSucc, SharedBuffer sharedBuffer) =>
            {
                if (isSucc)
                {
                    this.logingLuaAbItem.lzmaBundle = WebGLLuaLzmaBundles.ReadLzma(this.logingLuaAbItem.abName, this.assetVersion, sharedBuffer, filePath, false, !this.loadParams.isOpenProfile);
                    this.luaBundleLoader.TryAddLuaBundle(this.logingLuaAbItem.abName, this.logingLuaAbItem);
                    this.RequireLoginCfgLuaFiles();
                    this.OnLoadStepSuccess(LoadStepType.LoginLuaLzma);
                }
                else
                {
                    this.MarkUpdateUrlFail(useUrl);

                    if (this.AllUpdateUrlFail())
                    {
                        UnityEngine.Debug.LogErrorFormat("[WebGLLoader] LoadLoginLuaLzma Fail {0}", url);
                        this.OnLoadFail(LoadStepType.LoginLuaLzma);
                        return;
                    }

                    WebGLUpdateUrl.SwitchUpdateUrl(useUrl);
                    this.LoadLoginLuaLzma();
                }
            }, 8, 60, true);
        }
    }

    private void RequireLoginCfgLuaFiles()
    {
        if (!this.luaBundleLoader.ReadLuaFileInBundle())
        {
            return;
        }
        float beginTime = UnityEngine.Time.realtimeSinceStartup;
        List<string> abNames = this.logingLuaAbItem.lzmaBundle.GetAllAssetNames();
        List<string> luaPaths = new List<string>(new string[]{ 
            "all_cfg_item_auto", 
            "language",
            "config_usernamefilter",});
        HashSet<string> luaPathSet = new HashSet<string>(luaPaths);

        for (int i = 0; i < abNames.Count; i++)
        {
            string cname = abNames[i];
            if (cname.EndsWith("_auto") && !luaPathSet.Contains(cname))
            {
                luaPaths.Add(cname);
            }
        }

        foreach (string lname in luaPaths)
        {
            this.luaBundleLoader.RequireLuaFile(lname);
        }

        if(WebGLLoginLog.isOpenLog)
        {
            WebGLLoginLog.LogStep(string.Format("[WebGLLoader] RequireLoginCfgLuaFiles: {0}, Count:{1}, Coust:{2}", this.logingLuaAbItem.abName, luaPaths.Count, UnityEngine.Time.realtimeSinceStartup - beginTime));
        }
    }

    private void LoadInitResLzma()
    {
        if (!this.loadParams.isLoadAssetBundle)
        {
            this.TryLoadEditorAssets();
            this.OnLoadStepStart(LoadStepType.InitResLzma);
            this.OnLoadStepSuccess(LoadStepType.InitResLzma);
        }
        else
        {
            if (WebGLChannelAgent.IsWeixin())
            {
                bool isPreloadLoadStart = WebGLPlayerPrefs.HasKey(PRELOAD_ASSET_START_FLAG_KEY);
                bool touchLoadEnd = WebGLPlayerPrefs.HasKey(PRELOAD_INIT_RES_END_FLAG_KEY);
                if (isPreloadLoadStart && !touchLoadEnd)
                {
                    return;
                }
            }
            if (this.loadStepDic[LoadStepType.InitResLzma] == State.WaitLoad)
            {
                this.OnLoadStepStart(LoadStepType.InitResLzma);
            }

            string useUrl = WebGLUpdateUrl.GetUpdateUrl();
            string filePath = string.Format("{0}_{1}", WebGLLzmaBundles.initResLzma, this.assetVersion);
            string url = string.Format("{0}/{1}", useUrl, filePath);
            float beginTime = UnityEngine.Time.realtimeSinceStartup;

            WebGLLoadUtility.RequestGetLzma(url, (bool isSucc, SharedBuffer sharedBuffer) =>
            {
                if (isSucc)
                {
                    UnityEngine.Debug.LogFormat("[WebGLLoader] LoadInitLzmaBundle Success {0}  {1} ", url, sharedBuffer.Length);
                    WebGLLzmaBundles.ReadLzmaAndLoadAB(WebGLLzmaBundles.initResLzma, this.assetVersion, sharedBuffer, filePath);
                    this.TryLoadAssets();
                    this.OnLoadStepSuccess(LoadStepType.InitResLzma);
                }
                else
                {
                    this.MarkUpdateUrlFail(useUrl);

                    if (this.AllUpdateUrlFail())
                    {
                        UnityEngine.Debug.LogErrorFormat("[WebGLLoader] LoadInitResLzmaBundle Fail {0}", url);
                        this.OnLoadFail(LoadStepType.InitResLzma);
                        return;
                    }

                    WebGLUpdateUrl.SwitchUpdateUrl(useUrl);
                    this.LoadInitResLzma();
                }
            }, 8, 60, true);
        }
    }

    private void TryLoadAssets()
    {
        var bundle = WebGLBundleCache.GetAssetBundle("misc/bundle");
        var bundleManifest = WebGLBundleCache.GetAssetBundle("misc/material");

        ShaderWarmup.Initialize(WebGLBundleCache.GetAssetBundle("shaders"));
        TextWarmup.Initialize(bundle);
        MaterialDatas.Initialize(WebGLBundleCache.GetAssetBundle("shaders"));

        WebGLBundleCache.baseRes = new WebGLBaseRes();
        WebGLBundleCache.baseRes.Initialize(bundle.LoadAsset<WebGLBaseResSetting>("baseressetting.asset"));
        WebGLBundleCache.OnBaseResInitialize();

        EmojiTexts.LoadAndBuildEmojiSetting(bundle);

        OptimizeShaderKeywordAsset.ClearInstance();
        bundle.LoadAsset<OptimizeShaderKeywordAsset>("optimizeshaderkeywordasset.asset");
        Nirvana.QualityConfig.ClearInstance();
        bundle.LoadAsset<Nirvana.QualityConfig>("qualityconfig.asset");

        UILods.Initialize(bundle.LoadAsset<UILodsSetting>("uilodssetting.asset"));
        UIViewStealLoad.Initialize(bundle.LoadAsset<UIViewStealLoadSetting>("uiviewstealloadsetting.asset"));
        UIBaseViews.Initialize(bundle.LoadAsset<UIBaseViewSetting>("uibaseviewsetting.asset"));

        var audioSetting = bundle.LoadAsset<WebGLWXAudioSetting>("wxaudiosetting.asset");
        if (WebGLChannelAgent.IsWeixin())
        {
            WebGLWXAudio.SetAudioSetting(audioSetting);
        }
        else if (WebGLChannelAgent.IsByteGame())
        {
            WebGLByteGameAudio.SetAudioSetting(audioSetting);
        }
        else
        {
            WebGLWebAudio.SetAudioSetting(audioSetting);
        }
        var audioProfile = WebGLProfiles.GetProfile(WebGLProfileType.Audio) as WebGLAudioProfile;
        audioProfile.SetAudioSetting(audioSetting);
    }

    private void TryLoadEditorAssets()
    {
        WebGLBundleCache.baseRes = new WebGLBaseRes();
        WebGLBundleCache.baseRes.Initialize(WebGLEditorResourceMgr.LoadObject("misc/bundle", "baseressetting.asset", typeof(WebGLBaseResSetting), true) as WebGLBaseResSetting);
        UIBaseViews.Initialize(WebGLEditorResourceMgr.LoadObject("misc/bundle", "uibaseviewsetting.asset", typeof(UIBaseViewSetting), true) as UIBaseViewSetting);
        StringPool.ReadDataInSo(WebGLEditorResourceMgr.LoadObject("misc/setting", "stringpool.asset", typeof(WebGLStringPoolSetting), true) as WebGLStringPoolSetting);

        EmojiTexts.TryLoadEmojiEditor();
        WebGLEditorResourceMgr.LoadObject("misc/bundle", "optimizeshaderkeywordasset.asset", typeof(OptimizeShaderKeywordAsset), true);
        
        Nirvana.QualityConfig.Instance = WebGLEditorResourceMgr.LoadObject("misc/bundle", "qualityconfig.asset", typeof(Nirvana.QualityConfig), true) as Nirvana.QualityConfig;

        var audioSetting = WebGLEditorResourceMgr.LoadObject("misc/bundle", "wxaudiosetting.asset", typeof(WebGLWXAudioSetting), true) as WebGLWXAudioSetting;
        if (WebGLChannelAgent.IsWeixin())
        {
            WebGLWXAudio.SetAudioSetting(audioSetting);
        }
        else if (WebGLChannelAgent.IsByteGame())
        {
            WebGLByteGameAudio.SetAudioSetting(audioSetting);
        }
        else
        {
            WebGLWebAudio.SetAudioSetting(audioSetting);
        }
    }

    //==============================================================
    private void UpdateLoadStep()
    {
        if (SRPTime.GetFrameTime() < this.nextLoadTime || loadStepDic.Count <= 0)
        {
            return;
        }
        this.nextLoadTime = SRPTime.GetFrameTime() + 0.01f;

        for (int i = 0; i < (int)LoadStepType.Max; i++)
        {
            LoadStepType stepType = (LoadStepType)i;
            if (this.loadStepDic[stepType] == State.WaitLoad)
            {
                if (stepType == LoadStepType.QueryUrl)
                {
                    this.RequestQueryUrl(this.curQueryUrl);
                    break;
                }
                else if (stepType == LoadStepType.InitCfgLzma)
                {
                    this.LoadInitCfgLzma();
                    break;
                }
                else if (stepType == LoadStepType.InitResLzma)
                {
                    this.LoadInitResLzma();
                    break;
                }
                else if (stepType == LoadStepType.LoginLuaLzma)
                {
                    this.LoadLoginLuaLzma();
                    break;
                }
            }
        }
    }

    private void OnLoadStepStart(LoadStepType loadStepType)
    {
        this.loadStepDic[loadStepType] = State.Loading;

        if (WebGLLoginLog.isOpenLog)
        {
            WebGLLoginLog.LogStep(string.Format("[WebGLLoader] OnLoadStepStart: {0}", loadStepType));
        }

        if(loadStepType == LoadStepType.InitCfgLzma)
        {
            ReportMgr.Step((int)ReportSysType.LoadInitCfgLzmaStart);
        }
        if (loadStepType == LoadStepType.LoginLuaLzma)
        {
            ReportMgr.Step((int)ReportSysType.LoadLoginLuaLzmaStart);
        }
    }

    private void OnLoadStepSuccess(LoadStepType loadStepType, float progress = 1)
    {
        if (!this.loadResult.isLoading)
        {
            return;
        }

        if (WebGLLoginLog.isOpenLog)
        {
            WebGLLoginLog.LogStep(string.Format("[WebGLLoader] OnLoadStepSuccess: {0}, {1}", loadStepType, progress));
        }

        if (progress >= 1)
        {
            this.loadStepDic[loadStepType] = State.LoadSucc;

            if ((int)loadStepType + 1 < (int)LoadStepType.Max)
            {
                this.loadStepDic[(LoadStepType)((int)loadStepType + 1)] = State.WaitLoad;
            }
            if (loadStepType == LoadStepType.QueryUrl)
            {
                ReportMgr.Step((int)ReportSysType.LoadQueryUrlSucc);
            }
            if (loadStepType == LoadStepType.InitCfgLzma)
            {
                ReportMgr.Step((int)ReportSysType.LoadInitCfgLzmaSucc);
            }
            if (loadStepType == LoadStepType.LoginLuaLzma)
            {
                ReportMgr.Step((int)ReportSysType.LoadLoginLuaLzmaSucc);
            }
        }

        this.loadProgressCallback(loadStepType, progress);

        foreach (KeyValuePair<LoadStepType, State> keyValuePair in this.loadStepDic)
        {
            if (keyValuePair.Value != State.LoadSucc)
            {
                return;
            }
        }        

        AddPreloadStep(PreLoadStepType.LoginBaseLzma);
        AddPreloadStep(PreLoadStepType.XinshouLuaLzma);
        UpdatePreloadStep();

        WebGLLoadUtility.FlushWxSyncReqDownload();

        UnityEngine.Debug.LogFormat("[WebGLLoader] OnAllSucc!");
        this.loadResult.isSucc = true;
        this.loadResult.isLoading = false;
        this.loadCompeteCallback(this.loadResult);
    }

    private void OnLoadFail(LoadStepType loadStepType, string failedReason = "")
    {
        if (!this.loadResult.isLoading)
        {
            return;
        }

        this.loadStepDic[loadStepType] = State.LoadFail;
        if (loadStepType == LoadStepType.QueryUrl)
        {
            ReportMgr.Step((int)ReportSysType.LoadQueryUrlFail);
        }
        if (loadStepType == LoadStepType.InitCfgLzma)
        {
            ReportMgr.Step((int)ReportSysType.LoadInitCfgLzmaFail);
        }
        if (loadStepType == LoadStepType.LoginLuaLzma)
        {
            ReportMgr.Step((int)ReportSysType.LoadLoginLuaLzmaFail);
        }
        this.loadResult.isSucc = false;
        this.loadResult.failedReason = failedReason;
        this.loadResult.isLoading = false;
        this.loadCompeteCallback(this.loadResult);
    }

    public void LoadLuaLzmaBundles(Action<float> loadLuaProgress, Action<bool> loadLuaComplete, bool isXinshou)
    {
        if (!this.luaBundleLoader.ReadLuaFileInBundle())
        {
            loadLuaProgress(1f);
            loadLuaComplete(true);
            return;
        }
        this.loadLuaComplete = loadLuaComplete;
        this.loadLuaProgress = loadLuaProgress;

        if (this.loadLuaBundleIndex == -1)
        {
            this.loadLuaBundleIndex = 0;
        }
        this.loadLuaBundleTargetIndex = isXinshou ? 0 : this.luaBundleItemList.Count - 1;
        if (this.loadLuaBundleIndex > this.loadLuaBundleTargetIndex)
        {
            loadLuaProgress(1f);
            loadLuaComplete(true);
            return;
        }
        if (WebGLLoginLog.isOpenLog)
        {
            WebGLLoginLog.LogStep(isXinshou ? "[WebGLLoader] LoadXinshouLuaLzmaBundles" : "[WebGLLoader] LoadGameLuaLzmaBundles");
        }
        this.TryUpdateLoadLuaLzmaBundle();
    }

    public void DeCompressLuaLzmaBundles(Action<float> deCompressProgress, Action<bool> deCompressComplete, bool isXinshou)
    {
        if (!this.luaBundleLoader.ReadLuaFileInBundle())
        {
            deCompressProgress(1f);
            deCompressComplete(true);
            return;
        }
        this.deCompressLzmaProgress = deCompressProgress;
        this.deCompressLzmaComplete = deCompressComplete;

        if (this.decompressLuaLzmaIndex == -1)
        {
            this.decompressLuaLzmaIndex = 0;
        }
        this.decompressLuaLzmaTargetIndex = isXinshou ? 0 : this.luaBundleItemList.Count - 1;
        if (this.decompressLuaLzmaIndex > this.decompressLuaLzmaTargetIndex)
        {
            deCompressProgress(1f);
            deCompressComplete(true);
            return;
        }
        if (WebGLLoginLog.isOpenLog)
        {
            WebGLLoginLog.LogStep("[WebGLLoader] DeCompressLuaLzmaBundles");
        }
        this.TryDecompressLoadLuaLzmaBundle();
    }

    private void TryUpdateLoadLuaLzmaBundle()
    {
        if (this.loadLuaBundleIndex == -1 || this.loadLuaBundleTargetIndex == -1)
        {
            return;
        }
        if (this.loadLuaBundleIndex > this.loadLuaBundleTargetIndex)
        {
            return;
        }

        LuaAssetBundleItem luaAbItem = this.luaBundleItemList[this.loadLuaBundleIndex];

        if (luaAbItem.state != State.WaitLoad)
        {
            return;
        }
        luaAbItem.state = State.Loading;
        string useUrl = WebGLUpdateUrl.GetUpdateUrl();
        string url = string.Format("{0}/{1}_{2}", useUrl, luaAbItem.abName, luaAbItem.md5);

        if (WebGLLoginLog.isOpenLog)
        {
            WebGLLoginLog.LogStep(string.Format("[WebGLLoader] LuaLzmaBundles load start: {0}, {1}, {2}", luaAbItem.abName, this.loadLuaBundleTargetIndex , this.loadLuaBundleIndex));
        }
        WebGLLoadUtility.RequestGetLzma(url, this.OnLuaLzmaBundleLoadComplete, 8, 60, true);
    }

    private void OnLuaLzmaBundleLoadComplete(bool isSucc, SharedBuffer sharedBuffer)
    {
        LuaAssetBundleItem luaAbItem = this.luaBundleItemList[this.loadLuaBundleIndex];
        string useUrl = WebGLUpdateUrl.GetUpdateUrl();
        if (isSucc)
        {
            if (WebGLLoginLog.isOpenLog)
            {
                WebGLLoginLog.LogStep(string.Format("[WebGLLoader] LuaLzmaBundles load complete: {0}, {1}, {2}", luaAbItem.abName, this.loadLuaBundleTargetIndex, this.loadLuaBundleIndex));
            }
            luaAbItem.sharedBuffer = sharedBuffer;
            luaAbItem.state = State.LoadSucc;

            this.loadLuaBundleIndex++;
            if (this.loadLuaProgress != null)
            {
                this.loadLuaProgress(1f * this.loadLuaBundleIndex / (this.loadLuaBundleTargetIndex + 1));
            }
            //统一表明目前以加载到进度为止
            if (this.loadLuaBundleIndex > this.loadLuaBundleTargetIndex)
            {
                this.loadLuaComplete(true);
            }
        }
        else
        {
            this.MarkUpdateUrlFail(useUrl);

            if (this.AllUpdateUrlFail())
            {
                luaAbItem.state = State.LoadFail;
                UnityEngine.Debug.LogErrorFormat("[WebGLLoader] TryUpdateLoadLuaLzmaBundle Fail {0}  {1}", luaAbItem.abName, luaAbItem.md5);
                this.loadLuaComplete(false);
                return;
            }

            WebGLUpdateUrl.SwitchUpdateUrl(useUrl);
            luaAbItem.state = State.WaitLoad;
        }
    }

    private void TryDecompressLoadLuaLzmaBundle()
    {
        if (this.decompressLuaLzmaIndex == -1 || this.decompressLuaLzmaTargetIndex == -1)
        {
            return;
        }
        if (this.decompressLuaLzmaIndex > this.decompressLuaLzmaTargetIndex)
        {
            return;
        }

        LuaAssetBundleItem luaAbItem = this.luaBundleItemList[this.decompressLuaLzmaIndex];
        string filePath = string.Format("{0}_{1}", luaAbItem.abName, luaAbItem.md5);
        bool loadCfgAbInPc = luaAbItem.abName == WebGLLoader.miscLuaLzmaName ? true : false;

        if(loadParams.isOpenProfile){ loadCfgAbInPc = true; }
        luaAbItem.lzmaBundle = WebGLLuaLzmaBundles.ReadLzma(luaAbItem.abName, luaAbItem.md5, luaAbItem.sharedBuffer, filePath, loadCfgAbInPc, !this.loadParams.isOpenProfile);
        luaAbItem.sharedBuffer = null;
        string key = this.loadParams.isOpenProfile ? luaAbItem.abName.Replace("lzmas/profile/", "lzmas/") : luaAbItem.abName;
        this.luaBundleLoader.TryAddLuaBundle(key, luaAbItem);
        luaAbItem.state = State.DecompressEnd;
        this.decompressLuaLzmaIndex++;
        
        if(key == WebGLLoader.gameCfgLuaLzmaName)
        {
            this.RequireAllLuaFiles (luaAbItem);
            this.luaBundleLoader.ReleaseLuaAbBuffer(WebGLLoader.gameCfgLuaLzmaName, DestroyType.CLUA);
        }

        if (this.deCompressLzmaProgress != null)
        {
            this.deCompressLzmaProgress(1f * this.decompressLuaLzmaIndex / (this.decompressLuaLzmaTargetIndex + 1));
        }

        //统一表明目前反解完结
        if (this.decompressLuaLzmaIndex > this.decompressLuaLzmaTargetIndex)
        {
            if (WebGLLoginLog.isOpenLog)
            {
                WebGLLoginLog.LogStep("[WebGLLoader] AllLuaLzmaBundles decompress complete");
            }

            this.deCompressLzmaComplete(true);
        }
        
    }

    private void RequireAllLuaFiles(LuaAssetBundleItem abItem)
    {
        float beginTime = UnityEngine.Time.realtimeSinceStartup;
        List<string> luaNames = abItem.lzmaBundle.GetAllAssetNames();
        for (int i = 0; i < luaNames.Count; i++)
        {
            this.luaBundleLoader.RequireLuaFile(luaNames[i]);
        }
        WebGLLoginLog.LogStep(string.Format("[WebGLLoader] RequireAllLuaFiles: {0}, Count:{1}, Cost:{2}", abItem.abName, luaNames.Count, UnityEngine.Time.realtimeSinceStartup - beginTime));
    }

    //===================================================
    /// <summary>
    /// Preload
    /// </summary>
    public void AddPreloadStep(PreLoadStepType loadStepType)
    {
        if (this.preloadStepDic[loadStepType] == State.None)
        {
            this.preloadStepDic[loadStepType] = State.WaitLoad;
        }
    }

    public void StopPreloadStep(PreLoadStepType loadStepType)
    {
        if (this.preloadStepDic[loadStepType] == State.WaitLoad ||
            this.preloadStepDic[loadStepType] == State.Loading)
        {
            this.preloadStepDic[loadStepType] = State.LoadCancel;
        }
    }

    private void OnCompletePreloadStep(PreLoadStepType loadStepType)
    {
        this.preloadStepDic[loadStepType] = State.LoadSucc;

        if (this.preloadStepDic[PreLoadStepType.GamebaseLzma] == State.LoadSucc && 
            this.preloadStepDic[PreLoadStepType.GameAttachLzma] == State.LoadSucc && 
            this.preloadStepDic[PreLoadStepType.MainUIAliasSpriteAtlas] == State.LoadSucc)
        {
            if (this.gameBaseLzmaLoadSuccCallback != null)
            {
                this.gameBaseLzmaLoadSuccCallback();
                this.gameBaseLzmaLoadSuccCallback = null;
            }
        }
        if (loadStepType == PreLoadStepType.FontDefaultTTF)
        {
            TextWarmup.StartWarmup(0.03f, 0.3f);
        }
        WebGLLoginLog.LogStep(string.Format("[WebGLLoader] OnCompletePreloadStep: {0}", loadStepType));
    }

    public void RegisterGameBaseLzmaLoadSuccCallback(Action callback)
    {
        this.gameBaseLzmaLoadSuccCallback = callback;
        if ((
            this.preloadStepDic[PreLoadStepType.GamebaseLzma] == State.LoadSucc &&
            this.preloadStepDic[PreLoadStepType.GameAttachLzma] == State.LoadSucc &&
            this.preloadStepDic[PreLoadStepType.MainUIAliasSpriteAtlas] == State.LoadSucc) ||
            !SystemInfos.GetIsAssetBundle())
        {
            if (this.gameBaseLzmaLoadSuccCallback != null)
            {
                this.gameBaseLzmaLoadSuccCallback();
                this.gameBaseLzmaLoadSuccCallback = null;
            }
        }
    }

    private void UpdatePreloadStep()
    {
        if (SRPTime.GetFrameTime() < this.nextPreloadTime
            || !SystemInfos.GetIsAssetBundle() || preloadStepDic.Count == 0)
        {
            return;
        }
        int loadingCount = 0;
        int waitLoadCount = 0;
        for (int i = 0; i < (int)PreLoadStepType.Max; i++)
        {
            if (this.preloadStepDic[(PreLoadStepType)i] == State.WaitLoad)
            {
                waitLoadCount++;
            }
            else if(this.preloadStepDic[(PreLoadStepType)i] == State.Loading)
            {
                loadingCount++;
            }
        }
        if (waitLoadCount == 0 || loadingCount > 0)
        {
            return;
        }
        this.nextPreloadTime = SRPTime.GetFrameTime() + 0.05f;

        for ( int i = 0; i < (int)PreLoadStepType.Max; i++)
        {
            PreLoadStepType stepType = (PreLoadStepType)i;
            if (this.preloadStepDic[stepType] == State.WaitLoad)
            {
                this.preloadStepDic[stepType] = State.Loading;

                if (stepType == PreLoadStepType.LoginBaseLzma)
                {
                    WebGLLoginLog.LogStep("[WebGLLoader] UpdatePreloadStep: LoginBaseLzma");
                    this.LoadLzmaAndLoadAB(WebGLLzmaBundles.loginBaseresLzma, (bool isSucc) =>
                    {
                        this.OnCompletePreloadStep(stepType);
                    }, WebGLLoadUtility.LoadPriority.Preload);
                }
                else if (stepType == PreLoadStepType.LoginCgAB)
                {
                    WebGLLoginLog.LogStep("[WebGLLoader] UpdatePreloadStep: LoginCgAB");
                    this.LoadLoginCGAB((bool isSucc) =>
                    {
                        this.OnCompletePreloadStep(stepType);
                    });
                }
                else if (stepType == PreLoadStepType.XinshouLuaLzma)
                {
                    WebGLLoginLog.LogStep("[WebGLLoader] UpdatePreloadStep: XinshouLuaLzma");
                    this.LoadLuaLzmaBundles((float value) =>
                    {
                    }, (bool isSucc) =>
                    {
                        this.OnCompletePreloadStep(stepType);
                    }, true);
                }
                else if (stepType == PreLoadStepType.GameLuaLzma)
                {
                    WebGLLoginLog.LogStep("[WebGLLoader] UpdatePreloadStep: GameLuaLzma");
                    this.LoadLuaLzmaBundles((float value) =>
                    {
                    }, (bool isSucc) =>
                    {
                        this.OnCompletePreloadStep(stepType);
                    }, false);
                }
                else if (stepType == PreLoadStepType.GamebaseLzma)
                {
                    WebGLLoginLog.LogStep("[WebGLLoader] UpdatePreloadStep: GamebaseLzma");
                    this.LoadLzmaAndLoadAB(WebGLLzmaBundles.gameBaseres_lzma, (bool isSucc) =>
                    {
                        this.OnCompletePreloadStep(stepType);
                    }, WebGLLoadUtility.LoadPriority.Preload);
                }
                else if (stepType == PreLoadStepType.XinshouSceneLzma)
                {
                    WebGLLoginLog.LogStep("[WebGLLoader] UpdatePreloadStep: XinshouSceneLzma");
                    this.LoadLzmaAndLoadAB(WebGLLzmaBundles.xinshouscene_lzma, (bool isSucc) =>
                    {
                        this.OnCompletePreloadStep(stepType);
                    }, WebGLLoadUtility.LoadPriority.Preload);
                }
                else if (stepType == PreLoadStepType.GameSceneAB)
                {
                    if (!string.IsNullOrEmpty(this.preloadParams.gameSceneBundleName))
                    {
                        WebGLLoginLog.LogStep(string.Format("[WebGLLoader] UpdatePreloadStep: GameSceneAB, {0}", this.preloadParams.gameSceneBundleName));
                        WebGLLoadUtility.StealDownload(this.preloadParams.gameSceneBundleName, true, (string name, bool isSucc) =>
                        {
                            this.OnCompletePreloadStep(stepType);
                        }, 60);
                    }
                    else
                    {
                        this.OnCompletePreloadStep(stepType);
                    }
                }
                else if (stepType == PreLoadStepType.GameAttachLzma)
                {
                    WebGLLoginLog.LogStep("[WebGLLoader] UpdatePreloadStep: GameAttachLzma");
                    this.LoadLzmaAndLoadAB(WebGLLzmaBundles.gameAttachres_lzma, (bool isSucc) =>
                    {
                        this.OnCompletePreloadStep(stepType);
                    }, WebGLLoadUtility.LoadPriority.Preload);
                }
                else if (stepType == PreLoadStepType.MainUIAliasSpriteAtlas)
                {
                    WebGLLoginLog.LogStep("[WebGLLoader] UpdatePreloadStep: MainUIAliasSpriteAtals");
                    if (WebGLGameEngineEvent.roleLevel >= WebGLAliasAtlas.aliasAtlasName_Xinshou0_Level)
                    {
                        this.LoadSpriteAtlas(WebGLAliasAtlas.aliasAtlasAbName_MainUI, (bool isSucc) =>
                        {
                            this.OnCompletePreloadStep(stepType);
                        });
                    }
                    else
                    {
                        this.OnCompletePreloadStep(stepType);
                    }
                }
                else if (stepType == PreLoadStepType.FontDefaultTTF)
                {
                    WebGLLoginLog.LogStep("[WebGLLoader] UpdatePreloadStep: FontDefaultTTF");
                    WebGLLoadUtility.StealDownload("font_ttfs", true, (string name, bool isSucc) =>
                    {
                        this.OnCompletePreloadStep(stepType);
                    }, 60);
                }
                else if (stepType == PreLoadStepType.Xinshou0Lzma)
                {
                    WebGLLoginLog.LogStep("[WebGLLoader] UpdatePreloadStep: Xinshou0Lzma");
                    this.LoadLzmaAndLoadAB(WebGLLzmaBundles.xinshou0_lzma, (bool isSucc) =>
                    {
                        this.OnCompletePreloadStep(stepType);
                    }, WebGLLoadUtility.LoadPriority.Preload);
                }
                else if (stepType == PreLoadStepType.Xinshou1Lzma)
                {
                    WebGLLoginLog.LogStep("[WebGLLoader] UpdatePreloadStep: Xinshou1Lzma");
                    this.LoadLzmaAndLoadAB(WebGLLzmaBundles.xinshou1_lzma, (bool isSucc) =>
                    {
                        this.OnCompletePreloadStep(stepType);
                    }, WebGLLoadUtility.LoadPriority.Preload);
                }
                else if (stepType == PreLoadStepType.StealXinshou)
                {
                    WebGLLoginLog.LogStep("[WebGLLoader] UpdatePreloadStep: StealXinshou");
                    WebGLStealLoad.StartSteal();
                    WebGLStealDownload.StartStealXinshou();
                    UIViewStealLoad.StartSteal();
                    this.OnCompletePreloadStep(stepType);
                }
                break;
            }
        }
    }

    private void LoadLzmaAndLoadAB(string lzmaName, Action<bool> complete = null, WebGLLoadUtility.LoadPriority loadPriority = WebGLLoadUtility.LoadPriority.Preload)
    {
        if (!WebGLLzmaBundles.IsValid(lzmaName))
        {
            if (complete != null)
            {
                complete(true);
            }
            return;
        }

        string abName = WebGLLzmaBundles.GetFirstABName(lzmaName);
        if(string.IsNullOrEmpty(abName))
        {
            if (complete != null)
            {
                complete(false);
            }
            return;
        }
        WebGLLoginLog.LogStep(string.Format("[WebGLLoader] LoadLzmaAndLoadAB start, lzmaname = {0}", lzmaName));

        WebGLLoadUtility.DownloadAssetBundle(abName, (UnityEngine.AssetBundle bundle, WebGLLoadUtility.LoadResult loadResult) =>
        {
            WebGLLoginLog.LogStep(string.Format("[WebGLLoader] LoadLzmaAndLoadAB complete,  lzmaname = {0}", lzmaName));
            bool isSucc = loadResult == WebGLLoadUtility.LoadResult.Succeed;
            if (isSucc)
            {
                WebGLBundleCache.TryDecAssetBundleRef(abName);
            }
            if (complete != null)
            {
                complete(isSucc);
            }
        }, loadPriority);
    }

    private void LoadLoginCGAB(Action<bool> complete = null)
    {
        if(this.preloadParams.loginCgs.Count <= 0  || this.preloadStepDic[PreLoadStepType.LoginCgAB] == State.LoadCancel)
        {
            complete(true);
            return;
        }

        string abName = this.preloadParams.loginCgs[0];
        this.preloadParams.loginCgs.RemoveAt(0);
        WebGLLoginLog.LogStep(string.Format("[WebGLLoader] LoadLoginCGAB start, abName = {0}", abName));
        string assetName = Path.GetFileNameWithoutExtension(abName).Replace("_prefab", ".prefab");
        WebGLPreLoad.LoadAsset(abName, assetName, typeof(UnityEngine.GameObject), () => 
        {
            WebGLLoginLog.LogStep(string.Format("[WebGLLoader] LoadLoginCGAB complete,  abName = {0}", abName));
            this.LoadLoginCGAB(complete);
        }, WebGLLoadUtility.LoadPriority.Normal, 30, true);
    }

    private void LoadSpriteAtlas(string abName, Action<bool> complete)
    {
        AssetLoadPools.LoadAsset(abName, "images_atlas.spriteatlas", typeof(UnityEngine.U2D.SpriteAtlas), (int loadId, UnityEngine.Object asset) =>
        {
            AssetLoadPools.Release(loadId);
            complete(asset != null);
        }, WebGLLoadUtility.LoadPriority.Preload, false);
    }
    //==============================================================
    private string DecodeQueryContent(string queryUrl, string queryContent)
    {
        if (queryUrl == this.loadParams.auditQueryUrl)
        {
            string decodeKey = "QUERY_DECODE_KEY_PLACEHOLDER";
            return DecodeUtility.UrlDecode(DecodeUtility.DecodeBase64(queryContent, decodeKey));
        }
        return queryContent;
    }

    private bool CheckQueryDataIsValid(string queryContent, out JsonObject queryContentTab, ref string invalidReason)
    {
        try
        {
            queryContentTab = (JsonObject)Json.Analysis.JsonConvert.AnalysisJson(queryContent);
        }
        catch (Exception)
        {
            queryContentTab = null;
            invalidReason = "Query解析失败";
            return false;
        }

        JsonElement ret = queryContentTab.GetValue("ret");
        if (ret != null && ret.ToString() == "login block")
        {
            JsonElement ip = queryContentTab.GetValue("msg", "ip");
            if (ip != null && !string.IsNullOrEmpty(ip.ToString()))
            {
                invalidReason = string.Format("IP已被封禁：{0}", ip.ToString());
                return false;
            }
            JsonElement device = queryContentTab.GetValue("msg", "device");
            if (device != null && !string.IsNullOrEmpty(device.ToString()))
            {
                invalidReason = string.Format("您的设备已被封禁,设备为:{0}", device.ToString());
                return false;
            }
            invalidReason = string.Format("您的设备已被封禁");
            return false;
        }
        if (queryContentTab.GetValue("param_list", "update_url") == null)
        {
            invalidReason = string.Format("更新url获取失败：{0}", queryContent);
            return false;
        }
        return true;
    }
    /// <summary>
    /// 检查包的version;决定是否换包；
    /// </summary>
    /// <returns></returns>
    private int CheckPkgVertion()
    {
        return 0;
    }

    /// <summary>
    /// 更新地址统一转换
    /// </summary>
    /// <param name="updateUrl"></param>
    /// <returns></returns>
    private string UpdateUrlFormat(string updateUrl)
    {
        if (string.IsNullOrEmpty(updateUrl))
        {
            return string.Empty;
        }
        if (updateUrl.EndsWith("/"))
        {
            updateUrl = updateUrl.Substring(0, updateUrl.Length - 1);
        }
        //dxt
        if (useDxt)
        {
            updateUrl += "/dxt";
        }
        if (updateUrl.EndsWith("/Web"))
        {
            updateUrl = updateUrl + (this.isMobileWeb ? "/Mobile" : "/PC");
        }

        return updateUrl;
    }

    private void MarkUpdateUrlFail(string failUrl)
    {
        if (failUrl == WebGLUpdateUrl.UpdateUrl1)
        {
            this.updateUrl1Fail = true;
        }
        else if (failUrl == WebGLUpdateUrl.UpdateUrl2)
        {
            this.updateUrl2Fail = true;
        }
    }

    private bool AllUpdateUrlFail()
    {
        return this.updateUrl1Fail && (string.IsNullOrEmpty(WebGLUpdateUrl.UpdateUrl2) || this.updateUrl2Fail);
    }

    private void SaveFallbackQueryUrl(JsonArray fallbackUrlData)
    {
        if (this.saveFallbackUrlCallback != null)
        {
            this.saveFallbackUrlCallback(fallbackUrlData);
        }
    }
}

#endif
