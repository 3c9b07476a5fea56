/*
 * Exposes Nirvana.Scheduler's static Clear and Delay to Lua. Delay has two overloads, so its
 * callback counts the arguments on the stack to pick one, instead of using a fixed-count check.
 */
using System;
using Object = UnityEngine.Object;


public class Nirvana_SchedulerWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(Nirvana.Scheduler), typeof(UnityEngine.MonoBehaviour));
		L.RegFunction("Clear", Clear);
		L.RegFunction("Delay", Delay);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Clear(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:Clear");
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:Clear");
			Nirvana.Scheduler.Clear();
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Delay(IntPtr L)
	{
		try
		{
			// The overload is chosen by count. Delay(f) takes the one-argument form, Delay(f, 0.5)
			// passes 0.5 as a float, and any other count, such as zero or three, falls through to
			// the "invalid arguments" error.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				System.Action arg0 = (System.Action)LuaInterface.ToLua.CheckDelegate<System.Action>(L, 1);
				Nirvana.Scheduler.Delay(arg0);
				return 0;
			}
			else if (count == 2)
			{
				System.Action arg0 = (System.Action)LuaInterface.ToLua.CheckDelegate<System.Action>(L, 1);
				float arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				Nirvana.Scheduler.Delay(arg0, arg1);
				return 0;
			}
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Nirvana.Scheduler.Delay");
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
