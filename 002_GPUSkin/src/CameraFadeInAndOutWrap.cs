/*
 * Binds CameraFadeInAndOut for Lua, with TriggerFade and SetCameraDepth as methods, time as an
 * instance property and Instance as a static property. The methods and the time accessors take the
 * component from stack slot 1. The Instance getter and setter read no receiver and work on the
 * static member directly. Values cross as Lua numbers, so float values are widened when read and
 * narrowed when written.
 */
using System;
using LuaInterface;

public class CameraFadeInAndOutWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(CameraFadeInAndOut), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("TriggerFade", TriggerFade);
		L.RegFunction("SetCameraDepth", SetCameraDepth);
		L.RegVar("time", get_time, set_time);
		L.RegVar("Instance", get_Instance, set_Instance);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int TriggerFade(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:TriggerFade");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:TriggerFade");
			CameraFadeInAndOut obj = (CameraFadeInAndOut)ToLua.CheckObject<CameraFadeInAndOut>(L, 1);
			ToLua.IsNull(obj);
			obj.TriggerFade();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetCameraDepth(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetCameraDepth");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:SetCameraDepth");
			CameraFadeInAndOut obj = (CameraFadeInAndOut)ToLua.CheckObject<CameraFadeInAndOut>(L, 1);
			ToLua.IsNull(obj);
			// The Lua number is a double narrowed to float here, so a depth such as 0.1 is passed
			// on as the nearest float value.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.SetCameraDepth(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_time(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get CameraFadeInAndOut.time");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			float ret = ((CameraFadeInAndOut)o).time;
			// The float is widened to a Lua number, so Lua may see 0.1f as 0.100000001490116
			// rather than 0.1.
			LuaDLL.lua_pushnumber(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get CameraFadeInAndOut.time");
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, @"attempt to index time on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Instance(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get CameraFadeInAndOut.Instance");
			ToLua.Push(L, CameraFadeInAndOut.Instance);
			ToLuaProfile.AddProfileEndSample("l2c:get CameraFadeInAndOut.Instance");
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_time(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set CameraFadeInAndOut time");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			CameraFadeInAndOut self = (CameraFadeInAndOut)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			self.time = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set CameraFadeInAndOut time");
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, @"attempt to index time on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_Instance(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set CameraFadeInAndOut Instance");
			// Only slot 2 is read, as the new value, and it must be a CameraFadeInAndOut. Slot 1
			// is ignored because Instance is static.
			CameraFadeInAndOut.Instance = (CameraFadeInAndOut)ToLua.CheckObject<CameraFadeInAndOut>(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:set CameraFadeInAndOut Instance");
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
