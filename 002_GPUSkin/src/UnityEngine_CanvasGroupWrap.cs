/*
 * Exposes UnityEngine.CanvasGroup to Lua through tolua: its alpha, interactable and blocksRaycasts
 * properties plus a DoAlpha tween method. Register binds the names, and each static callback reads
 * the group from stack index 1, applies or reads the member, and returns the number of values
 * pushed. Exceptions are caught and turned into Lua errors.
 */
using System;
using LuaInterface;

public class UnityEngine_CanvasGroupWrap
{
	/// <summary>
	/// All bindings must sit between BeginClass and EndClass so they attach to the CanvasGroup
	/// class, which inherits lookups from Behaviour.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.CanvasGroup), typeof(UnityEngine.Behaviour), null);
		L.RegFunction("DoAlpha", new LuaCSFunction(DoAlpha));
		L.RegVar("alpha", new LuaCSFunction(get_alpha), new LuaCSFunction(set_alpha));
		L.RegVar("interactable", new LuaCSFunction(get_interactable), new LuaCSFunction(set_interactable));
		L.RegVar("blocksRaycasts", new LuaCSFunction(get_blocksRaycasts), new LuaCSFunction(set_blocksRaycasts));
		L.EndClass();
	}

	/// <summary>
	/// Requires exactly four stack values: the group followed by three numbers, which are passed in
	/// order to DoAlpha. The Tweener that comes back is pushed to Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DoAlpha(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:DoAlpha");
			// The count includes the group at index 1, so a Lua call such as cg:DoAlpha(a, b, c)
			// gives 4.
			ToLua.CheckArgsCount(L, 4);
			ToLuaProfile.AddProfileEndSample("l2c:DoAlpha");
			UnityEngine.CanvasGroup obj = (UnityEngine.CanvasGroup)ToLua.CheckObject(L, 1, typeof(UnityEngine.CanvasGroup));
			ToLua.IsNull(obj);
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
			DG.Tweening.Tweener o = obj.DoAlpha(arg0,arg1,arg2);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Getter pattern used by all three properties: read the target, check it, push one value, and
	/// return 1. The target variable lives outside the try so the catch can include it in the
	/// nil-index error.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_alpha(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get UnityEngine.CanvasGroup.alpha");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			float ret = ((UnityEngine.CanvasGroup)o).alpha;
			LuaDLL.lua_pushnumber(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get UnityEngine.CanvasGroup.alpha");
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o,  "attempt to index alpha on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_interactable(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get UnityEngine.CanvasGroup.interactable");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			bool ret = ((UnityEngine.CanvasGroup)o).interactable;
			LuaDLL.lua_pushboolean(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get UnityEngine.CanvasGroup.interactable");
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o,  "attempt to index interactable on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_blocksRaycasts(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get UnityEngine.CanvasGroup.blocksRaycasts");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			bool ret = ((UnityEngine.CanvasGroup)o).blocksRaycasts;
			LuaDLL.lua_pushboolean(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get UnityEngine.CanvasGroup.blocksRaycasts");
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o,  "attempt to index blocksRaycasts on a nil value");
		}
	}

	/// <summary>
	/// Setter pattern used by all three properties: index 2 is strictly type-checked before
	/// assignment, and 0 is returned because nothing is pushed.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_alpha(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set UnityEngine.CanvasGroup alpha");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			UnityEngine.CanvasGroup obj = (UnityEngine.CanvasGroup)o;
			// A non-number value raises a Lua error here, before alpha is changed.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.alpha = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set UnityEngine.CanvasGroup alpha");
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o,  "attempt to index alpha on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_interactable(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set UnityEngine.CanvasGroup interactable");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			UnityEngine.CanvasGroup obj = (UnityEngine.CanvasGroup)o;
			// This is a strict boolean check, so nil or other values raise an error rather than
			// being read as false or true.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.interactable = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set UnityEngine.CanvasGroup interactable");
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o,  "attempt to index interactable on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_blocksRaycasts(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set UnityEngine.CanvasGroup blocksRaycasts");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			UnityEngine.CanvasGroup obj = (UnityEngine.CanvasGroup)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.blocksRaycasts = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set UnityEngine.CanvasGroup blocksRaycasts");
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o,  "attempt to index blocksRaycasts on a nil value");
		}
	}
}
