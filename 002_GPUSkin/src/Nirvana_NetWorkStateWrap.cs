using System;
using LuaInterface;
using Nirvana;

public class Nirvana_NetWorkStateWrap
{
	public static void Register(LuaState L)
	{
#if UNITY_5_3_OR_NEWER
		L.BeginStaticLibs("NetWorkState");
		L.RegFunction("SetNetWorkStateListener", SetNetWorkStateListener);
		L.EndStaticLibs();
#else
		L.BeginPackage("Nirvana.NetWorkState", 3);
		L.RegFunction("SetNetWorkStateListener", SetNetWorkStateListener);
		L.EndPackage();
#endif
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetNetWorkStateListener(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				Nirvana.NetWorkState.SetNetWorkStateListener(null);
				return 0;
			}
			else if (count == 1)
			{
				Nirvana.NetWorkState.SetNetWorkStateListener((System.Action<System.Int32,System.String>)ToLua.CheckDelegate<System.Action<System.Int32,System.String>>(L, 1));
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: Nirvana.NetWorkState.SetNetWorkStateListener");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
