/*
 * Exposes UIEffect, a MaskableGraphic, to Lua with its target lookup, a mask-support toggle and an
 * integer overrideSortingOrder property. The methods check the argument count and the receiver
 * type. The property accessors cast slot 1 directly and report a nil receiver through the message
 * passed to the exception helper.
 */
using System;

public class UIEffectWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// Registering MaskableGraphic as the base lets Lua reach inherited graphic members through
		// that class's binding.
		L.BeginClass(typeof(UIEffect), typeof(UnityEngine.UI.MaskableGraphic), null);
		L.RegFunction("GetTarget", new LuaInterface.LuaCSFunction(GetTarget));
		L.RegFunction("SetIsSupportMask", new LuaInterface.LuaCSFunction(SetIsSupportMask));
		L.RegVar("overrideSortingOrder", new LuaInterface.LuaCSFunction(get_overrideSortingOrder), new LuaInterface.LuaCSFunction(set_overrideSortingOrder));
		L.EndClass();
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetTarget(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:GetTarget");
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:GetTarget");
			UIEffect obj = (UIEffect)LuaInterface.ToLua.CheckObject<UIEffect>(L, 1);
			LuaInterface.ToLua.IsNull(obj);
			UnityEngine.GameObject o = obj.GetTarget();
			// GameObject is sealed, so it is pushed through the sealed-type path without looking
			// up a runtime subclass.
			LuaInterface.ToLua.PushSealed<UnityEngine.GameObject>(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetIsSupportMask(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetIsSupportMask");
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:SetIsSupportMask");
			UIEffect obj = (UIEffect)LuaInterface.ToLua.CheckObject<UIEffect>(L, 1);
			LuaInterface.ToLua.IsNull(obj);
			// This uses the same strict boolean check as the other toggles, so nil or a number
			// raises a Lua error.
			bool isSupportMask = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.SetIsSupportMask(isSupportMask);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_overrideSortingOrder(IntPtr L)
	{
		object o = null;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get UIEffect.overrideSortingOrder");
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			UIEffect obj = (UIEffect)o;
			int ret = obj.overrideSortingOrder;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get UIEffect.overrideSortingOrder");
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index overrideSortingOrder on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_overrideSortingOrder(IntPtr L)
	{
		object o = null;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set UIEffect overrideSortingOrder");
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			UIEffect obj = (UIEffect)o;
			// luaL_checknumber yields a double and the cast truncates toward zero, so 3.9 becomes
			// 3 and -2.5 becomes -2. A value Lua cannot read as a number raises an error before
			// the field is written.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.overrideSortingOrder = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set UIEffect overrideSortingOrder");
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index overrideSortingOrder on a nil value");
		}
	}
}
