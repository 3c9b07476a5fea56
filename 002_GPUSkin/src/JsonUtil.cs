/*
 * Lets Unity's JsonUtility round-trip lists and arrays, which it does not accept as a top-level
 * value. For any type implementing IList, ToJson serializes a Pack holder and cuts the wrapper
 * off, and FromJson wraps the text again before parsing; other types pass straight through.
 */
using System.Collections;
using LuaInterface;
using UnityEngine;

public static class JsonUtil
{
    // change a class object to json string
    public static string ToJson<T>(T obj)
    {
        if (obj == null)
            return "null";
        if (typeof(T).GetInterface("IList") != null)
        {
            // pack object into one object.
            // { "data" : {real object data} }
            string json = JsonUtility.ToJson(new Pack<T>() { data = obj });
            //  { "data" : {real object data} } -> {real object data}
            return json.Substring(8, json.Length - 9);
        }
        else
        {
            return JsonUtility.ToJson(obj);
        }
    }

    // change json string to a class object
    public static T FromJson<T>(string json)
    {
        if (json == "null" && typeof(T).IsClass)
        {
            return default(T);
        }
        else if (typeof(T).GetInterface("IList") != null)
        {
            // fill up the inner object wiht packed object.
            // {real object data} -> { "data" : {real object data} }
            json = "{\"data\":{data}}".Replace("{data}", json);
            // change to packed object
            Pack<T> pack = JsonUtility.FromJson<Pack<T>>(json);
            return pack.data;
        }
        else
        {
            return JsonUtility.FromJson<T>(json);
        }
    }

    class Pack<T>
    {
        public T data;
        public Pack()
        {
        }
    }
}
