/*
 * Publishes CameraShake to Lua as a class with static shake controls, four per-instance tuning
 * fields and a static instance slot. Shake and CancelShake take no self argument and pick among
 * the C# overloads by how many values Lua passed. The field accessors read or write the component
 * found in stack slot 1, while the instance accessors work on the static field. Every callback
 * reports how many results it pushed and turns C# exceptions into Lua errors.
 */
using System;
using LuaInterface;
using UnityEngine;

public class CameraShakeWrap
{
	/// <summary>
	/// Each field name is registered as a getter and setter pair, so reading or assigning it from
	/// Lua runs the matching static callback below.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(CameraShake), typeof(MonoBehaviour), null);
		L.RegFunction("Shake", new LuaCSFunction(Shake));
		L.RegFunction("CancelShake", new LuaCSFunction(CancelShake));
		L.RegVar("numberOfShakes", new LuaCSFunction(get_numberOfShakes), new LuaCSFunction(set_numberOfShakes));
		L.RegVar("distance", new LuaCSFunction(get_distance), new LuaCSFunction(set_distance));
		L.RegVar("speed", new LuaCSFunction(get_speed), new LuaCSFunction(set_speed));
		L.RegVar("decay", new LuaCSFunction(get_decay), new LuaCSFunction(set_decay));
		L.RegVar("instance", new LuaCSFunction(get_instance), new LuaCSFunction(set_instance));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Shake(IntPtr L)
	{
		try
		{
			// Because Shake is static, the stack holds only its arguments, and the count alone
			// chooses the overload. Counts from two to seven, or above nine, match nothing and
			// fall through to the error.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				CameraShake.Shake();
				return 0;
			}

			if (count == 1)
			{
				// A single argument must be a Lua function, which is wrapped as an Action for the
				// overload that takes only a callback.
				Action arg0 = (Action)ToLua.CheckDelegate<Action>(L, 1);
				CameraShake.Shake(arg0);
				return 0;
			}

			if (count == 8)
			{
				// Eight arguments map in order to an int, two Vector3 values, four floats and a
				// bool. The int cast truncates, so 3.8 becomes 3.
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
				Vector3 arg1 = ToLua.ToVector3(L, 2);
				Vector3 arg2 = ToLua.ToVector3(L, 3);
				// Lua numbers are doubles, so each cast to float narrows them to single precision.
				float arg3 = (float)LuaDLL.luaL_checknumber(L, 4);
				float arg4 = (float)LuaDLL.luaL_checknumber(L, 5);
				float arg5 = (float)LuaDLL.luaL_checknumber(L, 6);
				float arg6 = (float)LuaDLL.luaL_checknumber(L, 7);
				bool arg7 = LuaDLL.luaL_checkboolean(L, 8);
				CameraShake.Shake(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7);
				return 0;
			}

			if (count == 9)
			{
				// Nine arguments are the eight-argument form plus a trailing callback in slot 9,
				// which is wrapped as an Action.
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
				Vector3 arg1 = ToLua.ToVector3(L, 2);
				Vector3 arg2 = ToLua.ToVector3(L, 3);
				float arg3 = (float)LuaDLL.luaL_checknumber(L, 4);
				float arg4 = (float)LuaDLL.luaL_checknumber(L, 5);
				float arg5 = (float)LuaDLL.luaL_checknumber(L, 6);
				float arg6 = (float)LuaDLL.luaL_checknumber(L, 7);
				bool arg7 = LuaDLL.luaL_checkboolean(L, 8);
				Action arg8 = (Action)ToLua.CheckDelegate<Action>(L, 9);
				CameraShake.Shake(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8);
				return 0;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to method: CameraShake.Shake");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CancelShake(IntPtr L)
	{
		try
		{
			// CancelShake dispatches the same way. No arguments selects one overload and a single
			// number, read as a float, selects the other; any other count raises a Lua error.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				CameraShake.CancelShake();
				return 0;
			}

			if (count == 1)
			{
				float arg0 = (float)LuaDLL.luaL_checknumber(L, 1);
				CameraShake.CancelShake(arg0);
				return 0;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to method: CameraShake.CancelShake");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_numberOfShakes(IntPtr L)
	{
		// Kept outside the try so that a failed read can be reported against the value that was
		// indexed.
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get CameraShake.numberOfShakes");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			int ret = ((CameraShake)o).numberOfShakes;
			// numberOfShakes is an int, so it is pushed as a Lua integer, while the three float
			// fields below are pushed as Lua numbers.
			LuaDLL.lua_pushinteger(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get CameraShake.numberOfShakes");
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index numberOfShakes on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_distance(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get CameraShake.distance");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			float ret = ((CameraShake)o).distance;
			LuaDLL.lua_pushnumber(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get CameraShake.distance");
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index distance on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_speed(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get CameraShake.speed");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			float ret = ((CameraShake)o).speed;
			LuaDLL.lua_pushnumber(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get CameraShake.speed");
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index speed on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_decay(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get CameraShake.decay");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			float ret = ((CameraShake)o).decay;
			LuaDLL.lua_pushnumber(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get CameraShake.decay");
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index decay on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_instance(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get CameraShake.instance");
			// Reads the static field directly, so the stack contents are ignored and no self
			// argument is needed.
			ToLua.Push(L, (UnityEngine.Object)CameraShake.instance);
			ToLuaProfile.AddProfileEndSample("l2c:get CameraShake.instance");
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_numberOfShakes(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set CameraShake numberOfShakes");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			CameraShake obj = (CameraShake)o;
			// A Lua number such as 4.6 is truncated to 4 before it is stored.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.numberOfShakes = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set CameraShake numberOfShakes");
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index numberOfShakes on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_distance(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set CameraShake distance");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			CameraShake obj = (CameraShake)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.distance = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set CameraShake distance");
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index distance on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_speed(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set CameraShake speed");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			CameraShake obj = (CameraShake)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.speed = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set CameraShake speed");
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index speed on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_decay(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set CameraShake decay");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			CameraShake obj = (CameraShake)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.decay = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set CameraShake decay");
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index decay on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_instance(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set CameraShake instance");
			// Only slot 2 is read, and CheckObject<CameraShake> requires it to be a CameraShake.
			// Slot 1 is not used because the field is static.
			CameraShake.instance = (CameraShake)ToLua.CheckObject<CameraShake>(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:set CameraShake instance");
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
