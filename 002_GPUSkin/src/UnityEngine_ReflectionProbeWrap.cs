/*
 * Registers the reflection probe as a Lua class derived from Behaviour and binds its size property
 * to two callbacks. Each callback reads the probe from Lua stack slot 1, brackets the access with
 * begin and end profiler samples, and reports any exception back to Lua as an error.
 */
using System;
using LuaInterface;

public class UnityEngine_ReflectionProbeWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.ReflectionProbe), typeof(UnityEngine.Behaviour));
		// Reading size in Lua calls get_size, and assigning to it calls set_size.
		L.RegVar("size", get_size, set_size);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_size(IntPtr L)
	{
		object obj = null;
		
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get UnityEngine.ReflectionProbe.size");
			obj = ToLua.ToObject(L, 1);
			ToLua.IsNull(obj);
			UnityEngine.Vector3 arg0 = ((UnityEngine.ReflectionProbe)obj).size;
			ToLua.Push(L, arg0);
			ToLuaProfile.AddProfileEndSample("l2c:get UnityEngine.ReflectionProbe.size");
			// Returns 1 because exactly one value, the Vector3, was pushed.
			return 1;
		}
		catch (Exception e)
		{
			// obj is declared outside the try block, so the error report receives whatever object
			// was read before the failure.
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index size on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_size(IntPtr L)
	{
		object obj = null;
		
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set UnityEngine.ReflectionProbe size");
			obj = ToLua.ToObject(L, 1);
			ToLua.IsNull(obj);
			UnityEngine.ReflectionProbe o = (UnityEngine.ReflectionProbe)obj;
			// The new value comes from stack slot 2, the assigned value.
			UnityEngine.Vector3 arg0 = ToLua.ToVector3(L, 2);
			o.size = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set UnityEngine.ReflectionProbe size");
			// Returns 0 because the setter pushes nothing back.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index size on a nil value");
		}
	}
}
