/*
 * Exposes the static scene-loading call to Lua: the wrapper requires exactly four arguments,
 * converts each in slot order and forwards them, returning no values.
 */
using System;
using LuaInterface;

public class SrpEngine_WebGL_SceneLoadsWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(SrpEngine.WebGL.SceneLoads), typeof(System.Object));
		L.RegFunction("LoadScene", LoadScene);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LoadScene(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:LoadScene");
			ToLua.CheckArgsCount(L, 4);
			ToLuaProfile.AddProfileEndSample("l2c:LoadScene");
			System.String arg0 = ToLua.CheckString(L, 1);
			System.String arg1 = ToLua.CheckString(L, 2);
			// The mode arrives as a boxed object checked against the enum type and is unboxed by
			// the cast.
			UnityEngine.SceneManagement.LoadSceneMode arg2 = (UnityEngine.SceneManagement.LoadSceneMode)ToLua.CheckObject(L, 3, typeof(UnityEngine.SceneManagement.LoadSceneMode));
			System.Action<System.Boolean> arg3 = (System.Action<System.Boolean>)ToLua.CheckDelegate<System.Action<System.Boolean>>(L, 4);
			SrpEngine.WebGL.SceneLoads.LoadScene(arg0, arg1, arg2, arg3);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
