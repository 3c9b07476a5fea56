/*
 * Binds TextWarmup's four static members to Lua in the same shape as the shader warmup binding:
 * Initialize takes an AssetBundle, WamrupAll takes a Lua callback, and Clear and Update take
 * nothing. Every wrapper forwards the call without returning values, and C# exceptions become Lua
 * errors.
 */
using System;
using LuaInterface;

public class SrpEngine_WebGL_TextWarmupWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(SrpEngine.WebGL.TextWarmup), typeof(System.Object));
		L.RegFunction("Initialize", Initialize);
		L.RegFunction("Clear", Clear);
		L.RegFunction("WamrupAll", WamrupAll);
		L.RegFunction("Update", Update);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Initialize(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:Initialize");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:Initialize");
			// CheckObject<AssetBundle> raises a Lua error when slot 1 holds a value of another
			// type.
			UnityEngine.AssetBundle arg0 = (UnityEngine.AssetBundle)ToLua.CheckObject<UnityEngine.AssetBundle>(L, 1);
			SrpEngine.WebGL.TextWarmup.Initialize(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Clear(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:Clear");
			// Any argument, even an explicit nil, makes the count nonzero and raises a Lua error.
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:Clear");
			SrpEngine.WebGL.TextWarmup.Clear();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int WamrupAll(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:WamrupAll");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:WamrupAll");
			// The Lua function is wrapped as an Action; when it is invoked is decided inside
			// TextWarmup.
			SrpEngine.WebGL.TextWarmup.WamrupAll((System.Action)ToLua.CheckDelegate<System.Action>(L, 1));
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
			SrpEngine.WebGL.TextWarmup.Update();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
