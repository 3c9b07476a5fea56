/*
 * Tracks which of two download servers is current and passes each change to a callback. Init must
 * run first. Download failures call SwitchUpdateUrl to flip servers. While the backup is in use,
 * Update probes a check file on the primary server and switches back once it answers.
 */
using System;
using System.IO;
using SrpEngine.WebGL;

public static class WebGLUpdateUrl
{
    private static string updateUrl1;
    private static string updateUrl2;
    private static string curUpdateUrl;
    private static string assetVersion;
    private static Action<string> setDataCDNFunc;

    public static string UpdateUrl1 { get { return updateUrl1; } }
    public static string UpdateUrl2 { get { return updateUrl2; } }

    public static void Init(string updateUrl1, string updateUrl2, Action<string> setDataCDNFunc)
    {
        WebGLUpdateUrl.updateUrl1 = updateUrl1;
        WebGLUpdateUrl.updateUrl2 = updateUrl2;
        WebGLUpdateUrl.setDataCDNFunc = setDataCDNFunc;
        SetCurUpdateUrl(updateUrl1);

        // The check file sits under the part of the first URL before "game/": "root/game/x" gives
        // "root/" plus the file name; without that marker it is appended to the whole URL.
        var switchCDNUrl = updateUrl1;
        var split = switchCDNUrl.Split("game/", StringSplitOptions.None);
        if (split.Length > 1)
        {
            checkFileUrl = Path.Combine(split[0] ,CHECK_CDN_FILE_NAME);
        }
        else
        {
            checkFileUrl = Path.Combine(switchCDNUrl, CHECK_CDN_FILE_NAME);
        }
        
        isInit = true;
    }

    public static void OnGameStop()
    {
        updateUrl1 = string.Empty;
        updateUrl2 = string.Empty;
        checkFileUrl = string.Empty;
        setDataCDNFunc = null;
        SetCurUpdateUrl(string.Empty);
        isInit = false;
    }

    public static void SetAssetVersion(string version)
    {
        assetVersion = version;
    }

    public static string GetAssetVersion()
    {
        return assetVersion;
    }

    public static string GetUpdateUrl()
    {
        return curUpdateUrl;
    }

    private const string CHECK_CDN_FILE_NAME = "game/SdkUse-NoDelete-DeleteWill-Crash-Crash-Crash.txt";
    private static string checkFileUrl;
    
    private static int lastUpadateTime;
    private static bool isInit;

    public static void Update()
    {
        if (!isInit)
        {
            return;
        }
        var nowTime = SrpEngine.Modules.SRPTime.GetFrameTime();
        // Probes at most about every ten seconds of frame time; the stored time is truncated to
        // whole seconds.
        if (nowTime - 10f > lastUpadateTime)
        {
            lastUpadateTime = (int)nowTime;
            if (updateUrl1 != GetUpdateUrl())
                WebGLLoadUtility.RequestGet(checkFileUrl, (isSucc, content)=>
                {
                    if (isSucc)
                    {
                        // Passing the backup URL as the failed one makes SwitchUpdateUrl flip back
                        // to the primary.
                        SwitchUpdateUrl(updateUrl2);
                    }
                }, 2, 10);
        }
    }

    /// <summary>
    /// Acts only when the failed URL contains the current one, so a late failure from a server
    /// already left does not switch again; with no second URL the primary stays.
    /// </summary>
    public static void SwitchUpdateUrl(string failUrl)
    {
        // 下载出错
        if (failUrl.Contains(GetUpdateUrl()))
        {
            // 如果当前是CDN1, 切换成CDN2
            if (curUpdateUrl == updateUrl1 && !string.IsNullOrEmpty(updateUrl2))
            {
                SetCurUpdateUrl(updateUrl2);
            }
            // 如果当前是CDN2，切换回CDN1
            else if (curUpdateUrl == updateUrl2)
            {
                SetCurUpdateUrl(updateUrl1);
            }
        }
    }

    private static void SetCurUpdateUrl(string updateUrl)
    {
        var lastUrl = curUpdateUrl;
        if (curUpdateUrl != updateUrl)
        {
            curUpdateUrl = updateUrl;
            // "StreamingAssets/dxt" is stripped before "StreamingAssets/", because the other order
            // would leave "dxt" behind: "root/StreamingAssets/dxt" becomes "root/".
            var cdnUrl = curUpdateUrl.Replace("StreamingAssets/dxt", "").Replace("StreamingAssets/", "");
            setDataCDNFunc?.Invoke(cdnUrl);
            WebGLLogs.LogError(WebGLLogType.Error_One, $"切换Url: {lastUrl} =>{updateUrl},  cdn={cdnUrl}", "");
        }
    }
}
