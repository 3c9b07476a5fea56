/*
 * Maps a Lua string to the integer id StringPool.LuaStringToId produces and pushes that id back,
 * so the Lua caller receives exactly one value.
 */
using System;
using LuaInterface;

public class SrpEngine_WebGL_StringPoolWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(SrpEngine.WebGL.StringPool), typeof(System.Object));
		L.RegFunction("LuaStringToId", LuaStringToId);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LuaStringToId(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:LuaStringToId");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:LuaStringToId");
			System.String arg0 = ToLua.CheckString(L, 1);
			System.Int32 o = SrpEngine.WebGL.StringPool.LuaStringToId(arg0);
			LuaDLL.lua_pushinteger(L, o);
			// Returning 1 tells Lua that one result, the pushed id, is on the stack.
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
