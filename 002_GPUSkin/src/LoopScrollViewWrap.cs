/*
 * Exposes the LoopScrollView component to Lua through tolua. Register binds four methods and a
 * childCount property to the static callbacks below, with MonoBehaviour as the base class. Each
 * callback reads self from stack index 1, calls the component and turns exceptions into Lua
 * errors. Move is the only callback that dispatches on argument count, filling in defaults for
 * omitted trailing arguments.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using LuaInterface;

public class LoopScrollViewWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(LoopScrollView), typeof(MonoBehaviour));
		L.RegFunction("Move", Move);
		L.RegFunction("OnBeginDrag", OnBeginDrag);
		L.RegFunction("OnEndDrag", OnEndDrag);
		L.RegFunction("Snap", Snap);
		L.RegVar("childCount", get_childCount, set_childCount);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Move(IntPtr L)
	{
		try
		{
			// Arity decides the defaults. obj:Move() calls Move(1, 0.3, null), obj:Move(2) calls
			// Move(2, 0.3, null), and obj:Move(2, 0.5) calls Move(2, 0.5, null).
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LoopScrollView obj = (LoopScrollView)ToLua.CheckObject<LoopScrollView>(L, 1);
				ToLua.IsNull(obj);
				obj.Move(1f, 0.3f, null);
				return 0;
			}
			else if (count == 2)
			{
				LoopScrollView obj = (LoopScrollView)ToLua.CheckObject<LoopScrollView>(L, 1);
				ToLua.IsNull(obj);
				float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
				obj.Move(arg0, 0.3f, null);
				return 0;
			}
			else if (count == 3)
			{
				LoopScrollView obj = (LoopScrollView)ToLua.CheckObject<LoopScrollView>(L, 1);
				ToLua.IsNull(obj);
				float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				obj.Move(arg0, arg1, null);
				return 0;
			}
			else if (count == 4)
			{
				LoopScrollView obj = (LoopScrollView)ToLua.CheckObject<LoopScrollView>(L, 1);
				ToLua.IsNull(obj);
				float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				// Only the four-argument form passes a completion callback; the value at index 4
				// is converted to a System.Action.
				System.Action arg2 = (System.Action)ToLua.CheckDelegate<System.Action>(L, 4);
				obj.Move(arg0,arg1,arg2);
				return 0;
			}
			
			// Zero arguments or more than four fall through every branch and raise a Lua error
			// naming the method.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: LoopScrollView.Move");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnBeginDrag(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:OnBeginDrag");
			// Self and a PointerEventData are both required, so Lua must supply the event object
			// itself; OnEndDrag applies the same rule.
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:OnBeginDrag");
			LoopScrollView obj = (LoopScrollView)ToLua.CheckObject<LoopScrollView>(L, 1);
			ToLua.IsNull(obj);
			PointerEventData arg0 = (PointerEventData)ToLua.CheckObject<PointerEventData>(L, 2);
			obj.OnBeginDrag(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnEndDrag(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:OnEndDrag");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:OnEndDrag");
			LoopScrollView obj = (LoopScrollView)ToLua.CheckObject<LoopScrollView>(L, 1);
			ToLua.IsNull(obj);
			PointerEventData arg0 = (PointerEventData)ToLua.CheckObject<PointerEventData>(L, 2);
			obj.OnEndDrag(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Snap(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:Snap");
			// Snap accepts nothing beyond self, and any extra argument raises a Lua error.
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:Snap");
			LoopScrollView obj = (LoopScrollView)ToLua.CheckObject<LoopScrollView>(L, 1);
			ToLua.IsNull(obj);
			obj.Snap();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_childCount(IntPtr L)
	{
		object o = null;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get LoopScrollView.childCount");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			LoopScrollView obj = (LoopScrollView)o;
			// The component's childCount is read and pushed as a Lua integer.
			int ret = obj.childCount;
			LuaDLL.lua_pushinteger(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get LoopScrollView.childCount");
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index childCount on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_childCount(IntPtr L)
	{
		object o = null;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set LoopScrollView childCount");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			LoopScrollView obj = (LoopScrollView)o;
			// The Lua number is truncated toward zero before assignment, so a value of 3.9 sets
			// childCount to 3.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.childCount = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set LoopScrollView childCount");
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index childCount on a nil value");
		}
	}
}
