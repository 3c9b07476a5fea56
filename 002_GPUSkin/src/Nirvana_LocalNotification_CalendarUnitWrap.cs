/*
 * Maps the CalendarUnit enum into Lua as a read-only enum table with Day, Hour, Week and an
 * IntToEnum converter. Register also installs CheckType and Push in ToLua's type traits, so every
 * CalendarUnit crossing into Lua uses one encoding.
 */
using System;
using LuaInterface;
using Nirvana;

public class Nirvana_LocalNotification_CalendarUnitWrap
{
	public static void Register(LuaState L)
	{
        L.BeginEnum(typeof(Nirvana.LocalNotification.CalendarUnit));
		L.RegVar("Era", get_Era, null);
		L.RegVar("Day", get_Day, null);
		L.RegVar("Hour", get_Hour, null);
		L.RegVar("Week", get_Week, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		TypeTraits<Nirvana.LocalNotification.CalendarUnit>.Check = CheckType;
		StackTraits<Nirvana.LocalNotification.CalendarUnit>.Push = Push;
	}
	
    static void Push(IntPtr L, Nirvana.LocalNotification.CalendarUnit arg)
    {
        // Each value goes to Lua as 160000 plus its integer, so the integer 3 becomes 160003, the
        // number get_Day pushes.
        ToLua.Push(L, 160000 + (int)arg);
    }	

	static bool CheckType(IntPtr L, int pos)
	{ 
        return TypeChecker.CheckEnumType(typeof(Nirvana.LocalNotification.CalendarUnit), L, pos);
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Era(IntPtr L)
    {
		ToLua.Push(L, 160000);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Day(IntPtr L)
    {
		ToLua.Push(L, 160003);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Hour(IntPtr L)
    {
		ToLua.Push(L, 160004);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Week(IntPtr L)
    {
		ToLua.Push(L, 160007);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// The number is truncated with no range check, so 4.9 becomes 4 and returns as 160004.
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		Nirvana.LocalNotification.CalendarUnit o = (Nirvana.LocalNotification.CalendarUnit)arg0;
		ToLua.Push(L, 160000 + (int)o);
		return 1;
	}
}
