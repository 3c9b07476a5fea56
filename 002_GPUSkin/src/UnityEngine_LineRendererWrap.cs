/*
 * Binds UnityEngine.LineRenderer into Lua as a class derived from Renderer, exposing SetPosition
 * and a read-write positionCount. Each entry point catches any exception and turns it into a Lua
 * error through toluaL_exception instead of letting it escape the callback.
 */
using System;
using LuaInterface;

public class UnityEngine_LineRendererWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.LineRenderer), typeof(UnityEngine.Renderer));
		L.RegFunction("SetPosition", SetPosition);
		L.RegVar("positionCount", get_positionCount, set_positionCount);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetPosition(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetPosition");
			// Requires three stack values: the renderer, the index and the position.
			ToLua.CheckArgsCount(L, 3);
			ToLuaProfile.AddProfileEndSample("l2c:SetPosition");
			UnityEngine.LineRenderer obj = (UnityEngine.LineRenderer)ToLua.CheckObject(L, 1, typeof(UnityEngine.LineRenderer));
			ToLua.IsNull(obj);
			// luaL_checknumber raises a Lua error if argument 2 is not a number; the cast to Int32
			// truncates, so 1.8 becomes index 1.
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			UnityEngine.Vector3 arg1 = ToLua.ToVector3(L, 3);
			obj.SetPosition(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_positionCount(IntPtr L)
	{
		// Declared outside the try so the catch can hand the receiver to toluaL_exception together
		// with the nil-index message.
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get UnityEngine.LineRenderer.positionCount");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			System.Int32 ret = ((UnityEngine.LineRenderer)o).positionCount;
			LuaDLL.lua_pushinteger(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get UnityEngine.LineRenderer.positionCount");
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index positionCount on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_positionCount(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set UnityEngine.LineRenderer positionCount");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			UnityEngine.LineRenderer obj = (UnityEngine.LineRenderer)o;
			// The new count is read and truncated the same way as SetPosition's index before
			// assignment.
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			obj.positionCount = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set UnityEngine.LineRenderer positionCount");
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index positionCount on a nil value");
		}
	}
}
