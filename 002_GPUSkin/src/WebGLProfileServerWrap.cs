/*
 * Exposes the no-argument StartCollectMem call of WebGLProfileServer to Lua, rejecting any call
 * that passes arguments.
 */
using System;
using LuaInterface;

public class WebGLProfileServerWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(WebGLProfileServer), typeof(System.Object), null);
		L.RegFunction("StartCollectMem", StartCollectMem);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int StartCollectMem(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:StartCollectMem");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:StartCollectMem");
			// Nothing is pushed back to Lua, and any exception becomes a Lua error.
			WebGLProfileServer.StartCollectMem();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
