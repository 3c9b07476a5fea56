/*
 * Binds four static ShaderWarmup members to Lua under their own names. Each wrapper enforces an
 * exact argument count, converts the arguments, forwards the call and returns no values; any C#
 * exception is turned into a Lua error through toluaL_exception instead of propagating out of the
 * callback.
 */
using System;
using LuaInterface;

public class SrpEngine_WebGL_ShaderWarmupWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(SrpEngine.WebGL.ShaderWarmup), typeof(System.Object));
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
			// The AssetBundle is the only argument; any other count raises a Lua error before
			// Initialize runs.
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:Initialize");
			UnityEngine.AssetBundle arg0 = (UnityEngine.AssetBundle)ToLua.CheckObject<UnityEngine.AssetBundle>(L, 1);
			SrpEngine.WebGL.ShaderWarmup.Initialize(arg0);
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
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:Clear");
			SrpEngine.WebGL.ShaderWarmup.Clear();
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
			// The profiler sample brackets only the argument-count check; conversion and the
			// forwarded call run after it closes.
			ToLuaProfile.AddProfileBeginSample("l2c:WamrupAll");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:WamrupAll");
			// The Lua function at slot 1 is converted to an Action and passed straight in.
			SrpEngine.WebGL.ShaderWarmup.WamrupAll((System.Action)ToLua.CheckDelegate<System.Action>(L, 1));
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
			SrpEngine.WebGL.ShaderWarmup.Update();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
