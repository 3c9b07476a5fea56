/*
 * Registers a static Lua table named ApplicationBrightness. Its one function forwards a number to
 * ApplicationBrightness.SetApplicationBrightnessTo.
 */
using System;
using LuaInterface;

public class ApplicationBrightnessWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("ApplicationBrightness");
		L.RegFunction("SetApplicationBrightnessTo", SetApplicationBrightnessTo);
		L.EndStaticLibs();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetApplicationBrightnessTo(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetApplicationBrightnessTo");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:SetApplicationBrightnessTo");
			// There is no receiver in a static library call, so the number is in slot 1. The
			// double from Lua is narrowed to float.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 1);
			ApplicationBrightness.SetApplicationBrightnessTo(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
