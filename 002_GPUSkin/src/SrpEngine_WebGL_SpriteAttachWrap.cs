/*
 * Lets Lua call LoadSprite on a SpriteAttach component, registered with MonoBehaviour as its base
 * type; the call uses method syntax, so the component sits at slot 1.
 */
using System;
using LuaInterface;

public class SrpEngine_WebGL_SpriteAttachWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(SrpEngine.WebGL.SpriteAttach), typeof(UnityEngine.MonoBehaviour));
		L.RegFunction("LoadSprite", LoadSprite);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LoadSprite(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:LoadSprite");
			// Four counts the component plus three arguments.
			ToLua.CheckArgsCount(L, 4);
			ToLuaProfile.AddProfileEndSample("l2c:LoadSprite");
			SrpEngine.WebGL.SpriteAttach obj = (SrpEngine.WebGL.SpriteAttach)ToLua.CheckObject<SrpEngine.WebGL.SpriteAttach>(L, 1);
			ToLua.IsNull(obj);
			// The cast truncates toward zero, so 3.7 becomes 3 and -3.7 becomes -3.
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			System.Int32 arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
			System.Boolean arg2 = LuaDLL.luaL_checkboolean(L, 4);
			obj.LoadSprite(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
