/*
 * Exposes three instance queries of the RuntimeGUIMgr singleton to Lua through tolua. Register
 * must run on a LuaState before Lua code can call them. Each wrapper reads the manager from Lua
 * stack slot 1, calls the C# method, and pushes one result back.
 */
using System;
using LuaInterface;

public class RuntimeGUIMgrWrap
{
	public static void Register(LuaState L)
	{
		// The singleton type is given as the base, so the Lua class chains to that base's
		// registration for inherited members.
		L.BeginClass(typeof(global::RuntimeGUIMgr), typeof(global::Nirvana.Singleton<global::RuntimeGUIMgr>), null);
		L.RegFunction("IsGUIOpening", new LuaCSFunction(IsGUIOpening));
		L.RegFunction("GetGameSpeed", new LuaCSFunction(GetGameSpeed));
		L.RegFunction("GetLicenseChecked", new LuaCSFunction(GetLicenseChecked));
		L.EndClass();
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsGUIOpening(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:IsGUIOpening");
			// One argument means only the receiver, as in mgr:IsGUIOpening(). Any other count
			// raises a Lua error.
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:IsGUIOpening");
			global::RuntimeGUIMgr obj = (global::RuntimeGUIMgr)ToLua.CheckObject<global::RuntimeGUIMgr>(L, 1);
			ToLua.IsNull(obj);
			bool o = obj.IsGUIOpening();
			LuaDLL.lua_pushboolean(L, o);
			// Returning 1 tells Lua that one value, the boolean, was pushed.
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetGameSpeed(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:GetGameSpeed");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:GetGameSpeed");
			global::RuntimeGUIMgr obj = (global::RuntimeGUIMgr)ToLua.CheckObject<global::RuntimeGUIMgr>(L, 1);
			ToLua.IsNull(obj);
			int o = obj.GetGameSpeed();
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetLicenseChecked(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:GetLicenseChecked");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:GetLicenseChecked");
			global::RuntimeGUIMgr obj = (global::RuntimeGUIMgr)ToLua.CheckObject<global::RuntimeGUIMgr>(L, 1);
			ToLua.IsNull(obj);
			bool o = obj.GetLicenseChecked();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
