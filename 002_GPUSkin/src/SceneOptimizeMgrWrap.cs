/*
 * Registers seven static SceneOptimizeMgr functions with Lua, covering culling setup, scene
 * unloading, mesh loading and grass/tree distances. None takes a receiver, so Lua calls them with
 * dot syntax and argument 1 is the first real parameter. Each wrapper checks its arguments,
 * forwards them to the C# method and returns 0 results. Failures in the checks or in the call
 * become Lua errors through toluaL_exception.
 */
using System;
using LuaInterface;

public class SceneOptimizeMgrWrap
{
	public static void Register(LuaState L)
	{
		// With System.Object as its base, the Lua class has no engine-type parent.
		L.BeginClass(typeof(global::SceneOptimizeMgr), typeof(System.Object), null);
		L.RegFunction("SetCenterPoint", new LuaCSFunction(SetCenterPoint));
		L.RegFunction("SetCullDistanceFactor", new LuaCSFunction(SetCullDistanceFactor));
		L.RegFunction("SetCullEnable", new LuaCSFunction(SetCullEnable));
		L.RegFunction("UnloadSceneAsync", new LuaCSFunction(UnloadSceneAsync));
		L.RegFunction("DestorySceneData", new LuaCSFunction(DestorySceneData));
		L.RegFunction("StartLoadUnityMeshs", new LuaCSFunction(StartLoadUnityMeshs));
		L.RegFunction("SetGrassTreeDistance", new LuaCSFunction(SetGrassTreeDistance));
		L.EndClass();
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetCenterPoint(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetCenterPoint");
			// Expects exactly one argument, the Transform. A wrong count raises a Lua error before
			// any work is done.
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:SetCenterPoint");
			UnityEngine.Transform arg0 = (UnityEngine.Transform)ToLua.CheckObject<UnityEngine.Transform>(L, 1);
			global::SceneOptimizeMgr.SetCenterPoint(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetCullDistanceFactor(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetCullDistanceFactor");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:SetCullDistanceFactor");
			// Lua numbers arrive as double and are narrowed to float, so extra precision is lost;
			// for example, 0.1 becomes about 0.1000000015.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 1);
			global::SceneOptimizeMgr.SetCullDistanceFactor(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetCullEnable(IntPtr L)
	{
		try
		{
			// SetCullEnable has no fixed argument-count check. Instead, the stack size picks which
			// call form is used.
			int count = LuaDLL.lua_gettop(L);
			if (count == 1)
			{
				bool arg0 = LuaDLL.luaL_checkboolean(L, 1);
				// With one argument, the second flag defaults to false, so SetCullEnable(true)
				// calls SetCullEnable(true, false).
				global::SceneOptimizeMgr.SetCullEnable(arg0, false);
				return 0;
			}
			else if (count == 2)
			{
				bool arg0 = LuaDLL.luaL_checkboolean(L, 1);
				bool arg1 = LuaDLL.luaL_checkboolean(L, 2);
				global::SceneOptimizeMgr.SetCullEnable(arg0, arg1);
				return 0;
			}
			// Zero arguments, or three or more, fall through to a Lua error that names the method.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: SceneOptimizeMgr.SetCullEnable");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int UnloadSceneAsync(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:UnloadSceneAsync");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:UnloadSceneAsync");
			string arg0 = ToLua.CheckString(L, 1);
			global::SceneOptimizeMgr.UnloadSceneAsync(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DestorySceneData(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:DestorySceneData");
			// Takes no arguments, and passing any raises a Lua error.
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:DestorySceneData");
			global::SceneOptimizeMgr.DestorySceneData();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int StartLoadUnityMeshs(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:StartLoadUnityMeshs");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:StartLoadUnityMeshs");
			string arg0 = ToLua.CheckString(L, 1);
			// The Lua function in slot 2 is wrapped as Action<bool>, so the C# side can call back
			// into Lua with a bool.
			System.Action<bool> arg1 = (System.Action<bool>)ToLua.CheckDelegate<System.Action<bool>>(L, 2);
			global::SceneOptimizeMgr.StartLoadUnityMeshs(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetGrassTreeDistance(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetGrassTreeDistance");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:SetGrassTreeDistance");
			// Both values are narrowed from double to float, in argument order.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 1);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
			global::SceneOptimizeMgr.SetGrassTreeDistance(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
