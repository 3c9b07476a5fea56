/*
 * Registers a static Lua library named StreamingAssets. Its ReadAllText passes one path string to
 * SrpEngine.StreamingAssets.ReadAllText and returns the text.
 */
using System;
using LuaInterface;

public class SrpEngine_StreamingAssetsWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("StreamingAssets");
		L.RegFunction("ReadAllText", ReadAllText);
		L.EndStaticLibs();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadAllText(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:ReadAllText");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:ReadAllText");
			string arg0 = ToLua.CheckString(L, 1);
			string o = SrpEngine.StreamingAssets.ReadAllText(arg0);
			LuaDLL.lua_pushstring(L, o);
			// One string is pushed; exceptions become Lua errors.
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
