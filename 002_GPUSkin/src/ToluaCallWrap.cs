/*
 * Binds a set of static engine helpers to Lua as the ToluaCall class. Each callback follows the
 * same path: it marks a profiler sample around the argument-count check, then reads and
 * type-checks its arguments from the Lua stack. It then calls the matching C# helper and returns
 * how many values it pushed. Any exception, including a failed check, is turned into a Lua error
 * by toluaL_exception rather than unwinding through the native stack.
 */
using System;
using LuaInterface;

public class ToluaCallWrap
{
	public static void Register(LuaState L)
	{
        // The functions must be registered between BeginClass and EndClass so that they land in
        // the ToluaCall table, whose base is System.Object.
        L.BeginClass(typeof(ToluaCall), typeof(System.Object), null);
		L.RegFunction("SetGoName", SetGoName);
		L.RegFunction("SetTextStr", SetTextStr);
		L.RegFunction("SetIsUseLuaLogLimit", SetIsUseLuaLogLimit);
		L.RegFunction("IsStealLoadCollecting", IsStealLoadCollecting);
		L.RegFunction("SetLoadUpdateLoopInHighPriority", SetLoadUpdateLoopInHighPriority);
		L.RegFunction("SetIsUseSharedPropertyBlock", SetIsUseSharedPropertyBlock);
		L.RegFunction("SetDonotDestroyGoAndAttach", SetDonotDestroyGoAndAttach);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetGoName(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetGoName");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:SetGoName");
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			// The cast truncates the Lua number, so 3.7 arrives as 3, and a non-number argument
			// raises a Lua error.
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
			ToluaCall.SetGoName(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetTextStr(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetTextStr");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:SetTextStr");
			// Slot 1 must hold a UI Text object, and slot 2 is truncated to int as in SetGoName.
			UnityEngine.UI.Text arg0 = (UnityEngine.UI.Text)ToLua.CheckObject<UnityEngine.UI.Text>(L, 1);
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
			ToluaCall.SetTextStr(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetIsUseLuaLogLimit(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetIsUseLuaLogLimit");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:SetIsUseLuaLogLimit");
			bool arg0 = LuaDLL.luaL_checkboolean(L, 1);
			ToluaCall.SetIsUseLuaLogLimit(arg0);
			// The callback returns 0 because it pushes nothing back to Lua.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsStealLoadCollecting(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:IsStealLoadCollecting");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:IsStealLoadCollecting");
			bool o = ToluaCall.IsStealLoadCollecting();
			// The boolean result is pushed, and returning 1 tells Lua that one result is on the
			// stack.
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetLoadUpdateLoopInHighPriority(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetLoadUpdateLoopInHighPriority");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:SetLoadUpdateLoopInHighPriority");
			// The argument is truncated to int before it is passed on, so 2.9 becomes 2.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
			ToluaCall.SetLoadUpdateLoopInHighPriority(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetIsUseSharedPropertyBlock(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetIsUseSharedPropertyBlock");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:SetIsUseSharedPropertyBlock");
			bool arg0 = LuaDLL.luaL_checkboolean(L, 1);
			ToluaCall.SetIsUseSharedPropertyBlock(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetDonotDestroyGoAndAttach(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetDonotDestroyGoAndAttach");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:SetDonotDestroyGoAndAttach");
			// Both arguments are checked as strings and passed on in the same order.
			System.String arg0 = ToLua.CheckString(L, 1);
			System.String arg1 = ToLua.CheckString(L, 2);
			ToluaCall.SetDonotDestroyGoAndAttach(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

}
