/*
 * Exposes the url and URL string fields of a LoadRawImageURL component to Lua as properties that
 * can be read and written. Register must run against the LuaState before Lua uses the class. Each
 * accessor then reads the component from Lua stack slot 1, and each setter reads the new string
 * from slot 2. Failures become Lua errors.
 */
using UnityEngine;
using System;
using LuaInterface;
using Nirvana;

public class Nirvana_LoadRawImageURLWrap
{
	public static void Register(LuaState L)
    {
		// MonoBehaviour is given as the base type, so ToLua registers the class as its child.
		L.BeginClass(typeof(Nirvana.LoadRawImageURL), typeof(UnityEngine.MonoBehaviour));
        L.RegVar("url", get_url, set_url);
		L.RegVar("URL", get_URL, set_URL);
		L.EndClass();
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_url(IntPtr L)
    {
        // It is declared outside the try so the catch can pass it on, still null if ToObject
        // threw.
        object o = null;

        try
        {
			ToLuaProfile.AddProfileBeginSample("l2c:get Nirvana.LoadRawImageURL.url");
            o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
            Nirvana.LoadRawImageURL obj = (Nirvana.LoadRawImageURL)o;
            System.String ret = obj.url;
            // The getter returns 1 because exactly one value, the string, is left on the Lua
            // stack.
            LuaDLL.lua_pushstring(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get Nirvana.LoadRawImageURL.url");
			return 1;
        }
        catch(Exception e)
        {
            // The exception, the object and a message naming the field go to toluaL_exception,
            // whose result this function returns.
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index url on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_URL(IntPtr L)
    {
        object o = null;

        try
        {
			ToLuaProfile.AddProfileBeginSample("l2c:get Nirvana.LoadRawImageURL.URL");
            o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
            Nirvana.LoadRawImageURL obj = (Nirvana.LoadRawImageURL)o;
            System.String ret = obj.URL;
            LuaDLL.lua_pushstring(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get Nirvana.LoadRawImageURL.URL");
			return 1;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index URL on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_url(IntPtr L)
    {
        object o = null;

        try
        {
			ToLuaProfile.AddProfileBeginSample("l2c:set Nirvana.LoadRawImageURL url");
            o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
            Nirvana.LoadRawImageURL obj = (Nirvana.LoadRawImageURL)o;
			// CheckString throws if slot 2 is not a string, and this happens before the
			// assignment, so the field is left unchanged.
			System.String arg0 = ToLua.CheckString(L, 2);
            obj.url = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set Nirvana.LoadRawImageURL url");
			return 0;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index url on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_URL(IntPtr L)
    {
        object o = null;

        try
        {
			ToLuaProfile.AddProfileBeginSample("l2c:set Nirvana.LoadRawImageURL URL");
            o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
            Nirvana.LoadRawImageURL obj = (Nirvana.LoadRawImageURL)o;
			System.String arg0 = ToLua.CheckString(L, 2);
            obj.URL = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set Nirvana.LoadRawImageURL URL");
			return 0;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index URL on a nil value");
        }
    }
}
