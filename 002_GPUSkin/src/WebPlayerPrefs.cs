/*
 * Static key-value API with the same shape as PlayerPrefs. Here the setters and DeleteKey store
 * nothing, every getter returns the default the caller passed in, and HasKey returns false. As a
 * result, reads never reflect earlier writes.
 */
using UnityEngine;
using SrpEngine.WebGL;
public class WebPlayerPrefs  {
  
    public static void SetInt(string key, int value)
    {

    }

    public static int GetInt(string key, int defaultValue = 0)
    {

        return defaultValue;
    }

    public static void SetString(string key, string value)
    {

    }

    public static string GetString(string key, string defaultValue = "")
    {

        return defaultValue;
    }

  
    public static void SetFloat(string key, float value)
    {
        
    }

    public static float GetFloat(string key, float defaultValue = 0)
    {
        return defaultValue;

    }


    
    public static bool HasKey(string key)
    {
        return false;

    }

    public static void DeleteKey(string key)
    {

    }
}
