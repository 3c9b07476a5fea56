/*
 * Publishes a static Lua library named MD5 with two functions. Each takes exactly one string,
 * passes it to the matching MD5 method and pushes the uint result back as a Lua number.
 */
using System;
using LuaInterface;

public class MD5Wrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("MD5");
		L.RegFunction("GetMD5FromString", new LuaCSFunction(MD5Wrap.GetMD5FromString));
		L.RegFunction("GetMD5FromFile", new LuaCSFunction(MD5Wrap.GetMD5FromFile));
		L.EndStaticLibs();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetMD5FromString(IntPtr L)
	{
		int result;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:GetMD5FromString");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:GetMD5FromString");
			uint mD5FromString = MD5.GetMD5FromString(ToLua.CheckString(L, 1));
			LuaDLL.lua_pushnumber(L, mD5FromString);
			// Returning 1 tells Lua that one value was pushed.
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetMD5FromFile(IntPtr L)
	{
		int result;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:GetMD5FromFile");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:GetMD5FromFile");
			// This follows the same flow as GetMD5FromString. The string argument goes straight to
			// MD5.GetMD5FromFile, and its failures reach Lua through the catch below.
			uint mD5FromFile = MD5.GetMD5FromFile(ToLua.CheckString(L, 1));
			LuaDLL.lua_pushnumber(L, mD5FromFile);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
}
