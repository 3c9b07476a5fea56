/*
 * Exposes UnityEngine.LightType to Lua with only Spot and Point named, encoding every value as
 * 300000 plus its integer, and installs the matching check and push for marshalling.
 */
using System;
using LuaInterface;

public class UnityEngine_LightTypeWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(UnityEngine.LightType));
		L.RegVar("Spot", get_Spot, null);
		L.RegVar("Point", get_Point, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		TypeTraits<UnityEngine.LightType>.Check = CheckType;
		StackTraits<UnityEngine.LightType>.Push = Push;
	}

	static void Push(IntPtr L, UnityEngine.LightType arg)
	{
		ToLua.Push(L, 300000 + (int)arg);
	}

	static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(UnityEngine.LightType), L, pos);
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Spot(IntPtr L)
	{
		// This getter pushes value 0 plus the offset.
		ToLua.Push(L, 300000);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Point(IntPtr L)
	{
		// Point pushes 300002, encoding value 2; value 1 has no named getter here and is reachable
		// only through IntToEnum.
		ToLua.Push(L, 300002);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		UnityEngine.LightType arg0 = (UnityEngine.LightType)(int)LuaDLL.lua_tonumber(L, 1);
		// Uses the same 300000 offset as Push, so IntToEnum(2) returns the same number as
		// get_Point.
		ToLua.Push(L, 300000 + (int)arg0);
		return 1;
	}
}
