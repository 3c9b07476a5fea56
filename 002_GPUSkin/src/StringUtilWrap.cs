/*
 * Exposes a static Lua library with one function. It checks for a single string argument, counts
 * its characters in C#, and returns the count to Lua as an integer.
 */
using System;
using LuaInterface;

public class StringUtilWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("StringUtil");
		L.RegFunction("GetCharacterCount", GetCharacterCount);
		L.EndStaticLibs();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetCharacterCount(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:GetCharacterCount");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:GetCharacterCount");
			string arg0 = ToLua.CheckString(L, 1);
			int o = StringUtil.GetCharacterCount(arg0);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			// The exception becomes a Lua error, so it does not escape into native code.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

}
