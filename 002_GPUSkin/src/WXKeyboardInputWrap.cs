/*
 * Exposes the WXKeyboardInput singleton to Lua as a read-only Instance property whose getter
 * pushes WXKeyboardInput.Instance with PushObject and returns one value, turning exceptions into
 * Lua errors.
 */
using UnityEngine;
using System;
using LuaInterface;

public class WXKeyboardInputWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(WXKeyboardInput), typeof(System.Object), null);
		L.RegVar("Instance", Get_Instance, null);
		L.EndClass();
	}
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Get_Instance(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get WXKeyboardInput.Instance");	
			ToLua.PushObject(L, WXKeyboardInput.Instance);
			ToLuaProfile.AddProfileEndSample("l2c:get WXKeyboardInput.Instance");	
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
