/*
 * Registers OverrideOrderGroupMgr with Lua as a subclass of
 * Nirvana.Singleton<OverrideOrderGroupMgr> and exposes four instance methods. Each wrapper expects
 * the manager at index 1, so Lua must use colon syntax. For example,
 * mgr:SetGroupCanvasOrderInterval(10) leaves two values on the stack and passes the count check of
 * 2. Numeric arguments arrive as Lua numbers and are cast to the C# parameter type before the
 * call.
 */
using System;
using LuaInterface;

public class OverrideOrderGroupMgrWrap {
	public static void Register(LuaState L) {
		L.BeginClass(typeof(OverrideOrderGroupMgr), typeof(Nirvana.Singleton<OverrideOrderGroupMgr>));
		L.RegFunction("OnGameStop", OnGameStop);
		L.RegFunction("SetUIBloomOrder", SetUIBloomOrder);
		L.RegFunction("SetGroupCanvasOrderInterval", SetGroupCanvasOrderInterval);
		L.RegFunction("Update", Update);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnGameStop(IntPtr L) {
		try {
			ToLuaProfile.AddProfileBeginSample("l2c:OnGameStop");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:OnGameStop");
			// CheckObject raises a Lua error when index 1 is not an OverrideOrderGroupMgr, for
			// example when the method is called with a dot instead of a colon.
			OverrideOrderGroupMgr obj = (OverrideOrderGroupMgr)ToLua.CheckObject(L, 1, typeof(OverrideOrderGroupMgr));
			ToLua.IsNull(obj);
			obj.OnGameStop();
			return 0;
		}
		catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetUIBloomOrder(IntPtr L) {
		try {
			ToLuaProfile.AddProfileBeginSample("l2c:SetUIBloomOrder");
			ToLua.CheckArgsCount(L, 3);
			ToLuaProfile.AddProfileEndSample("l2c:SetUIBloomOrder");
			OverrideOrderGroupMgr obj = (OverrideOrderGroupMgr)ToLua.CheckObject(L, 1, typeof(OverrideOrderGroupMgr));
			ToLua.IsNull(obj);
			// Both order values are cast from the Lua number to Int16, truncating toward zero, so
			// 12.7 arrives as 12 and -3.5 as -3.
			System.Int16 arg0 = (System.Int16)LuaDLL.luaL_checknumber(L, 2);
			System.Int16 arg1 = (System.Int16)LuaDLL.luaL_checknumber(L, 3);
			obj.SetUIBloomOrder(arg0, arg1);
			return 0;
		}
		catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetGroupCanvasOrderInterval(IntPtr L) {
		try {
			ToLuaProfile.AddProfileBeginSample("l2c:SetGroupCanvasOrderInterval");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:SetGroupCanvasOrderInterval");
			OverrideOrderGroupMgr obj = (OverrideOrderGroupMgr)ToLua.CheckObject(L, 1, typeof(OverrideOrderGroupMgr));
			ToLua.IsNull(obj);
			// The interval is cast to int the same way, so a fractional interval such as 2.9 is
			// passed as 2.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.SetGroupCanvasOrderInterval(arg0);
			return 0;
		}
		catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Update(IntPtr L) {
		try {
			ToLuaProfile.AddProfileBeginSample("l2c:Update");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:Update");
			OverrideOrderGroupMgr obj = (OverrideOrderGroupMgr)ToLua.CheckObject(L, 1, typeof(OverrideOrderGroupMgr));
			ToLua.IsNull(obj);
			obj.Update();
			return 0;
		}
		catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
