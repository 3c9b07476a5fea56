/*
 * Publishes a ReportMgr table in Lua with two static calls: GetDeviceID returns one string, and
 * Step forwards a single integer.
 */
using System;
using LuaInterface;

public class ReportMgrWrap {
	public static void Register(LuaState L) {
		L.BeginStaticLibs("ReportMgr");
		L.RegFunction("GetDeviceID", GetDeviceID);
		L.RegFunction("Step", Step);
		L.EndStaticLibs();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetDeviceID(IntPtr L) {
		try {
			ToLuaProfile.AddProfileBeginSample("l2c:GetDeviceID");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:GetDeviceID");
			string o = ReportMgr.GetDeviceID();
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Step(IntPtr L) {
		try {
			ToLuaProfile.AddProfileBeginSample("l2c:Step");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:Step");
			// Step takes exactly one number and truncates it to int, so ReportMgr.Step(2.5) passes
			// 2. A nil or table argument raises a Lua error from luaL_checknumber.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
			ReportMgr.Step(arg0);
			return 0;
		}
		catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
