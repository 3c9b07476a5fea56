/*
 * Binds static members of WebGLAnalyzeAdapter to Lua as functions on a class table whose base is
 * object. Every binding follows one pattern. A profiler sample encloses only the argument-count
 * check. The arguments are then read from the Lua stack by position, starting at 1. The C# method
 * is called, and the binding returns how many values it pushed: 1 for IsOpening and 0 for the
 * rest. Any exception thrown inside is passed to toluaL_exception, which reports it to Lua as an
 * error.
 */
using System;
using LuaInterface;

public class WebGLAnalyzeAdapterWrap
{
	/// <summary>
	/// Each string is the name Lua code calls, and the second argument is the callback of the same
	/// name below. Renaming the C# method does not change what Lua sees.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(WebGLAnalyzeAdapter), typeof(object));
		L.RegFunction("IsOpening", IsOpening);
		L.RegFunction("AddLuaProfileBeginSample", AddLuaProfileBeginSample);
		L.RegFunction("AddLuaProfileEndSample", AddLuaProfileEndSample);
		L.RegFunction("SetIsAnalyze", SetIsAnalyze);
		L.RegFunction("RegisterAssetsAnalyzeLog", RegisterAssetsAnalyzeLog);
		L.RegFunction("OnDownloadAssetBundle", OnDownloadAssetBundle);
		L.RegFunction("OnLoadAssetComplete", OnLoadAssetComplete);
		L.RegFunction("OnStartLoadAsset", OnStartLoadAsset);
		// The Lua name keeps the spelling RemoveAssetBunlde, so Lua callers must use exactly that
		// string.
		L.RegFunction("RemoveAssetBunlde", RemoveAssetBunlde);
		L.RegFunction("AddAssetBundle", AddAssetBundle);
		L.RegFunction("RegisterMsgName", RegisterMsgName);
		L.EndClass();
	}

	/// <summary>
	/// IsOpening accepts no arguments, pushes one boolean and returns 1, so Lua receives exactly
	/// that value.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsOpening(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:IsOpening");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:IsOpening");
			bool o = WebGLAnalyzeAdapter.IsOpening();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Exactly two string arguments are required, and they are forwarded in stack order. A missing
	/// or extra argument fails the count check before either one is read.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddLuaProfileBeginSample(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:AddLuaProfileBeginSample");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:AddLuaProfileBeginSample");
			string arg0 = ToLua.CheckString(L, 1);
			string arg1 = ToLua.CheckString(L, 2);
			WebGLAnalyzeAdapter.AddLuaProfileBeginSample(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Has the same two-string shape as AddLuaProfileBeginSample, forwarded to the matching end
	/// call.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddLuaProfileEndSample(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:AddLuaProfileEndSample");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:AddLuaProfileEndSample");
			string arg0 = ToLua.CheckString(L, 1);
			string arg1 = ToLua.CheckString(L, 2);
			WebGLAnalyzeAdapter.AddLuaProfileEndSample(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetIsAnalyze(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetIsAnalyze");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:SetIsAnalyze");
			// Both positions must hold Lua booleans, and the pair is passed to SetIsAnalyze in
			// stack order.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 1);
			bool arg1 = LuaDLL.luaL_checkboolean(L, 2);
			WebGLAnalyzeAdapter.SetIsAnalyze(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RegisterAssetsAnalyzeLog(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:RegisterAssetsAnalyzeLog");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:RegisterAssetsAnalyzeLog");
			// The Lua function at position 1 is converted into a UnityAction delegate, so C# code
			// can call it.
			UnityEngine.Events.UnityAction arg0 = (UnityEngine.Events.UnityAction)ToLua.CheckDelegate<UnityEngine.Events.UnityAction>(L, 1);
			WebGLAnalyzeAdapter.RegisterAssetsAnalyzeLog(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnDownloadAssetBundle(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:OnDownloadAssetBundle");
			ToLua.CheckArgsCount(L, 3);
			ToLuaProfile.AddProfileEndSample("l2c:OnDownloadAssetBundle");
			string arg0 = ToLua.CheckString(L, 1);
			// The second argument arrives as a Lua number and is truncated toward zero, so 1024.7
			// becomes 1024 and -3.5 becomes -3.
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
			// The third argument must be a real Lua boolean.
			bool arg2 = LuaDLL.luaL_checkboolean(L, 3);
			WebGLAnalyzeAdapter.OnDownloadAssetBundle(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnLoadAssetComplete(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:OnLoadAssetComplete");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:OnLoadAssetComplete");
			string arg0 = ToLua.CheckString(L, 1);
			string arg1 = ToLua.CheckString(L, 2);
			WebGLAnalyzeAdapter.OnLoadAssetComplete(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnStartLoadAsset(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:OnStartLoadAsset");
			// Three arguments are needed: two strings, then a boolean at position 3.
			ToLua.CheckArgsCount(L, 3);
			ToLuaProfile.AddProfileEndSample("l2c:OnStartLoadAsset");
			string arg0 = ToLua.CheckString(L, 1);
			string arg1 = ToLua.CheckString(L, 2);
			bool arg2 = LuaDLL.luaL_checkboolean(L, 3);
			WebGLAnalyzeAdapter.OnStartLoadAsset(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes exactly one string argument and returns nothing to Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RemoveAssetBunlde(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:RemoveAssetBunlde");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:RemoveAssetBunlde");
			string arg0 = ToLua.CheckString(L, 1);
			WebGLAnalyzeAdapter.RemoveAssetBunlde(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddAssetBundle(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:AddAssetBundle");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:AddAssetBundle");
			string arg0 = ToLua.CheckString(L, 1);
			// The number at position 2 is truncated to int before the call, for example 7.9
			// becomes 7.
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
			WebGLAnalyzeAdapter.AddAssetBundle(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RegisterMsgName(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:RegisterMsgName");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:RegisterMsgName");
			// The order here is number first, then string, which is the reverse of the
			// string-first bindings above.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
			string arg1 = ToLua.CheckString(L, 2);
			WebGLAnalyzeAdapter.RegisterMsgName(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
