/*
 * Exposes the static members of WebGLLoadUtility to Lua through tolua. Register opens a class
 * entry, binds four setter functions and the downloadingCount variable, then closes it. Every
 * callback is a raw LuaCSFunction that reads its arguments from the Lua stack and returns the
 * number of values it pushed: 0 for the setters and 1 for the getter. Any exception is turned into
 * a Lua error through toluaL_exception, so it does not cross back into native code.
 */
using System;
using LuaInterface;

public class SrpEngine_WebGL_WebGLLoadUtilityWrap
{
	public static void Register(LuaState L)
	{
		// BeginClass must come before the Reg calls and EndClass after them, because names
		// registered in between belong to this class entry.
		L.BeginClass(typeof(SrpEngine.WebGL.WebGLLoadUtility), typeof(System.Object));
		L.RegFunction("SetDoloadSpeedRatio", SetDoloadSpeedRatio);
		L.RegFunction("SetBusyQueueDownloadingCount", SetBusyQueueDownloadingCount);
		L.RegFunction("SetMaxSynLoadCountOnce", SetMaxSynLoadCountOnce);
		L.RegFunction("SetIsUseSyncLoadFromWxCache", SetIsUseSyncLoadFromWxCache);
		L.RegVar("downloadingCount", get_downloadingCount, set_downloadingCount);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetDoloadSpeedRatio(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetDoloadSpeedRatio");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:SetDoloadSpeedRatio");
			// luaL_checknumber raises a Lua error for a non-number, and the double it returns is
			// narrowed to float, so precision beyond float is lost.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 1);
			SrpEngine.WebGL.WebGLLoadUtility.SetDoloadSpeedRatio(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetBusyQueueDownloadingCount(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetBusyQueueDownloadingCount");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:SetBusyQueueDownloadingCount");
			// The cast truncates toward zero, so a Lua value of 2.9 becomes 2 and -2.9 becomes -2.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
			SrpEngine.WebGL.WebGLLoadUtility.SetBusyQueueDownloadingCount(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetMaxSynLoadCountOnce(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetMaxSynLoadCountOnce");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:SetMaxSynLoadCountOnce");
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
			SrpEngine.WebGL.WebGLLoadUtility.SetMaxSynLoadCountOnce(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetIsUseSyncLoadFromWxCache(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetIsUseSyncLoadFromWxCache");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:SetIsUseSyncLoadFromWxCache");
			bool arg0 = LuaDLL.luaL_checkboolean(L, 1);
			SrpEngine.WebGL.WebGLLoadUtility.SetIsUseSyncLoadFromWxCache(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_downloadingCount(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get SrpEngine.WebGL.WebGLLoadUtility.downloadingCount");
			// Pushes one integer and returns 1, the count of Lua results.
			LuaDLL.lua_pushinteger(L, SrpEngine.WebGL.WebGLLoadUtility.downloadingCount);
			ToLuaProfile.AddProfileEndSample("l2c:get SrpEngine.WebGL.WebGLLoadUtility.downloadingCount");
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_downloadingCount(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set SrpEngine.WebGL.WebGLLoadUtility downloadingCount");
			// Slot 1 is left unread, and the new value is taken from slot 2. It is truncated to
			// int like the other integer arguments.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			SrpEngine.WebGL.WebGLLoadUtility.downloadingCount = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set SrpEngine.WebGL.WebGLLoadUtility downloadingCount");
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
