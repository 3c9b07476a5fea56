/*
 * Exposes UtilU3d.RequestPost to Lua as a function in a static library, and picks the overload by
 * counting the arguments on the stack.
 */
using System;
using LuaInterface;

public class UtilU3dWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("UtilU3d");
		L.RegFunction("RequestPost", RequestPost);
		L.EndStaticLibs();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RequestPost(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// With two arguments, the timeout falls back to the C# default of 60.
			if (count == 2)
			{
				string arg0 = ToLua.CheckString(L, 1);
				string arg1 = ToLua.CheckString(L, 2);
				UtilU3d.RequestPost(arg0, arg1);
				return 0;
			}

			if (count == 3)
			{
				string arg0 = ToLua.CheckString(L, 1);
				string arg1 = ToLua.CheckString(L, 2);
				// The timeout number is truncated to int, so 2.9 becomes 2.
				int arg2 = (int)LuaDLL.luaL_checknumber(L, 3);
				UtilU3d.RequestPost(arg0, arg1, arg2);
				return 0;
			}

			// Any other count, zero included, raises a Lua error.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: UtilU3d.RequestPost");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
