/*
 * Lets Lua read and write three fields of an EasyTouch Gesture and make a copy of it. Register
 * maps the class under BaseFinger, so Lua lookups of other members fall back to what is registered
 * for that base. Each getter and setter takes the gesture from stack slot 1 and rejects a null
 * one. Failures become Lua errors that name the field. Setters read the new value from slot 2 and
 * return no results. Gesture types cross into Lua as integers offset by 190000.
 */
using System;
using LuaInterface;

public class HedgehogTeam_EasyTouch_GestureWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(HedgehogTeam.EasyTouch.Gesture), typeof(HedgehogTeam.EasyTouch.BaseFinger), null);
		L.RegFunction("Clone", Clone);
		L.RegVar("swipeVector", get_swipeVector, set_swipeVector);
		L.RegVar("deltaPinch", get_deltaPinch, set_deltaPinch);
		L.RegVar("type", get_type, set_type);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Clone(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:Clone");
			// The count includes the receiver, so Clone is called with colon syntax and no further
			// arguments.
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:Clone");
			HedgehogTeam.EasyTouch.Gesture obj = (HedgehogTeam.EasyTouch.Gesture)ToLua.CheckObject<HedgehogTeam.EasyTouch.Gesture>(L, 1);
			ToLua.IsNull(obj);
			// Clone returns object, so the copy is pushed generically as whatever type that call
			// yields.
			object o = obj.Clone();
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_swipeVector(IntPtr L)
	{
		object obj = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get HedgehogTeam.EasyTouch.Gesture.swipeVector");
			obj = ToLua.ToObject(L, 1);
			ToLua.IsNull(obj);
			UnityEngine.Vector2 ret = ((HedgehogTeam.EasyTouch.Gesture)obj).swipeVector;
			ToLua.Push(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get HedgehogTeam.EasyTouch.Gesture.swipeVector");
			return 1;
		}
		catch (Exception e)
		{
			// Passing obj and a nil-index message lets the Lua error name swipeVector when the
			// gesture is missing, instead of only carrying the raw exception.
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index swipeVector on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_deltaPinch(IntPtr L)
	{
		object obj = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get HedgehogTeam.EasyTouch.Gesture.deltaPinch");
			obj = ToLua.ToObject(L, 1);
			ToLua.IsNull(obj);
			float ret = ((HedgehogTeam.EasyTouch.Gesture)obj).deltaPinch;
			LuaDLL.lua_pushnumber(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get HedgehogTeam.EasyTouch.Gesture.deltaPinch");
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index deltaPinch on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_type(IntPtr L)
	{
		object obj = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get HedgehogTeam.EasyTouch.Gesture.type");
			obj = ToLua.ToObject(L, 1);
			ToLua.IsNull(obj);
			HedgehogTeam.EasyTouch.EasyTouch.EvtType ret = ((HedgehogTeam.EasyTouch.Gesture)obj).type;
			// The type is pushed as 190000 plus its integer value, which is a different base from
			// the one SwipeDirection uses.
			ToLua.Push(L, 190000 + (int)ret);
			ToLuaProfile.AddProfileEndSample("l2c:get HedgehogTeam.EasyTouch.Gesture.type");
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index type on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_swipeVector(IntPtr L)
	{
		object obj = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set HedgehogTeam.EasyTouch.Gesture swipeVector");
			obj = ToLua.ToObject(L, 1);
			ToLua.IsNull(obj);
			HedgehogTeam.EasyTouch.Gesture self = (HedgehogTeam.EasyTouch.Gesture)obj;
			// The vector is read as a whole value, so Lua sets swipeVector in a single assignment
			// rather than one component at a time.
			UnityEngine.Vector2 arg0 = ToLua.ToVector2(L, 2);
			self.swipeVector = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set HedgehogTeam.EasyTouch.Gesture swipeVector");
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index swipeVector on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_deltaPinch(IntPtr L)
	{
		object obj = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set HedgehogTeam.EasyTouch.Gesture deltaPinch");
			obj = ToLua.ToObject(L, 1);
			ToLua.IsNull(obj);
			HedgehogTeam.EasyTouch.Gesture self = (HedgehogTeam.EasyTouch.Gesture)obj;
			// luaL_checknumber raises a Lua error on a non-number. The double is then narrowed to
			// float before it is stored.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			self.deltaPinch = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set HedgehogTeam.EasyTouch.Gesture deltaPinch");
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index deltaPinch on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_type(IntPtr L)
	{
		object obj = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set HedgehogTeam.EasyTouch.Gesture type");
			obj = ToLua.ToObject(L, 1);
			ToLua.IsNull(obj);
			HedgehogTeam.EasyTouch.Gesture self = (HedgehogTeam.EasyTouch.Gesture)obj;
			// The getter pushes a plain integer offset by 190000; the check against the enum type
			// reads such a number back as EvtType.
			HedgehogTeam.EasyTouch.EasyTouch.EvtType arg0 = (HedgehogTeam.EasyTouch.EasyTouch.EvtType)ToLua.CheckObject(L, 2, typeof(HedgehogTeam.EasyTouch.EasyTouch.EvtType));
			self.type = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set HedgehogTeam.EasyTouch.Gesture type");
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index type on a nil value");
		}
	}
}
