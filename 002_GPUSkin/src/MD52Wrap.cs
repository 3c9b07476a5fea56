/*
 * Exposes MD52.GetMD5 to Lua as MD52.GetMD5: one string in, and the string it returns is pushed
 * back.
 */
using System;
using LuaInterface;

public class MD52Wrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("MD52");
		L.RegFunction("GetMD5", new LuaCSFunction(MD52Wrap.GetMD5));
		L.EndStaticLibs();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetMD5(IntPtr L)
	{
		int result;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:GetMD5");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:GetMD5");
			string mD = MD52.GetMD5(ToLua.CheckString(L, 1));
			LuaDLL.lua_pushstring(L, mD);
			result = 1;
		}
		catch (Exception e)
		{
			// Any thrown exception, including a bad argument count or type, becomes a Lua error
			// here.
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
}
