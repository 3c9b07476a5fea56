/*
 * Exposes AreaGradientSetting, a MonoBehaviour, to Lua. Two methods forward to the instance:
 * SetOnEnable takes an AreaGradientObjSetting and Update takes none. The prog field can be read
 * and written as a float. Each callback reads the receiver from slot 1, turns exceptions into Lua
 * errors, and returns the count of values it pushed.
 */
using System;
using LuaInterface;

public class AreaGradientSettingWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(AreaGradientSetting), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("SetOnEnable", SetOnEnable);
		L.RegFunction("Update", Update);
		L.RegVar("prog", get_prog, set_prog);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetOnEnable(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetOnEnable");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:SetOnEnable");
			AreaGradientSetting obj = (AreaGradientSetting)ToLua.CheckObject<AreaGradientSetting>(L, 1);
			ToLua.IsNull(obj);
			// Slot 2 must hold an AreaGradientObjSetting, the type that AreaGradientObjSettingWrap
			// registers.
			AreaGradientObjSetting arg0 = (AreaGradientObjSetting)ToLua.CheckObject<AreaGradientObjSetting>(L, 2);
			obj.SetOnEnable(arg0);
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
			// The receiver is the only argument, so Lua code can run Update itself.
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:Update");
			AreaGradientSetting obj = (AreaGradientSetting)ToLua.CheckObject<AreaGradientSetting>(L, 1);
			ToLua.IsNull(obj);
			obj.Update();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_prog(IntPtr L)
	{
		// obj is declared before the try block so the catch can pass it to toluaL_exception with
		// the nil-index message.
		object obj = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get AreaGradientSetting.prog");
			obj = ToLua.ToObject(L, 1);
			ToLua.IsNull(obj);
			float ret = ((AreaGradientSetting)obj).prog;
			// The float is widened to a Lua number, so a prog of 0.5 reads back in Lua as 0.5.
			LuaDLL.lua_pushnumber(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get AreaGradientSetting.prog");
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index prog on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_prog(IntPtr L)
	{
		object obj = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set AreaGradientSetting prog");
			obj = ToLua.ToObject(L, 1);
			ToLua.IsNull(obj);
			// The value is narrowed to float, so a Lua value such as 0.1 is stored as the nearest
			// float and may read back as 0.100000001490116.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			((AreaGradientSetting)obj).prog = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set AreaGradientSetting prog");
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index prog on a nil value");
		}
	}
}
