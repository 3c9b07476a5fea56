/*
 * Exposes three static WebGLStealLoad methods, Clear, OnRoleLevelChange and Update, to Lua as
 * zero-argument functions. Each one checks that Lua passed no arguments, forwards the call, pushes
 * nothing and returns 0. An exception in the called method is raised in Lua as an error.
 */
using System;
using LuaInterface;

public class SrpEngine_WebGL_WebGLStealLoadWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(SrpEngine.WebGL.WebGLStealLoad), typeof(System.Object));
		L.RegFunction("Clear", Clear);
		L.RegFunction("OnRoleLevelChange", OnRoleLevelChange);
		L.RegFunction("Update", Update);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Clear(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:Clear");
			// A call with any argument, for example Clear(1), fails the count check, and the
			// method is not invoked.
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:Clear");
			SrpEngine.WebGL.WebGLStealLoad.Clear();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnRoleLevelChange(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:OnRoleLevelChange");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:OnRoleLevelChange");
			SrpEngine.WebGL.WebGLStealLoad.OnRoleLevelChange();
			return 0;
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
			SrpEngine.WebGL.WebGLStealLoad.Update();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
