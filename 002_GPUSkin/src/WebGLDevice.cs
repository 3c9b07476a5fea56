/*
 * Detects which channel and device the game runs on and derives settings from that. Initialize
 * must run first: it fills the shared static platform string, from the JS bridge on web or from
 * Unity's runtime platform elsewhere, then marks mobile devices, then calls CalcMemoryCapacity,
 * which reads that string. Each Is* predicate pairs a WebGLChannelAgent channel check with a
 * platform string comparison. Later queries such as safe area, battery, file cache and memory tier
 * branch on those predicates. Many channel-specific queries here return fixed values such as 0,
 * false, null or an empty string.
 */
using System;
using UnityEngine;
using LuaInterface;
using SrpEngine.WebGL;
using CRWASM;
using WeChatWASM;
using UnityEngine.SceneManagement;
using Nirvana;
using Debug = UnityEngine.Debug;
using IO = System.IO;
using System.Runtime.InteropServices;
using SrpEngine;


public class WebGLDevice
{
    [NoToLua]
    private static RTSystemInfo hwQuickSystemInfo;
    /// <summary>
    /// Several values coincide: WxAndroid, ByteGameAndroid, MgcAndroid and Android are all
    /// "android". A platform match alone therefore cannot tell channels apart, which is why each
    /// predicate below also checks the channel.
    /// </summary>
    public class PlatformName
	{
        public static string WxWindows = "windows";
        public static string WxDevTools = "WxDevTools";

        public static string WxIOS = "ios";
        public static string WxAndroid = "android";

        public static string Android = "android";
        public static string iOS = "iOS";
        public static string WindowsEditor = "WindowsEditor";
        public static string androidWeb = "androidWeb";
        public static string iosWeb = "iosWeb";
        public static string pcWeb = "pcWeb";
        public static string WindowsPlayer = "WindowsPlayer";

        public static string ByteGameAndroid = "android";
        public static string ByteGameIOS = "ios";

        public static string MgcAndroid = "android";
        public static string MgcIOS = "ios";
    }
    /// <summary>
    /// Initialize assigns this only on the web branch and on the branch for channels other than
    /// Weixin, ByteGame and Mgc. On those three channels Initialize leaves it as it was.
    /// </summary>
    public static string platform;
    static string landscape = "landscape";
    static bool isInitialized = false;
    /// <summary>
    /// Filled only on the non-web branch of Initialize; on every other path GetDeviceModel and
    /// GetDeviceSystem return empty strings.
    /// </summary>
    static string deviceModel = string.Empty;
    static string deviceSystem = string.Empty;
    public static void Initialize()
    {
        // Set before any detection, so IsInitialized already reports true while the rest of this
        // method is still running.
        isInitialized = true;
		
		if(!WebGLChannelAgent.IsWeixin())
		{
			if(WebGLChannelAgent.IsWeb())
			{
				// Must be assigned before IsPCWeb is called just below, because that predicate
				// compares against this value.
				platform = WebGLJSUtility.GetPlatformName();
                Debug.LogErrorFormat("[WebGLDevice] Web Initialize, platform={0} ", platform);
                // Only PC web keeps running while the page is in the background; mobile web
                // pauses.
                if (IsPCWeb())
                {
                    Application.runInBackground = true;
                }
                else
                {
                    Application.runInBackground = false;
                }
            }
            else if (!WebGLChannelAgent.IsByteGame() && !WebGLChannelAgent.IsMgc())
            {
                platform = Application.platform.ToString();
				deviceModel = SystemInfo.deviceModel;
				deviceSystem = SystemInfo.operatingSystem;
                Debug.LogErrorFormat("[WebGLDevice] Initialize, platform={0}", platform);
            }

        }

        // Windows Wx counts as mobile here. Mgc platforms are not in this list, so this call does
        // not mark them as mobile.
        if (Application.isMobilePlatform || IsMobileWeb() || IsIosWx() || IsAndroidWx() || IsWindowsWx() || IsAndroidByteGame() || IsIosByteGame())
        {
            SystemInfos.SetIsMobileDevice(true);
        }

        // Runs last because it branches on the platform value set above.
        CalcMemoryCapacity();

    }

    public static bool IsInitialized()
    {
        return isInitialized;
    }

    public static bool IsUseDXT()
    {
        // Only Windows Wx returns true; every other platform returns false.
        if (IsWindowsWx())
        {
            return true;
        }
        return false;
    }
    public static bool IsWeb()
    {
        // Requires both the web channel and one of the three web platform strings. A web channel
        // with any other platform value returns false.
        return WebGLChannelAgent.IsWeb() && (platform == PlatformName.iosWeb || platform == PlatformName.androidWeb || platform == PlatformName.pcWeb);
    }

    public static bool IsMobileWeb()
    {
        return WebGLChannelAgent.IsWeb() && (platform == PlatformName.iosWeb || platform == PlatformName.androidWeb);
    }
	
	public static bool IsIosWeb()
    {
        return WebGLChannelAgent.IsWeb() && platform == PlatformName.iosWeb;
    }

    public static bool IsPCWeb()
    {
        return WebGLChannelAgent.IsWeb() && platform == PlatformName.pcWeb;
    }

    public static bool IsAndroidWeb()
    {
        return WebGLChannelAgent.IsWeb() && platform == PlatformName.androidWeb;
    }

    public static bool IsAndroidWx()
    {
        return WebGLChannelAgent.IsWeixin() && platform == PlatformName.WxAndroid;
    }

    public static bool IsIosWx()
    {
        return WebGLChannelAgent.IsWeixin() && platform == PlatformName.WxIOS;
    }

    public static bool IsWxDevTools()
    {
        return WebGLChannelAgent.IsWeixin() && platform == PlatformName.WxDevTools;
    }


    public static bool IsWindowsWx()
    {
        return WebGLChannelAgent.IsWeixin() && platform == PlatformName.WxWindows;
    }
    public static bool IsAndroidByteGame()
    {
        return WebGLChannelAgent.IsByteGame() && platform == PlatformName.ByteGameAndroid;
    }

    public static bool IsIosByteGame()
    {
        return WebGLChannelAgent.IsByteGame() && platform == PlatformName.ByteGameIOS;
    }

    public static bool IsAndroidMgc()
    {
        return WebGLChannelAgent.IsMgc() && platform == PlatformName.MgcAndroid;
    }

    public static bool IsIosMgc()
    {
        return WebGLChannelAgent.IsMgc() && platform == PlatformName.MgcIOS;
    }

    /// <summary>
    /// 云测试
    /// </summary>
    public static bool IsCloudTest()
    {
        return false;
    }

    public static void CalcMemoryCapacity()
    {
        // The first match wins, so iOS hosts and Wx dev tools get Low before Android is tested.
        // WxDevTools is compared without a channel check, so the string alone selects Low.
        if (IsIosWx() || platform == PlatformName.WxDevTools || IsIosWeb() || IsIosByteGame() || IsIosMgc())
        {
            WebGLMemory.memoryCapacity = WebGLMemory.MemoryCapacity.Low;
        }
        else if (IsAndroidWx() || WebGLChannelAgent.IsApp() || IsAndroidWeb())
        {
            WebGLMemory.memoryCapacity = WebGLMemory.MemoryCapacity.Medium_Android_Wx_Im;
        }
        else
        {
            WebGLMemory.memoryCapacity = WebGLMemory.MemoryCapacity.Medium;
        }

        // Overrides the tier chosen above. For example, an editor session on pcWeb inside the
        // internal network is first set to Medium and then ends at Low.
        if (SrpEngine.SystemInfos.GetIsInsideNetWork() && Application.isEditor && platform == PlatformName.pcWeb )
        {
            WebGLMemory.memoryCapacity = WebGLMemory.MemoryCapacity.Low;
        }
    }

    public static bool IsLowMem()
    {
        return WebGLMemory.memoryCapacity == WebGLMemory.MemoryCapacity.Low;
    }

    static void SetKeepScrennOn()
    {

    }

    public static DeviceInfo GetWxDeviceInfo()
	{
        return null;
    }

    public static void GetSystemBatteryAsync(Action<int> callback)
    {


        // Off Weixin, the callback runs synchronously with 0 before this method returns.
        if (!WebGLChannelAgent.IsWeixin())
        {
            callback(0);
            return;
        }
        GetWxSystemBatteryAsync((double battery) =>
         {
             // The cast truncates, so 87.9 becomes 87.
             callback((int)battery);
         });
    }

    public static double GetWxSystemBattery()
    {
        return 0;
    }

    public static void GetWxSystemBatteryAsync(Action<double> callback)
    {
        
    }

    public static string GetWxSystem()
    {
        return string.Empty;
    }


    public static string GetWxPlatform()
    {
        return string.Empty;
    }

    public static string GetWxSDKVersion()
    {
        return string.Empty;
    }
    public static string GetWxAppId()
    {
        return string.Empty;
    }

    public static void WX_SetClipboardData(string copyStr, LuaFunction fun)
    {

    }

    /// <summary>
    /// Every branch must assign all three out values. Weixin and ByteGame report an all-zero area.
    /// HwQuick derives the area from that channel's system info, mobile web insets fixed margins,
    /// and other platforms defer to DeviceTool.GetScreenSafeAreaFix.
    /// </summary>
    public static void GetScreenSafeArea(out Rect rect, out int resolution_width, out int resolution_height)
    {
        if (WebGLChannelAgent.IsWeixin())
        {
            resolution_width = 0;
            resolution_height = 0;
            rect = new Rect(0,0, 0, 0);
        }
        else if (WebGLChannelAgent.IsByteGame())
        {
            resolution_width = 0;
            resolution_height = 0;
            rect = new Rect(0, 0, 0, 0);
        }
        else if (WebGLChannelAgent.IsHwQuick())
        {
            var systemInfo = WebGLDevice.GetHwQuickSystemInfo();
            SafeArea safeArea = systemInfo.safeArea;
            if (safeArea != null)
            {
                // Safe-area fields are read across axes: top becomes the horizontal inset, and
                // bottom and right become the reported width and height. A nonzero inset gets 5
                // more. For example, top 30 gives left 35, and with bottom 2400 the rect starts at
                // x 35, is 2365 wide and is safeArea.width tall.
                int left = safeArea.top;
                if (left > 0)
                {
                    left += 5;
                }

                resolution_width = safeArea.bottom;
                resolution_height = safeArea.right;

                int width = safeArea.width;
                int height = resolution_width - left;

                rect = new Rect(left, 0, height, width);
            }
            else
            {
                resolution_width = systemInfo.screenHeight;
                resolution_height = systemInfo.screenWidth;

                // Without a safe area a fixed inset of 60 is used. For example, screenHeight 2400
                // gives a rect at x 60 that is 2340 wide and as tall as screenWidth.
                int height = resolution_width - 60;

                rect = new Rect(60, 0, height, resolution_height);
            }
        }
        else if (WebGLDevice.IsMobileWeb())
        {
            resolution_width = Screen.width;
            resolution_height = Screen.height;

            // Uses equal side margins: a 1920-wide screen gives a rect from x 80 that is 1760 wide
            // and full height.
            float left = 80;
            float right = 80;
            float width = resolution_width - left - right;
            rect = new Rect(left, 0, width, resolution_height);
        }
        else
        {
            Nirvana.DeviceTool.GetScreenSafeAreaFix(out rect, out resolution_width, out resolution_height);
        }
    }

    public static int GetBenchmarkLevel()
    {
		int result = 0;
		if(WebGLChannelAgent.IsWeixin())
		{
        }

        return result;
    }

    public static string GetQueryOptionsStrSync()
    {
        string result = "";
        if (WebGLChannelAgent.IsWeixin())
        {
         
        }
        Debug.LogErrorFormat("LaunchOptionsGame GetLaunchOptionsSync: {0}", result);
        return result;
    }
    static LuaFunction luaFocus;
    /// <summary>
    /// Holds a single function; a later call replaces the earlier one.
    /// </summary>
    public static void SetLuaFocusFunction(LuaFunction fun)
    {
        luaFocus = fun;
    }

    public static void SaveFile(string fileName, string content)
    {
        // The path is built on every channel, but the Weixin branch passes only fileName. The
        // logged path therefore names the user data folder even when the text went to the Wx
        // cache.
        string path = string.Format("{0}/{1}", WebGLChannelAgent.GetUserDataPath(), fileName);
		if(WebGLChannelAgent.IsWeixin())
		{
            WriteTextInWxCache(fileName, content);
        }
        else
        {
            FilesUtility.WriteAllText(path, content);
        }
        Debug.LogErrorFormat("[WebGLChannelAgent] 保存文件成功 {0}", path);
    }

    public static void DelFile(string fileName)
    {
		if(WebGLChannelAgent.IsWeixin())
		{
		}
    }

    public static bool IsExistABInWxCache(string abName, string md5)
    {
        // The cache key is the name and md5 joined by an underscore, so "hero" and "1a2b" give
        // "hero_1a2b" and a changed md5 names a different entry.
        return IsExistFileInWxCache(string.Format("{0}_{1}", abName, md5));
    }

    public static bool IsExistFileInWxCache(string path)
    {
        return false;
    }

    [NoToLua]
    public static int GetWxFileSize(string path)
    {
       return 0;
    }

    public static AssetBundle TryLoadABInWxCache(string abName, string md5, string extension, bool isLua, int size)
    {
        return null;
    }

    public static void WriteTextInWxCache(string textName, string content)
    {
        
    }


    public static void WriteDecompressLzmaBytesInWxCache(string abName, string md5, WebGLSharedBuffers.SharedBuffer buffer)
    {
		if(WebGLChannelAgent.IsWeixin())
		{
            
        }
    }

    public static int TryLoadLzmaDecompressInWxCache(string path, WebGLSharedBuffers.SharedBuffer buffer)
    {
        if (!WebGLChannelAgent.IsWeixin())
        {
            return 0;
        }

        // Looks up the decompressed copy by rewriting every "_brotli_" in the path, so
        // "a_brotli_1" becomes "a_brotli_decompress_1". Off Weixin it returns 0 without touching
        // the buffer.
        return TryLoadBytesInWxCache(path.Replace("_brotli_", "_brotli_decompress_"), buffer);
    }

    [NoToLua]
    public static bool IsExistLzmaDecompressInWxCache(string path, out int fileSize)
    {
        // Assigned first because the out parameter must be set before the early return; it stays 0
        // when the entry is missing.
        fileSize = 0;
        if (!WebGLChannelAgent.IsWeixin())
        {
            return false;
        }
        // Uses the same rewrite as TryLoadLzmaDecompressInWxCache, so both methods look up the
        // same entry; changing one rewrite without the other would make them disagree.
        string decompressPath = path.Replace("_brotli_", "_brotli_decompress_");
        bool existCache = IsExistFileInWxCache(decompressPath);
        if (existCache)
        {
            fileSize = GetWxFileSize(decompressPath);
        }
        return existCache;
    }

    public static int TryLoadBytesInWxCache(string path, WebGLSharedBuffers.SharedBuffer buffer)
    {

        return 0;
    }


    public static int GetWxSysScreenWidth()
    {
        int result = 0;
        if (WebGLChannelAgent.IsWeixin())
        {
        }
        return result;
    }

    public static int GetWxSysScreenHeight()
    {
        int result = 0;
        if (WebGLChannelAgent.IsWeixin())
        {
      
        }
        return result;
    }

    #region 授权


    public static void CreateAuthorizeButton(int x, int y, int width, int height, Action<string[]> callback) 
    {
       
    }

    public static void DestoryAuthorizeButton()
    {
        
    }

    public static void ShowAuthorizeButton()
    {
      
    }

    public static void HideAuthorizeButton() 
    {
    }

    public static bool HasAuthorizeButton()
    {
        return false;
    }

    static Action<string[]> AuthorizeEvent;
    public static void OpenWXPrivacyContract()
    {

    }

    public static void TryGetWXAuthorizeState(LuaFunction fun)
    {
       
    }

    #endregion



    [NoToLua]
    public static void SetDataCDN(string url)
    {
		if(WebGLChannelAgent.IsWeixin())
		{
        }
    }

    public static RTSystemInfo GetHwQuickSystemInfo()
    {
        return null;
    }


    public static string GetDeviceModel()
    {
        return deviceModel;
    }

    public static string GetDeviceSystem()
    {
        return deviceSystem;
    }

    /// <summary>
    /// A single shared instance created when the type initializes. Each call returns it, so a
    /// caller that changes its fields changes what every other caller sees.
    /// </summary>
    static ClientRect clientRect = new ClientRect();
    public static ClientRect GetMenuButtonBoundingClientRect()
    {
        return clientRect;
    }

    public static void OpenSetting() 
    {
        
    }

    public static void ShowOpenSettingModal(string title, string content)
    {
    }


    static Action<double> GetBatteryCallback;

}
