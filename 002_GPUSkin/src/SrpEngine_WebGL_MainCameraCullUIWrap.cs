/*
 * Exposes one method of a MonoBehaviour camera component to Lua. The component arrives in slot 1
 * and a boolean in slot 2; the callback forwards the boolean and returns nothing.
 */
using System;
using SrpEngine.WebGL;
using LuaInterface;

public class SrpEngine_WebGL_MainCameraCullUIWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(MainCameraCullUI), typeof(UnityEngine.MonoBehaviour));
		L.RegFunction("SetAllForceRenderingOff", SetAllForceRenderingOff);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetAllForceRenderingOff(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetAllForceRenderingOff");
			// Exactly two values are expected, the component and the flag; any other count is a
			// Lua error before the component is read.
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:SetAllForceRenderingOff");
			MainCameraCullUI obj = ToLua.CheckObject<MainCameraCullUI>(L, 1);
			ToLua.IsNull(obj);
			System.Boolean arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.SetAllForceRenderingOff(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
