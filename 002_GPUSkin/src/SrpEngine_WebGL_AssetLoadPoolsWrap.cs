/*
 * Binds the static asset pool SrpEngine.WebGL.AssetLoadPools to Lua. Three load calls each return
 * an integer to the script. LoadAsset takes two strings, while LoadAssetInId and
 * LoadAssetAttachInId take two integers. All three also take a System.Type, a Lua function wrapped
 * as Action<int, Object>, a LoadPriority and a boolean. TryGetAssetInId takes the same integer
 * pair plus a Type and returns an Object. Release takes an integer, while ReleaseInObj takes an
 * object and returns a boolean.
 */
using System;
using LuaInterface;

public class SrpEngine_WebGL_AssetLoadPoolsWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(SrpEngine.WebGL.AssetLoadPools), typeof(object));
		L.RegFunction("ReleaseInObj", ReleaseInObj);
		L.RegFunction("Release", Release);
		L.RegFunction("TryGetAssetInId", TryGetAssetInId);
		L.RegFunction("LoadAssetAttachInId", LoadAssetAttachInId);
		L.RegFunction("LoadAssetInId", LoadAssetInId);
		L.RegFunction("LoadAsset", LoadAsset);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReleaseInObj(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:ReleaseInObj");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:ReleaseInObj");
			// Any UnityEngine.Object is accepted. The pool's boolean result is pushed back as the
			// single return value.
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.CheckObject<UnityEngine.Object>(L, 1);
			System.Boolean o = SrpEngine.WebGL.AssetLoadPools.ReleaseInObj(arg0);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Release(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:Release");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:Release");
			// The single integer argument is truncated, so 7.5 reaches Release as 7. A non-number
			// raises a Lua error.
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			SrpEngine.WebGL.AssetLoadPools.Release(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int TryGetAssetInId(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:TryGetAssetInId");
			ToLua.CheckArgsCount(L, 3);
			ToLuaProfile.AddProfileEndSample("l2c:TryGetAssetInId");
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			// CheckMonoType requires a System.Type in slot 3 and raises a Lua error otherwise. The
			// pool receives it as its third argument.
			System.Type arg2 = ToLua.CheckMonoType(L, 3);
			UnityEngine.Object o = SrpEngine.WebGL.AssetLoadPools.TryGetAssetInId(arg0, arg1, arg2);
			// ToLua.Push converts the returned Object for Lua, so a null result arrives as nil.
			ToLua.Push(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LoadAssetAttachInId(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:LoadAssetAttachInId");
			// All six arguments are required. Omitting the trailing boolean fails this count check
			// instead of falling back to a default.
			ToLua.CheckArgsCount(L, 6);
			ToLuaProfile.AddProfileEndSample("l2c:LoadAssetAttachInId");
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			System.Type arg2 = ToLua.CheckMonoType(L, 3);
			// CheckDelegate wraps the Lua function in slot 4 as Action<int, Object>. When the pool
			// invokes it, the Lua function receives the integer and the object as its two
			// arguments.
			System.Action<int, UnityEngine.Object> arg3 = (System.Action<int, UnityEngine.Object>)ToLua.CheckDelegate<System.Action<int, UnityEngine.Object>>(L, 4);
			SrpEngine.WebGL.WebGLLoadUtility.LoadPriority arg4 = (SrpEngine.WebGL.WebGLLoadUtility.LoadPriority)ToLua.CheckObject(L, 5, typeof(SrpEngine.WebGL.WebGLLoadUtility.LoadPriority));
			System.Boolean arg5 = LuaDLL.luaL_checkboolean(L, 6);
			System.Int32 o = SrpEngine.WebGL.AssetLoadPools.LoadAssetAttachInId(arg0, arg1, arg2, arg3, arg4, arg5);
			// lua_pushinteger returns the pool's integer result to the script as the single value.
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LoadAssetInId(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:LoadAssetInId");
			ToLua.CheckArgsCount(L, 6);
			ToLuaProfile.AddProfileEndSample("l2c:LoadAssetInId");
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			System.Type arg2 = ToLua.CheckMonoType(L, 3);
			System.Action<int, UnityEngine.Object> arg3 = (System.Action<int, UnityEngine.Object>)ToLua.CheckDelegate<System.Action<int, UnityEngine.Object>>(L, 4);
			SrpEngine.WebGL.WebGLLoadUtility.LoadPriority arg4 = (SrpEngine.WebGL.WebGLLoadUtility.LoadPriority)ToLua.CheckObject(L, 5, typeof(SrpEngine.WebGL.WebGLLoadUtility.LoadPriority));
			System.Boolean arg5 = LuaDLL.luaL_checkboolean(L, 6);
			// This uses the same six-slot layout and conversions as LoadAssetAttachInId; only the
			// pool method that is called differs.
			System.Int32 o = SrpEngine.WebGL.AssetLoadPools.LoadAssetInId(arg0, arg1, arg2, arg3, arg4, arg5);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LoadAsset(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:LoadAsset");
			ToLua.CheckArgsCount(L, 6);
			ToLuaProfile.AddProfileEndSample("l2c:LoadAsset");
			// CheckString raises a Lua error unless slots 1 and 2 hold strings. The remaining four
			// slots follow the same layout as the id-based loads.
			System.String arg0 = ToLua.CheckString(L, 1);
			System.String arg1 = ToLua.CheckString(L, 2);
			System.Type arg2 = ToLua.CheckMonoType(L, 3);
			System.Action<int, UnityEngine.Object> arg3 = (System.Action<int, UnityEngine.Object>)ToLua.CheckDelegate<System.Action<int, UnityEngine.Object>>(L, 4);
			SrpEngine.WebGL.WebGLLoadUtility.LoadPriority arg4 = (SrpEngine.WebGL.WebGLLoadUtility.LoadPriority)ToLua.CheckObject(L, 5, typeof(SrpEngine.WebGL.WebGLLoadUtility.LoadPriority));
			System.Boolean arg5 = LuaDLL.luaL_checkboolean(L, 6);
			System.Int32 o = SrpEngine.WebGL.AssetLoadPools.LoadAsset(arg0, arg1, arg2, arg3, arg4, arg5);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
