/*
 * Static channel agent that answers platform questions from a WebGLPlatSetting asset, builds query
 * URLs, and routes SDK callbacks to login, logout and generic events. Initialize must run first:
 * it loads platSetting and registers OnNavigaCallBack with VALDELORManagerHandler, and most checks
 * read platSetting without a null test. Query URLs are built from stored fallback URLs (saved per
 * channel id) plus the SDK or asset queryUrl. They are split into audit entries (those containing
 * '?') and normal entries, then filled with channel, package, base64 SDK data, device id and OS.
 * The first pixel ratio seen is kept as a persisted default, and PixelRatioScale relates it to the
 * current ratio.
 */
using System.Linq;
using SrpEngine.WebGL;
using UnityEngine;
using SrpEngine;
using System;
using VALDELOR;
using Json.Analysis;
using LuaInterface;

/// <summary>
/// 渠道代理类
/// </summary>
public class WebGLChannelAgent
{
    /// <summary>
    /// 平台设置
    /// </summary>
    public static WebGLPlatSetting platSetting;

    /// <summary>
    /// LoginEvent is raised by the SDK "LoginCallBack" and also directly by Login when no SDK is
    /// used. LoginEvent2 only comes from "LoginCallBack2".
    /// </summary>
    public static Action<string> LoginEvent;
    public static Action<string> LoginEvent2;
    public static Action<string> LogoutEvent;
    /// <summary>
    /// Receives the whole decoded string array for any SDK callback whose tag is not a login or
    /// logout tag.
    /// </summary>
    public static Action<string[]> FromJSCallbackEvent;

    /// <summary>
    /// 初始化
    /// </summary>
    [NoToLua]
    public static void Initialize()
    {
        // Loads the asset named WebGLPlatSetting from a Resources folder. If it is missing, the
        // method logs and returns before registering the SDK callback, and platSetting stays null.
        platSetting = Resources.Load<WebGLPlatSetting>("WebGLPlatSetting");
        if (null == platSetting)
        {
            UnityEngine.Debug.LogErrorFormat("[WebGLChannelAgent] Error! 没有找到WebGLPlatSetting");
            return;
        }
        // The success message is written at error level through LogErrorFormat.
        UnityEngine.Debug.LogErrorFormat("[WebGLChannelAgent] Initialize Scucess! {0}", platSetting.GetInfo());

        //注册渠道SDK回调
        VALDELORManagerHandler.Instance.SetNavigaCallBack(OnNavigaCallBack);

        if (platSetting.queryUrl.StartsWith("http://192.168"))
        {
            UnityEngine.Debug.LogErrorFormat("[WebGLChannelAgent] 注意：当前处于内网");
            //内网
            SrpEngine.SystemInfos.SetIsInsideNetWork(true);
        }

        return;
    }

    /// <summary>
    /// 是微信平台
    /// </summary>        
    public static bool IsWeixin()
    {
        // The only platform check that tolerates a null platSetting; it returns false in that
        // case.
        if (platSetting != null && platSetting.platType == WebGLPlatType.WebGL_WX)
        {
            return true;
        }
        return false;
    }

    public static bool IsQQ()
    {
        // QQ is decided by the SDK handler, not by platSetting.platType.
        return VALDELORManagerHandler.Instance.IsQQ();
    }

    public static bool IsHwQuick() {
        return platSetting.platType == WebGLPlatType.WebGL_HW_QUICK;
    }

    public static bool IsOPPO() {
        return platSetting.platType == WebGLPlatType.WebGL_OPPO;
    }

	public static bool IsVIVO() {
		return platSetting.platType == WebGLPlatType.WebGL_VIVO;
	}

	public static bool IsXIAOMI() {
		return platSetting.platType == WebGLPlatType.WebGL_XIAOMI;
	}
	
	public static bool IsMgc() {
		return platSetting.platType == WebGLPlatType.WebGL_MGC;
	}
	
    public static bool IsByteGame()
    {
        return platSetting.platType == WebGLPlatType.WebGL_ByteGame;
    }
    /// <summary>
    /// 是WEB平台
    /// </summary>
    /// <returns></returns>
    public static bool IsWeb()
    {
        return platSetting.platType == WebGLPlatType.WebGL_Web;
    }

    /// <summary>
    /// 是APP
    /// </summary>
    /// <returns></returns>
    public static bool IsApp()
    {
        // True for any of the three app types: Android, iOS or Windows.
        return platSetting.platType == WebGLPlatType.WebGL_AndroidApp || platSetting.platType == WebGLPlatType.WebGL_IOSApp || platSetting.platType == WebGLPlatType.WebGL_WindowsApp;
    }

    /// <summary>
    /// 是AndroidAPP
    /// </summary>
    /// <returns></returns>
    public static bool IsAndroidApp()
    {
        return platSetting.platType == WebGLPlatType.WebGL_AndroidApp;
    }

    /// <summary>
    /// 是IOSAPP
    /// </summary>
    /// <returns></returns>
    public static bool IsIOSApp()
    {
        return platSetting.platType == WebGLPlatType.WebGL_IOSApp;
    }

    public static bool IsWindows()
    {
        return platSetting.platType == WebGLPlatType.WebGL_WindowsApp;
    }

    /// <summary>
    /// 是否要SDK
    /// </summary>
    /// <returns></returns>
    public static bool NeedSDK()
    {
        return platSetting.needSDK;
    }

    /// <summary>
    /// 获取平台类型
    /// </summary>
    /// <returns></returns>
    public static WebGLPlatType GetPlatType()
    {
        return platSetting.platType;
    }
    /// <summary>
    /// 保存fallback地址
    /// </summary>
    /// <param name="fallbackUrlData"></param>
    public static void SaveFallbackUrl(Json.Analysis.JsonArray fallbackUrlData)
    {
        // The pattern `is not JsonArray` is also true for null, so a null argument returns without
        // writing anything.
        if (fallbackUrlData is not Json.Analysis.JsonArray)
        {
            return;
        }
        string urlStr = string.Empty;
        for (int i = 0; i < (fallbackUrlData as Json.Analysis.JsonArray).Count; i++)
        {
            urlStr += fallbackUrlData[i].ToString().Replace("\\", ""); ;
            // Commas go between entries only: ["a","b"] is stored as "a,b", and an empty array
            // stores an empty string.
            if (i != (fallbackUrlData as Json.Analysis.JsonArray).Count - 1)
            {
                urlStr += ",";
            }
        }
        WebGLPlayerPrefs.SetString(GetFallbackUrlSaveKey(), urlStr);
    }
    private const string FALLBACK_URL_SAVE_KEY = "WebGLChannelAgent_QueryFallbackUrls";
    [NoToLua]
    private static string GetFallbackUrlSaveKey() {
        string channelID = GetChannelID();
        return FALLBACK_URL_SAVE_KEY + channelID;
    }
    [NoToLua]
    public static string[] GetInitUrls(bool getAudit) {
        // The list is borrowed from ListPool, copied to an array, and released, so the pooled list
        // never leaves this method.
        System.Collections.Generic.List<string> urlList = ListPool<string>.Get();
        string fallbackUrl = WebGLPlayerPrefs.GetString(GetFallbackUrlSaveKey(), "");
        string queryUrl = string.Empty;
        if (NeedSDK()) {
            // With the SDK, queryUrl comes from the SDK config key "queryUrl"; otherwise it comes
            // from the asset.
            queryUrl = VALDELORManagerHandler.Instance.GetSdkConfig().GetValue("queryUrl").ToString();
        }
        else {
            queryUrl = platSetting.queryUrl;
        }
        string urlStr = string.Empty;
        // Stored fallback URLs come first: stored "a,b" with queryUrl "c" gives "a,b,c".
        if (!string.IsNullOrEmpty(fallbackUrl)) {
            urlStr = fallbackUrl + "," + queryUrl;
        }
        else {
            urlStr = queryUrl;
        }
        // StringSplitOptions.None keeps empty entries. With no fallback and an empty queryUrl, the
        // single entry "" has no '?' and lands in the normal list.
        string[] arr = urlStr.Split(',', System.StringSplitOptions.None);
        foreach (var url in arr) {
            // A '?' marks an audit URL. getAudit true keeps only those, and false keeps only the
            // rest.
            bool isAudit = url.Contains('?');
            if (getAudit) {
                if (isAudit) {
                    urlList.Add(url);
                }
            }
            else {
                if (!isAudit) {
                    urlList.Add(url);
                }
            }
        }
        string[] tempArr = urlList.ToArray();
        ListPool<string>.Release(urlList);
        return tempArr;
    }

    private static string[] GetQueryUrlArray(bool getAudit = false) {
        var urlArr = GetInitUrls(getAudit);
        for (int i = 0; i < urlArr.Length; i++) {
            // Formats the entries in place on the new array returned by GetInitUrls.
            urlArr[i] = QueryUrlFormat(urlArr[i]);
        }
        return urlArr;
    }

    /// <summary>
    /// 获取审核查询url
    /// </summary>
    /// <returns></returns>
    public static string GetAuditQueryUrl() {
        string url = string.Empty;
        var urlArr = GetQueryUrlArray(true);
        // Uses the first audit URL, or returns an empty string when there is none.
        if (urlArr.Length > 0) {
            url = urlArr[0];
        }
        return url;
    }

    /// <summary>
    /// 获取查询url
    /// </summary>
    /// <returns></returns>
    public static string[] GetQueryUrls() {
        var urlArr = GetQueryUrlArray();
        return urlArr;
    }


    /// <summary>
    /// All five values are computed before the branch, so the SDK config and device id are read
    /// even for template URLs.
    /// </summary>
    private static string QueryUrlFormat(string initUrl) {
        // 平台
        string plat = GetChannelID();
        // 包名
        string pkg = GetPkg();
        // sdk配置数据
        string sdkConfigData = GetSdkConfigData();
        // 设备id
        string deviceId = ReportMgr.GetDeviceID();
        // 系统
        string os = GetOSStr();

        // A URL that already has '?' is treated as a template. {{plat}}, {{pkg}}, {{device}},
        // {{os}} and {{data}} are filled in, and {{asset}} and {{speed}} become empty.
        if (initUrl.Contains('?')) {
            var urlFormatStr = initUrl
                .Replace("{{plat}}", plat)
                .Replace("{{pkg}}", pkg)
                .Replace("{{asset}}", string.Empty)
                .Replace("{{device}}", deviceId)
                .Replace("{{os}}", os)
                .Replace("{{speed}}", string.Empty)
                .Replace("{{data}}", sdkConfigData);
            return urlFormatStr;
        }

        return string.Format("{0}?os={1}&plat={2}&pkg={3}&data={4}&device={5}", initUrl, os, plat, pkg, sdkConfigData, deviceId);
    }


    public static string GetPkg() {
        // Without the SDK the package name is empty.
        if (NeedSDK()) {
            return VALDELORManagerHandler.Instance.GetSdkConfig().GetValue("pkg").ToString();
        }
        return string.Empty;
    }

    public static string GetSdkConfigData() {
        if (NeedSDK()) {
            // A missing "data" entry becomes an empty string before encoding. Otherwise the entry
            // is cast to JsonObject and its text is passed to StringUtil.ToBase64Str.
            var val = VALDELORManagerHandler.Instance.GetSdkConfig().GetValue("data");
            string data = string.Empty;
            if (val != null) {
                data = ((Json.Analysis.JsonObject)val).ToString();
            }
            return StringUtil.ToBase64Str(data);
        }
        return string.Empty;
    }

    public static string GetChannelID()
    {
        // Checks three sources in order: a non-empty param_list.channel_id from the query content,
        // then the SDK config "channelid" when the SDK is needed, then platSetting.channelId.
        var content = GameRoot.GetQueryContentTab();
        if (content != null)
        {
            var chanelIDVal = content.GetValue("param_list", "channel_id");
            if (chanelIDVal != null)
            {
                string chanelID = chanelIDVal.ToString();
                if (chanelID != string.Empty)
                {
                    return chanelID;
                }
            }
        }
        if (NeedSDK())
        {
            return VALDELORManagerHandler.Instance.GetSdkConfig().GetValue("channelid").ToString();
        }
        return platSetting.channelId;
    }

    [NoToLua]
    public static string GetOSStr()
    {
        // Returns "windows" on every platform.
        return "windows";
    }

    /// <summary>
    /// 设置帧率
    /// </summary>
    /// <param name="fps"></param>
    public static void SetTargetFramerate(int fps)
    {
        Debug.LogFormat("[WebGLChannelAgent] SetTargetFramerate {0}", fps);

        // On WeChat the call is logged but Application.targetFrameRate is left unchanged.
        if (IsWeixin())
        {
            return;
        }
        Application.targetFrameRate = fps;
    }

    /// <summary>
    /// 获取设备像素比
    /// </summary>
    /// <returns></returns>
    public static float GetDevicePixelRatio()
    {
        return WebGLJSUtility.WebJS_GetDevicePixelRatio();
    }

    /// <summary>
    /// 0 means the default has not been resolved yet in this session.
    /// </summary>
    private static float defaultPixelRatio = 0;
    /// <summary>
    /// The ratio of the default pixel ratio to the last one set. It starts at 1.
    /// </summary>
    public static float PixelRatioScale = 1;
    private const string DEFAULT_PIXEL_RATIO_SAVE_KEY = "QualityData.default_pixel_ratio";
    public static float GetDefaultPixelRatio() {
        // A stored value takes priority over the live device ratio, and the result is written
        // back. If the stored value is 0, the field stays 0 and the lookup repeats on the next
        // call.
        if (defaultPixelRatio == 0) {
            if (WebGLPlayerPrefs.HasKey(DEFAULT_PIXEL_RATIO_SAVE_KEY)) {
                defaultPixelRatio = WebGLPlayerPrefs.GetFloat(DEFAULT_PIXEL_RATIO_SAVE_KEY, 0);
            }
            else {
                defaultPixelRatio = GetDevicePixelRatio();
            }
            WebGLPlayerPrefs.SetFloat(DEFAULT_PIXEL_RATIO_SAVE_KEY, defaultPixelRatio);
        }
        return defaultPixelRatio;
    }
    /// <summary>
    /// 设置像素比
    /// </summary>
    /// <param name="pixelRatio"></param>
    public static void SetDevicePixelRatio(float pixelRatio) {
        Debug.LogFormat("[WebGLChannelAgent] SetDevicePixelRatio {0}", pixelRatio);
        // For example, a default of 3 with pixelRatio 1.5 gives a scale of 2. The default is
        // resolved before the new ratio is sent to JS, so the first call records the device's own
        // ratio.
        PixelRatioScale = GetDefaultPixelRatio() / pixelRatio;
        WebGLJSUtility.WebJS_SetDevicePixelRatio(pixelRatio);
        SrpEngine.SystemInfos.SetDevicePixelRatio(pixelRatio);
    }

    /// <summary>
    /// 设置磁盘缓存模式
    /// </summary>
    /// <param name="cacheMode"></param>
    /// <param name="cacheInterval"></param>
    /// <param name="cacheCount"></param>
    /// <param name="maxCountPerFrame"></param>
    public static void SetDiskCacheMode(int cacheMode, float cacheInterval, int cacheCount, int maxCountPerFrame)
    {
        // Only logs the arguments; nothing is applied here.
        Debug.LogFormat("[WebGLChannelAgent] SetDiskCacheMode {0}, cacheInterval:{1}, cacheCount:{2}, maxCountPerFrame:{3}", cacheMode, cacheInterval, cacheCount, maxCountPerFrame);
    }

    public static string GetUserDataPath()
    {
        return Application.persistentDataPath;
    }

    [NoToLua]
    public static void OnNavigaCallBack(string infoStr)
    {
        Debug.LogFormat("SDK OnNavigaCallBack:{0}", infoStr);
        // infoStr is a JSON string array. Element 0 is the tag, and for the login and logout tags
        // element 1 is the payload, so those messages need at least two entries.
        string[] infos = JsonUtil.FromJson<string[]>(infoStr);
        if (infos[0] == "LoginCallBack")
        {
            OnLogin(infos[1]);
        }
        else if (infos[0] == "LoginCallBack2")
        {
            OnLogin2(infos[1]);
        }
        else if (infos[0] == "logoutCallBack")
        {
            OnLogout(infos[1]);
        }
        else
        {
            OnOtherCallback(infos);
        }
    }

    /// <summary>
    /// 登录
    /// </summary>
    /// <param name="userInfoJson"></param>
    public static void Login(string userInfoJson)
    {
        if (NeedSDK())
        {
            // With the SDK, the request goes out as "call_login" and the result comes back later
            // through OnNavigaCallBack. Without the SDK, LoginEvent fires at once with an error
            // JSON text.
            VALDELORManagerHandler.Instance.PostFunMessage("call_login", userInfoJson);
        }
        else
        {
            LoginEvent?.Invoke("{error: \"Interface is invalid at editor mode\"}");
        }
    }

    private static void OnLogin(string loginInfo)
    {
        LoginEvent?.Invoke(loginInfo);
    }

    private static void OnLogin2(string loginInfo)
    {
        LoginEvent2?.Invoke(loginInfo);
    }

    /// <summary>
    /// 登出
    /// </summary>
    /// <param name="userInfo"></param>    
	public static void Logout(string userInfo)
    {
        if (NeedSDK())
        {
            VALDELORManagerHandler.Instance.PostFunMessage("call_logout", userInfo);
        }
        else
        {
            // Without the SDK, LogoutEvent fires at once with an empty string.
            LogoutEvent?.Invoke(string.Empty);
        }
    }

    private static void OnLogout(string logoutInfo)
    {
        LogoutEvent?.Invoke(logoutInfo);
    }

    private static void OnOtherCallback(string[] infos)
    {
        FromJSCallbackEvent?.Invoke(infos);
    }


    /// <summary>
    /// 打开Profiler
    /// </summary>
    /// <returns></returns>
    public static bool IsOpenProfile() {
        // Profiling is on if the asset enables it, or if the stored int "openprofile_v2" equals 1.
        return (platSetting.useProfile || WebGLPlayerPrefs.GetInt("openprofile_v2", 0) == 1);
    }

    private struct LoginUserInfo
    {
        public int ZoneID;
        public string ZoneName;
        public int RoleID;
        public string RoleName;
        public int RoleLevel;
        public int Currency;
        public int Diamond;
        public int VIP;
        public string GuildName;
        public string UserID;
        public int CreateTime;
        public string ProductName;
        public string ProductDesc;
        public string Ratio;
        public string ExtrasParams;
        public int RoleCapability;
    }

}
