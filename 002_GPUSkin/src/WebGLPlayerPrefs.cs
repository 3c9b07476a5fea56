/*
 * Routes SRPPlayerPrefs storage calls by channel: on Weixin nothing is written and reads return 0
 * or an empty string, on the Web channel calls go to WebPlayerPrefs, and elsewhere they go to
 * Unity's PlayerPrefs. Initialize must run first to install the int and string accessors, and the
 * float methods are not hooked. Calls bump totalTimes, and totalSize adds an estimated payload.
 */
using System.Text;
using SrpEngine.Modules;
using UnityEngine;

public class WebGLPlayerPrefs
{
    /// <summary>
    /// Count of accessor calls, across every method except Save.
    /// </summary>
    public static int totalTimes;
    /// <summary>
    /// Rough size tally: 4 per int or float access, the character count of a string written or
    /// read, and nothing for deletes or key checks. For example, SetString("k", "abc") adds 3.
    /// </summary>
    public static int totalSize;

    public static void Initialize()
    {
        SRPPlayerPrefs.getIntAction = GetInt;
        SRPPlayerPrefs.setIntAction = SetInt;
        SRPPlayerPrefs.getStringAction = GetString;
        SRPPlayerPrefs.setStringAction = SetString;
    }

    public static void SetInt(string key, int value)
    {
        ++totalTimes;
        totalSize += 4;
        if (!WebGLChannelAgent.IsWeixin())
        {
            if (WebGLChannelAgent.IsWeb())
            {
                WebPlayerPrefs.SetInt(key, value);
            }
            else
            {
                PlayerPrefs.SetInt(key, value);
            }
        }
    }

    /// <summary>
    /// On Weixin this returns 0 even when a different defaultValue is given.
    /// </summary>
    public static int GetInt(string key, int defaultValue = 0)
    {
        ++totalTimes;
        totalSize += 4;
        if (WebGLChannelAgent.IsWeixin())
        {
            return 0;
        }
        if (WebGLChannelAgent.IsWeb())
        {
            return WebPlayerPrefs.GetInt(key, defaultValue);
        }
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    public static void SetString(string key, string value)
    {
        ++totalTimes;
        totalSize += string.IsNullOrEmpty(value) ? 0 : value.Length;
        if (!WebGLChannelAgent.IsWeixin())
        {
            if (WebGLChannelAgent.IsWeb())
            {
                WebPlayerPrefs.SetString(key, value);
            }
            else
            {
                PlayerPrefs.SetString(key, value);
            }
        }
    }

    public static string GetString(string key, string defaultValue = "")
    {
        // Starts empty, so Weixin reads yield an empty string regardless of defaultValue; the size
        // is counted from the value returned, a returned default included.
        string result = string.Empty;
        if (!WebGLChannelAgent.IsWeixin())
        {
            if (WebGLChannelAgent.IsWeb())
            {
                result = WebPlayerPrefs.GetString(key, defaultValue);
            }
            else
            {
                result = PlayerPrefs.GetString(key, defaultValue);
            }
        }
        ++totalTimes;
        totalSize += string.IsNullOrEmpty(result) ? 0 : result.Length;
        return result;
    }

    public static void SetFloat(string key, float value)
    {
        ++totalTimes;
        totalSize += 4;
        if (!WebGLChannelAgent.IsWeixin())
        {
            if (WebGLChannelAgent.IsWeb())
            {
                WebPlayerPrefs.SetFloat(key, value);
            }
            else
            {
                PlayerPrefs.SetFloat(key, value);
            }
        }
    }

    public static float GetFloat(string key, float defaultValue = 0)
    {
        ++totalTimes;
        totalSize += 4;
        if (WebGLChannelAgent.IsWeixin())
        {
            return 0f;
        }
        if (WebGLChannelAgent.IsWeb())
        {
            return WebPlayerPrefs.GetFloat(key, defaultValue);
        }
        return PlayerPrefs.GetFloat(key, defaultValue);
    }

    public static void DeleteAll()
    {
        ++totalTimes;
        if (!WebGLChannelAgent.IsWeixin())
        {
            if (WebGLChannelAgent.IsWeb())
            {
                // The Web channel has no bulk delete here, so the call only logs an error and
                // keeps all keys.
                Debug.LogErrorFormat("[WebGLPlayerPrefs]DeleteAll， Web不支持");
            }
            else
            {
                PlayerPrefs.DeleteAll();
            }
        }
    }

    public static void DeleteKey(string key)
    {
        ++totalTimes;
        if (!WebGLChannelAgent.IsWeixin())
        {
            if (WebGLChannelAgent.IsWeb())
            {
                WebPlayerPrefs.DeleteKey(key);
            }
            else
            {
                PlayerPrefs.DeleteKey(key);
            }
        }
    }

    public static bool HasKey(string key)
    {
        ++totalTimes;
        // Weixin, like non-web channels, falls through to Unity's PlayerPrefs for this check.
        if (!WebGLChannelAgent.IsWeixin() && WebGLChannelAgent.IsWeb())
        {
            return WebPlayerPrefs.HasKey(key);
        }
        return PlayerPrefs.HasKey(key);
    }

    public static void Save()
    {
        // Flushes Unity's PlayerPrefs on both Web and non-web channels, but not on Weixin.
        if (!WebGLChannelAgent.IsWeixin())
        {
            PlayerPrefs.Save();
        }
    }
}
