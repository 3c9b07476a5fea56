/*
 * Exposes DeviceTool.GetScreenSafeAreaFix to Lua, returning its three out values as three Lua
 * results: the rect, then the two integers. Exceptions become Lua errors through toluaL_exception.
 */
using System;
using LuaInterface;

public class Nirvana_DeviceToolWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("DeviceTool");
		L.RegFunction("GetScreenSafeAreaFix", GetScreenSafeAreaFix);
		L.EndStaticLibs();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetScreenSafeAreaFix(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:GetScreenSafeAreaFix");
			// A call with any argument count other than three is rejected before the tool runs.
			ToLua.CheckArgsCount(L, 3);
			ToLuaProfile.AddProfileEndSample("l2c:GetScreenSafeAreaFix");
			UnityEngine.Rect arg0;
			int arg1;
			int arg2;
			Nirvana.DeviceTool.GetScreenSafeAreaFix(out arg0, out arg1, out arg2);
			ToLua.PushValue(L, arg0);
			LuaDLL.lua_pushinteger(L, arg1);
			LuaDLL.lua_pushinteger(L, arg2);
			return 3;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
