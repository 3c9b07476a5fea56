/*
 * Exposes UnityEngine.LogType to Lua with Error, Warning, Log and Exception named and installs the
 * matching check and push. Each value is encoded as 30000 plus its integer, an offset one digit
 * shorter than the ones KeyCode and LightType use.
 */
using System;
using LuaInterface;

public class UnityEngine_LogTypeWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(UnityEngine.LogType));
		L.RegVar("Error", get_Error, null);
		L.RegVar("Warning", get_Warning, null);
		L.RegVar("Log", get_Log, null);
		L.RegVar("Exception", get_Exception, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		TypeTraits<UnityEngine.LogType>.Check = CheckType;
		StackTraits<UnityEngine.LogType>.Push = Push;
	}

	static void Push(IntPtr L, UnityEngine.LogType arg)
	{
		ToLua.Push(L, 30000 + (int)arg);
	}

	static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(UnityEngine.LogType), L, pos);
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Error(IntPtr L)
	{
		ToLua.Push(L, 30000);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Warning(IntPtr L)
	{
		// Warning pushes 30002, so value 1 is skipped by the named getters; IntToEnum(1) still
		// yields 30001.
		ToLua.Push(L, 30002);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Log(IntPtr L)
	{
		ToLua.Push(L, 30003);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Exception(IntPtr L)
	{
		ToLua.Push(L, 30004);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// Input that is not numeric becomes 0, giving Error's 30000; fractions truncate toward
		// zero before the enum cast.
		UnityEngine.LogType arg0 = (UnityEngine.LogType)(int)LuaDLL.lua_tonumber(L, 1);
		ToLua.Push(L, 30000 + (int)arg0);
		return 1;
	}
}
