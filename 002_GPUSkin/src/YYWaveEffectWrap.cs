/*
 * Registers YYWaveEffect with tolua as a subclass of PostEffectBase that has one read-write
 * property, waveStrength. Both accessors read the effect from stack slot 1: the getter pushes the
 * float as a Lua number, and the setter reads slot 2, narrows it to float and assigns it.
 */
using System;
using LuaInterface;
using UnityEngine;
using SrpEngine;

public class YYWaveEffectWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(YYWaveEffect), typeof(PostEffectBase), null);
		L.RegVar("waveStrength", get_waveStrength, set_waveStrength);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_waveStrength(IntPtr L)
	{
		// Declared outside the try so the catch can pass the object to toluaL_exception along with
		// the nil-index message.
		object o = null;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get YYWaveEffect.waveStrength");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);

			YYWaveEffect obj = (YYWaveEffect)o;
			float ret = obj.waveStrength;
			LuaDLL.lua_pushnumber(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get YYWaveEffect.waveStrength");
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index waveStrength on a nil value");
		}
	}


	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_waveStrength(IntPtr L)
	{
		object o = null;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set YYWaveEffect waveStrength");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);

			YYWaveEffect obj = (YYWaveEffect)o;
			// The double from Lua is narrowed to float, so values beyond float precision are
			// rounded.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.waveStrength = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set YYWaveEffect waveStrength");
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index waveStrength on a nil value");
		}
	}
}
