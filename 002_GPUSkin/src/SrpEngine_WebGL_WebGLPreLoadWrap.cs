/*
 * Exposes WebGLPreLoad's static API to Lua. Initialize, OnGameStop and Update take no arguments
 * and forward directly. LoadAsset picks one of three overloads by how many arguments Lua passed.
 * Its arguments are checked in order from slot 1, so a bad argument raises a Lua error before the
 * C# method runs. Exceptions from the called code come back to Lua as errors through
 * toluaL_exception.
 */
using System;
using LuaInterface;

public class SrpEngine_WebGL_WebGLPreLoadWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(SrpEngine.WebGL.WebGLPreLoad), typeof(System.Object));
		L.RegFunction("Initialize", Initialize);
		L.RegFunction("OnGameStop", OnGameStop);
		L.RegFunction("LoadAsset", LoadAsset);
		L.RegFunction("Update", Update);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Initialize(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:Initialize");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:Initialize");
			SrpEngine.WebGL.WebGLPreLoad.Initialize();
			return 0;
		}
		catch(Exception e)
		{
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
			SrpEngine.WebGL.WebGLPreLoad.OnGameStop();
			return 0;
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
			// lua_gettop gives the number of arguments on the stack. A count of 5, 6 or 7 selects
			// an overload, and any other count, including 0, is rejected below.
			int count = LuaDLL.lua_gettop(L);

			if (count == 5)
			{
				string arg0 = ToLua.CheckString(L, 1);
				string arg1 = ToLua.CheckString(L, 2);
				// Slot 3 must hold a Type, and slot 4 a callback that tolua converts into a
				// System.Action.
				Type arg2 = ToLua.CheckMonoType(L, 3);
				System.Action arg3 = ToLua.CheckDelegate<System.Action>(L, 4);
				// Slot 5 is checked against the LoadPriority type and unboxed. A value of another
				// type raises an error before LoadAsset runs.
				SrpEngine.WebGL.WebGLLoadUtility.LoadPriority arg4 = (SrpEngine.WebGL.WebGLLoadUtility.LoadPriority)ToLua.CheckObject(L, 5, typeof(SrpEngine.WebGL.WebGLLoadUtility.LoadPriority));
				SrpEngine.WebGL.WebGLPreLoad.LoadAsset(arg0, arg1, arg2, arg3, arg4);
				return 0;
			}
			else if (count == 6)
			{
				string arg0 = ToLua.CheckString(L, 1);
				string arg1 = ToLua.CheckString(L, 2);
				Type arg2 = ToLua.CheckMonoType(L, 3);
				System.Action arg3 = ToLua.CheckDelegate<System.Action>(L, 4);
				SrpEngine.WebGL.WebGLLoadUtility.LoadPriority arg4 = (SrpEngine.WebGL.WebGLLoadUtility.LoadPriority)ToLua.CheckObject(L, 5, typeof(SrpEngine.WebGL.WebGLLoadUtility.LoadPriority));
				// The 6-argument form adds an integer in slot 6, which the cast truncates toward
				// zero.
				int arg5 = (int)LuaDLL.luaL_checknumber(L, 6);
				SrpEngine.WebGL.WebGLPreLoad.LoadAsset(arg0, arg1, arg2, arg3, arg4, arg5);
				return 0;
			}
			else if (count == 7)
			{
				string arg0 = ToLua.CheckString(L, 1);
				string arg1 = ToLua.CheckString(L, 2);
				Type arg2 = ToLua.CheckMonoType(L, 3);
				System.Action arg3 = ToLua.CheckDelegate<System.Action>(L, 4);
				SrpEngine.WebGL.WebGLLoadUtility.LoadPriority arg4 = (SrpEngine.WebGL.WebGLLoadUtility.LoadPriority)ToLua.CheckObject(L, 5, typeof(SrpEngine.WebGL.WebGLLoadUtility.LoadPriority));
				int arg5 = (int)LuaDLL.luaL_checknumber(L, 6);
				// The 7-argument form adds a boolean in slot 7 on top of the 6-argument list.
				bool arg6 = LuaDLL.luaL_checkboolean(L, 7);
				SrpEngine.WebGL.WebGLPreLoad.LoadAsset(arg0, arg1, arg2, arg3, arg4, arg5, arg6);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: SrpEngine.WebGL.WebGLPreLoad.LoadAsset");
			}
		}
		catch(Exception e)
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
			SrpEngine.WebGL.WebGLPreLoad.Update();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
