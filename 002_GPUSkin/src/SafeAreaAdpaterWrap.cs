/*
 * Binds two static SafeAreaAdpater functions for Lua. One stores a Lua function as an Action
 * callback. The other passes a GameObject to Bind and hands the resulting adapter back to Lua.
 */
using System;
using LuaInterface;

public class SafeAreaAdpaterWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(SafeAreaAdpater), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("SetSafeAreaChangeCallBack", new LuaCSFunction(SetSafeAreaChangeCallBack));
		L.RegFunction("Bind", new LuaCSFunction(Bind));
		L.EndClass();
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetSafeAreaChangeCallBack(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetSafeAreaChangeCallBack");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:SetSafeAreaChangeCallBack");
			// CheckDelegate wraps the Lua function in slot 1 as a System.Action. There is no
			// receiver because the method is static.
			System.Action arg0 = (System.Action)ToLua.CheckDelegate<System.Action>(L, 1);
			SafeAreaAdpater.SetSafeAreaChangeCallBack(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Bind(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:Bind");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:Bind");
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			SafeAreaAdpater o = SafeAreaAdpater.Bind(arg0);
			// Returns the adapter to Lua as a single result.
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
