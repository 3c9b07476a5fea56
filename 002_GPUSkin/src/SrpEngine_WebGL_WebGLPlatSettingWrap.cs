/*
 * Exposes WebGLPlatSetting, a ScriptableObject, to Lua with an instance method GetInfo and a
 * read-write string property channelId. Each callback finds the instance at stack slot 1, so Lua
 * code calls them with colon syntax or passes the object explicitly.
 */
using System;
using LuaInterface;

public class SrpEngine_WebGL_WebGLPlatSettingWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(SrpEngine.WebGL.WebGLPlatSetting), typeof(UnityEngine.ScriptableObject));
		L.RegFunction("GetInfo", GetInfo);
		L.RegVar("channelId", get_channelId, set_channelId);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetInfo(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:GetInfo");
			// The single counted argument is the instance itself, since GetInfo takes no other
			// parameters.
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:GetInfo");
			SrpEngine.WebGL.WebGLPlatSetting obj = (SrpEngine.WebGL.WebGLPlatSetting)ToLua.CheckObject<SrpEngine.WebGL.WebGLPlatSetting>(L, 1);
			ToLua.IsNull(obj);
			string o = obj.GetInfo();
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_channelId(IntPtr L)
	{
		// o is declared outside the try so the catch can hand it to toluaL_exception together with
		// the nil-index message.
		object o = null;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get SrpEngine.WebGL.WebGLPlatSetting.channelId");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			SrpEngine.WebGL.WebGLPlatSetting obj = (SrpEngine.WebGL.WebGLPlatSetting)o;
			string ret = obj.channelId;
			LuaDLL.lua_pushstring(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get SrpEngine.WebGL.WebGLPlatSetting.channelId");
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index channelId on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_channelId(IntPtr L)
	{
		object o = null;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set SrpEngine.WebGL.WebGLPlatSetting channelId");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			SrpEngine.WebGL.WebGLPlatSetting obj = (SrpEngine.WebGL.WebGLPlatSetting)o;
			// CheckString reads the new value from slot 2, after the receiver in slot 1.
			string arg0 = ToLua.CheckString(L, 2);
			obj.channelId = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set SrpEngine.WebGL.WebGLPlatSetting channelId");
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index channelId on a nil value");
		}
	}
}
