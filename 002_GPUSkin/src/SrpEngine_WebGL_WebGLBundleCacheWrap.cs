/*
 * Exposes three static lifecycle calls of WebGLBundleCache to Lua: Initialize, OnGameStop and
 * Update. None take arguments or return values, so each wrapper only enforces an empty argument
 * list, forwards the call and turns any C# exception into a Lua error.
 */
using System;
using LuaInterface;

public class SrpEngine_WebGL_WebGLBundleCacheWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(SrpEngine.WebGL.WebGLBundleCache), typeof(System.Object));
		L.RegFunction("Initialize", Initialize);
		L.RegFunction("OnGameStop", OnGameStop);
		L.RegFunction("Update", Update);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Initialize(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:Initialize");
			// Zero is strict: calling with any argument raises a Lua error and Initialize does not
			// run.
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:Initialize");
			SrpEngine.WebGL.WebGLBundleCache.Initialize();
			return 0;
		}
		catch (Exception e)
		{
			// The value from toluaL_exception is returned as this callback's result count.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnGameStop(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:OnGameStop");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:OnGameStop");
			SrpEngine.WebGL.WebGLBundleCache.OnGameStop();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Update(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:Update");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:Update");
			SrpEngine.WebGL.WebGLBundleCache.Update();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
