/*
 * Sends step events as one tab-separated text line by HTTP POST. Step reads the report URL, agent
 * ID and versions from QueryTab, which is fetched from GameRoot on first use and kept. It then
 * adds device data and a persisted device ID and posts the line; without a URL, nothing is sent.
 * [NoToLua] keeps the marked members out of the tolua bindings.
 */
using Json.Analysis;
using LuaInterface;
using System;
using System.IO;
using System.Text;
using UnityEngine;

public static class ReportMgr
{
    /// <summary>
    /// These are fixed fields placed in every report line.
    /// </summary>
    public const string GAME_ID = "wc05";
    public const string FORK_ID = "cn";
    public const string DEVICE_ID_KEY = "DEVICE_ID_KEY";
    const int VIEW_REPORT = 12;
    [NoToLua]
    public const int STEP_CONNECT_PHP_SERVER_SUC = 9000;
    [NoToLua]
    public const int STEP_CONNECT_PHP_SERVER_FAILED = 9001;
    [NoToLua]
    public const int STEP_MD5_START = 9005;
    [NoToLua]
    public const int STEP_MD5_FAILED = 9006;
    [NoToLua]
    public const int STEP_MD5_SUC = 9007;
    [NoToLua]
    public const int STEP_LOGIN_LUA_START = 9008;
    [NoToLua]
    public const int STEP_LOGIN_LUA_FAILED = 9009;
    [NoToLua]
    public const int STEP_LOGIN_LUA_SUC = 9010;
    [NoToLua]
    public const int STEP_UPGRADE_SUCC = 10011;     //升级脚本成功并加载成功
    [NoToLua]
    public const int STEP_UPGRADE_FAIL = 10012; // 升级失败
   
    private static string deviceId = string.Empty;
    private static JsonObject queryTab = null;

    [NoToLua]
    public static JsonObject QueryTab
    {
        get
        {
            // A null result is not cached, so each access asks GameRoot again until it returns a
            // table.
            if (queryTab == null)
            {
                queryTab = GameRoot.GetQueryContentTab();
            }

            return queryTab;
        }
    }

    [NoToLua]
    public static void Initialize()
    {
        return;
    }

    [NoToLua]
    public static void OnGameStop()
    {
        return;
    }

    public static string GetDeviceID()
    {
        // The ID is generated once as a GUID and stored under DEVICE_ID_KEY, so later sessions
        // reuse it while that stored value survives. The static copy avoids rereading storage.
        if (string.IsNullOrEmpty(deviceId))
        {
            deviceId = WebGLPlayerPrefs.GetString(DEVICE_ID_KEY, "");
            if (string.IsNullOrEmpty(deviceId))
            {
                deviceId = Guid.NewGuid().ToString();
                WebGLPlayerPrefs.SetString(DEVICE_ID_KEY, deviceId);
            }
        }
        return deviceId;
    }

    public static void Step(int stepId)
    {
        int viewReport = VIEW_REPORT;
        string url = GetReportUrl();
        if (string.IsNullOrEmpty(url))
        {
            Debug.LogErrorFormat("[ReportMgr] url为空，请补上！！！");
            return;
        }
        string agentId = GetAgentID();
        string gameUser = "-";
        string appId = "-";
        string pkgVer = "-";
        string resVer = "-";
        string platform = GetReportPlatName();
        int promoteId = StrToInt32(WebGLChannelAgent.GetChannelID());
        if (!string.IsNullOrEmpty(url))
        {
            // The line has seventeen positional fields: view type 12, game and fork IDs, agent ID,
            // user, promote ID, app ID, two version placeholders and one more dash, step ID,
            // device system and model, device ID, package and asset versions, and platform. Empty
            // lookups leave empty fields between tabs.
            var gmUrl = string.Format("{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}\t{7}\t{8}\t{9}\t{10}\t{11}\t{12}\t{13}\t{14}\t{15}\t{16}", viewReport,
                GAME_ID, FORK_ID, agentId, gameUser, promoteId, appId, pkgVer, resVer, "-", stepId,
                 WebGLDevice.GetDeviceSystem(), WebGLDevice.GetDeviceModel(), GetDeviceID(), GetPackageVersion(),
                GetAssetVersion(), platform);

            UtilU3d.RequestPost(url, gmUrl, 60);
        }
    }

    // 字符串转数字
    private static int StrToInt32(string str)
    {
        // Packs up to the first four UTF-8 bytes into an int in machine byte order. GetBuffer
        // returns the four-byte backing array with unwritten bytes left zero. On a little-endian
        // device, "12" gives bytes 31 32 00 00, which is 12849, and characters past the fourth
        // byte are ignored.
        var astr = Encoding.UTF8.GetBytes(str);
        MemoryStream memory = new MemoryStream(4);

        for (int i = 0; i < 4 && i < astr.Length; i++)
            memory.WriteByte(astr[i]);

        var bytes = memory.GetBuffer();

        return BitConverter.ToInt32(bytes, 0);
    }

    private static string GetReportUrl()
    {
        if (QueryTab != null)
        {
            // report_url2 takes priority over report_url. Backslashes are removed, so JSON-escaped
            // slashes such as \/ become /.
            var jsonElement = QueryTab.GetValue("param_list", "report_url2");
            if (jsonElement != null)
            {
                return jsonElement.ToString().Replace("\\", string.Empty);
            }

            jsonElement = QueryTab.GetValue("param_list", "report_url");
            if (jsonElement != null)
            {
                return jsonElement.ToString().Replace("\\", string.Empty);
            }
        }
        return string.Empty;
    }

    private static string GetAssetVersion()
    {
        if (QueryTab != null)
        {
            // Returns an empty string when the table or the version_info path is missing.
            var jsonElement = QueryTab.GetValue("version_info", "assets_info", "version");
            if (jsonElement != null)
            {
                return jsonElement.ToString();
            }
        }
        return string.Empty;
    }

    private static string GetPackageVersion()
    {
        if (QueryTab != null)
        {
            var jsonElement = QueryTab.GetValue("version_info", "package_info", "version");
            if (jsonElement != null)
            {
                return jsonElement.ToString();
            }
        }
        return string.Empty;
    }

    private static string GetAgentID()
    {
        if (QueryTab != null)
        {
            var jsonElement = QueryTab.GetValue("param_list", "agent_id");
            if (jsonElement != null)
            {
                return jsonElement.ToString();
            }
        }
        return string.Empty;
    }

    public static string GetReportPlatName()
    {
        // Always returns windows, whatever the device.
        string platform = "windows";

        return platform;
    }
}
