/*
 * Exposes a UI attachment component to Lua so scripts can clear it, toggle its image, and ask it
 * to load sprites. Sprites are identified either by two integers or by two strings, and each load
 * takes an Action callback. Each callback takes the component as slot 1 (method-call syntax),
 * checks an exact argument count, forwards to the component and returns no values.
 */
using System;
using SrpEngine.WebGL;
using LuaInterface;

public class SrpEngine_WebGL_ImageAttachWrap
{
	/// <summary>
	/// MonoBehaviour is registered as the Lua base type, so Lua treats the component as a
	/// MonoBehaviour subclass.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(ImageAttach), typeof(UnityEngine.MonoBehaviour));
		L.RegFunction("Clear", Clear);
		L.RegFunction("SetImageEnabled", SetImageEnabled);
		L.RegFunction("LoadNativeSizeSpriteInId", LoadNativeSizeSpriteInId);
		L.RegFunction("LoadSpriteInId", LoadSpriteInId);
		L.RegFunction("LoadSprite", LoadSprite);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Clear(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:Clear");
			// Only self is expected; an extra or missing argument is a Lua error.
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:Clear");
			ImageAttach obj = ToLua.CheckObject<ImageAttach>(L, 1);
			ToLua.IsNull(obj);
			obj.Clear();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetImageEnabled(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetImageEnabled");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:SetImageEnabled");
			ImageAttach obj = ToLua.CheckObject<ImageAttach>(L, 1);
			ToLua.IsNull(obj);
			System.Boolean arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.SetImageEnabled(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LoadNativeSizeSpriteInId(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:LoadNativeSizeSpriteInId");
			// Four slots are expected: the component, two integers and an Action. The two integer
			// variants differ only in which component method they call.
			ToLua.CheckArgsCount(L, 4);
			ToLuaProfile.AddProfileEndSample("l2c:LoadNativeSizeSpriteInId");
			ImageAttach obj = ToLua.CheckObject<ImageAttach>(L, 1);
			ToLua.IsNull(obj);
			// Both integers are truncated from Lua numbers, so 3.9 becomes 3.
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			System.Int32 arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
			// Slot 4 must be a System.Action delegate; the component decides when it runs.
			System.Action arg2 = (System.Action)ToLua.CheckDelegate<System.Action>(L, 4);
			obj.LoadNativeSizeSpriteInId(arg0, arg1, arg2);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LoadSpriteInId(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:LoadSpriteInId");
			ToLua.CheckArgsCount(L, 4);
			ToLuaProfile.AddProfileEndSample("l2c:LoadSpriteInId");
			ImageAttach obj = ToLua.CheckObject<ImageAttach>(L, 1);
			ToLua.IsNull(obj);
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			System.Int32 arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
			System.Action arg2 = (System.Action)ToLua.CheckDelegate<System.Action>(L, 4);
			obj.LoadSpriteInId(arg0, arg1, arg2);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LoadSprite(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:LoadSprite");
			ToLua.CheckArgsCount(L, 4);
			ToLuaProfile.AddProfileEndSample("l2c:LoadSprite");
			ImageAttach obj = ToLua.CheckObject<ImageAttach>(L, 1);
			ToLua.IsNull(obj);
			// This variant takes two strings where the Id variants take integers.
			System.String arg0 = ToLua.CheckString(L, 2);
			System.String arg1 = ToLua.CheckString(L, 3);
			System.Action arg2 = (System.Action)ToLua.CheckDelegate<System.Action>(L, 4);
			obj.LoadSprite(arg0, arg1, arg2);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
