/*
 * Forwards game lifecycle and role events from Lua to static methods of WebGLGameEngineEvent and
 * exposes its roleLevel field as a readable and writable Lua variable. The wrappers come in four
 * shapes: no-argument notifications, single-string messages, one boolean flag, and one or three
 * integers truncated from Lua numbers. Only the roleLevel getter returns a value to Lua; every
 * other wrapper returns none. Exceptions from the forwarded code are raised as Lua errors.
 */
using System;
using LuaInterface;

public class SrpEngine_WebGL_WebGLGameEngineEventWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(SrpEngine.WebGL.WebGLGameEngineEvent), typeof(System.Object));
		L.RegFunction("OnGameStop", OnGameStop);
		L.RegFunction("OnExcute", OnExcute);
		L.RegFunction("OnSetNowRole", OnSetNowRole);
		L.RegFunction("OnReqRoleLogin", OnReqRoleLogin);
		L.RegFunction("OnRoleInfoAck", OnRoleInfoAck);
		L.RegFunction("OnRequireGameLuaBegin", OnRequireGameLuaBegin);
		L.RegFunction("OnRequireGameLuaEnd", OnRequireGameLuaEnd);
		L.RegFunction("OnRoleLevelUp", OnRoleLevelUp);
		L.RegFunction("OnOpenLoadingSceneView", OnOpenLoadingSceneView);
		L.RegFunction("OnCloseLoadingSceneView", OnCloseLoadingSceneView);
		L.RegFunction("SetIsInFullScreenView", SetIsInFullScreenView);
		L.RegFunction("OnOtherEvent", OnOtherEvent);
		L.RegFunction("LogStep", LogStep);
		// RegVar pairs the roleLevel name with a getter and a setter, so reads and assignments
		// from Lua run the wrappers at the end of this class.
		L.RegVar("roleLevel", get_roleLevel, set_roleLevel);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnGameStop(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:OnGameStop");
			// OnGameStop takes no arguments; any extra value raises a Lua error before the event
			// is forwarded.
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:OnGameStop");
			SrpEngine.WebGL.WebGLGameEngineEvent.OnGameStop();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnExcute(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:OnExcute");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:OnExcute");
			// The single string at slot 1 is the whole payload passed to OnExcute.
			System.String arg0 = ToLua.CheckString(L, 1);
			SrpEngine.WebGL.WebGLGameEngineEvent.OnExcute(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnSetNowRole(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:OnSetNowRole");
			// Three integers are required; missing or extra ones fail this check.
			ToLua.CheckArgsCount(L, 3);
			ToLuaProfile.AddProfileEndSample("l2c:OnSetNowRole");
			// Each number is truncated to int on its own, so 10.8 becomes 10, and slot order gives
			// parameter order.
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
			System.Int32 arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
			System.Int32 arg2 = (int)LuaDLL.luaL_checknumber(L, 3);
			SrpEngine.WebGL.WebGLGameEngineEvent.OnSetNowRole(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnReqRoleLogin(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:OnReqRoleLogin");
			ToLua.CheckArgsCount(L, 3);
			ToLuaProfile.AddProfileEndSample("l2c:OnReqRoleLogin");
			// Slots 1, 2 and 3 map to the first, second and third parameter of OnReqRoleLogin, in
			// that order.
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
			System.Int32 arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
			System.Int32 arg2 = (int)LuaDLL.luaL_checknumber(L, 3);
			SrpEngine.WebGL.WebGLGameEngineEvent.OnReqRoleLogin(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnRoleInfoAck(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:OnRoleInfoAck");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:OnRoleInfoAck");
			// The acknowledgement carries one integer; 5.0 and 5.9 from Lua both arrive as 5.
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
			SrpEngine.WebGL.WebGLGameEngineEvent.OnRoleInfoAck(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnRequireGameLuaBegin(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:OnRequireGameLuaBegin");
			// No arguments; this begin marker and the matching end wrapper below differ only in
			// the method they forward to.
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:OnRequireGameLuaBegin");
			SrpEngine.WebGL.WebGLGameEngineEvent.OnRequireGameLuaBegin();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnRequireGameLuaEnd(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:OnRequireGameLuaEnd");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:OnRequireGameLuaEnd");
			SrpEngine.WebGL.WebGLGameEngineEvent.OnRequireGameLuaEnd();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnRoleLevelUp(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:OnRoleLevelUp");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:OnRoleLevelUp");
			// The new level is truncated like the other integer arguments; it is not written into
			// roleLevel here.
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
			SrpEngine.WebGL.WebGLGameEngineEvent.OnRoleLevelUp(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnOpenLoadingSceneView(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:OnOpenLoadingSceneView");
			// Opening and closing the loading view are separate no-argument calls, so Lua must
			// send each one itself.
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:OnOpenLoadingSceneView");
			SrpEngine.WebGL.WebGLGameEngineEvent.OnOpenLoadingSceneView();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnCloseLoadingSceneView(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:OnCloseLoadingSceneView");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:OnCloseLoadingSceneView");
			SrpEngine.WebGL.WebGLGameEngineEvent.OnCloseLoadingSceneView();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetIsInFullScreenView(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetIsInFullScreenView");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:SetIsInFullScreenView");
			// The flag at slot 1 is read as a Lua boolean and forwarded unchanged.
			System.Boolean arg0 = LuaDLL.luaL_checkboolean(L, 1);
			SrpEngine.WebGL.WebGLGameEngineEvent.SetIsInFullScreenView(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnOtherEvent(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:OnOtherEvent");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:OnOtherEvent");
			// OnOtherEvent receives its event as one string, the same shape as OnExcute and
			// LogStep.
			System.String arg0 = ToLua.CheckString(L, 1);
			SrpEngine.WebGL.WebGLGameEngineEvent.OnOtherEvent(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LogStep(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:LogStep");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:LogStep");
			// LogStep also takes exactly one string from slot 1.
			System.String arg0 = ToLua.CheckString(L, 1);
			SrpEngine.WebGL.WebGLGameEngineEvent.LogStep(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Getter for roleLevel: pushes the static field's current value as a Lua integer and returns 1
	/// so Lua receives exactly that value. Unlike the method wrappers it checks no argument count,
	/// and its profile sample spans the read itself.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_roleLevel(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get SrpEngine.WebGL.WebGLGameEngineEvent.roleLevel");
			LuaDLL.lua_pushinteger(L, SrpEngine.WebGL.WebGLGameEngineEvent.roleLevel);
			ToLuaProfile.AddProfileEndSample("l2c:get SrpEngine.WebGL.WebGLGameEngineEvent.roleLevel");
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Setter for roleLevel: assigning 7.5 from Lua stores 7 because the value is truncated to int;
	/// a value Lua cannot convert to a number raises a Lua error and leaves the field unchanged.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_roleLevel(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set SrpEngine.WebGL.WebGLGameEngineEvent roleLevel");
			// The assigned value is read from slot 2; slot 1 is not read here.
			SrpEngine.WebGL.WebGLGameEngineEvent.roleLevel = (int)LuaDLL.luaL_checknumber(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:set SrpEngine.WebGL.WebGLGameEngineEvent roleLevel");
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
