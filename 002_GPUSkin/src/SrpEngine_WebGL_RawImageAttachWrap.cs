/*
 * Exposes a single texture-loading method of a MonoBehaviour UI component to Lua. The component
 * arrives in slot 1, followed by two integers and an Action, and the call returns no values to
 * Lua.
 */
using System;
using SrpEngine.WebGL;
using LuaInterface;

public class SrpEngine_WebGL_RawImageAttachWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(RawImageAttach), typeof(UnityEngine.MonoBehaviour));
		L.RegFunction("LoadTextureInId", LoadTextureInId);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LoadTextureInId(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:LoadTextureInId");
			// Four slots are expected. Both numbers are cast to int, truncating fractions, so 12.5
			// becomes 12, and slot 4 must be a System.Action.
			ToLua.CheckArgsCount(L, 4);
			ToLuaProfile.AddProfileEndSample("l2c:LoadTextureInId");
			RawImageAttach obj = ToLua.CheckObject<RawImageAttach>(L, 1);
			ToLua.IsNull(obj);
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			System.Int32 arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
			System.Action arg2 = (System.Action)ToLua.CheckDelegate<System.Action>(L, 4);
			obj.LoadTextureInId(arg0, arg1, arg2);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
