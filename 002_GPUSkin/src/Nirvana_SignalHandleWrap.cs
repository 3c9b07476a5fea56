/*
 * Lets Lua call Dispose on a Nirvana.SignalHandle. The class is registered with plain object as
 * its base. The handle is the only argument and is type-checked as a SignalHandle before Dispose
 * runs, and any exception becomes a Lua error.
 */
using System;
using Object = UnityEngine.Object;


public class Nirvana_SignalHandleWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(Nirvana.SignalHandle), typeof(object));
		L.RegFunction("Dispose", Dispose);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Dispose(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:Dispose");
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:Dispose");
			Nirvana.SignalHandle obj = (Nirvana.SignalHandle)LuaInterface.ToLua.CheckObject(L, 1, typeof(Nirvana.SignalHandle));
			LuaInterface.ToLua.IsNull(obj);
			obj.Dispose();
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
