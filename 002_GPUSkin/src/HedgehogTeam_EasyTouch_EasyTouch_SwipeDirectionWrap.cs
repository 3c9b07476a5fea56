/*
 * Exposes the SwipeDirection enum to Lua as read-only values. Register defines one getter per
 * member and an IntToEnum converter. It then installs CheckType and Push so other bindings can
 * accept and return this enum. Every value reaches Lua as an integer offset by the same base,
 * 180000, so a getter's value equals the one Push or IntToEnum produces for the same integer.
 */
using System;
using LuaInterface;

public class HedgehogTeam_EasyTouch_EasyTouch_SwipeDirectionWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(HedgehogTeam.EasyTouch.EasyTouch.SwipeDirection));
		L.RegVar("None", get_None, null);
		L.RegVar("Left", get_Left, null);
		L.RegVar("Right", get_Right, null);
		L.RegVar("Up", get_Up, null);
		L.RegVar("Down", get_Down, null);
		L.RegVar("Other", get_Other, null);
		L.RegVar("All", get_All, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		// These hooks send every SwipeDirection check and push made by other bindings through this
		// file's encoding.
		TypeTraits<HedgehogTeam.EasyTouch.EasyTouch.SwipeDirection>.Check = CheckType;
		StackTraits<HedgehogTeam.EasyTouch.EasyTouch.SwipeDirection>.Push = Push;
	}

	static void Push(IntPtr L, HedgehogTeam.EasyTouch.EasyTouch.SwipeDirection arg)
	{
		ToLua.Push(L, 180000 + (int)arg);
	}

	static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(HedgehogTeam.EasyTouch.EasyTouch.SwipeDirection), L, pos);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_None(IntPtr L)
	{
		ToLua.Push(L, 180000);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Left(IntPtr L)
	{
		ToLua.Push(L, 180001);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Right(IntPtr L)
	{
		ToLua.Push(L, 180002);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Up(IntPtr L)
	{
		ToLua.Push(L, 180003);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Down(IntPtr L)
	{
		ToLua.Push(L, 180004);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Other(IntPtr L)
	{
		ToLua.Push(L, 180009);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_All(IntPtr L)
	{
		ToLua.Push(L, 180010);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// The number is truncated to int and cast without a range check. So IntToEnum(3) pushes
		// 180003, the same value get_Up returns, and 2.7 behaves like 2.
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		HedgehogTeam.EasyTouch.EasyTouch.SwipeDirection o = (HedgehogTeam.EasyTouch.EasyTouch.SwipeDirection)arg0;
		ToLua.Push(L, 180000 + (int)o);
		return 1;
	}
}
