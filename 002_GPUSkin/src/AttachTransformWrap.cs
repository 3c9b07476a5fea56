/*
 * Gives Lua read and write access to AttachTransform's target, offset and rotation. Each getter
 * reads the component from stack slot 1, pushes the value and returns 1. Each setter reads the
 * component from slot 1 and the new value from slot 2, assigns it and returns 0. The receiver is
 * taken with ToObject and then cast, so an object of another type fails at the cast and lands in
 * the catch. That catch passes the exception, the receiver (still null if it was never read) and
 * an index-on-nil message to toluaL_exception, which raises the Lua error.
 */
using System;
using LuaInterface;

public class AttachTransformWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(AttachTransform), typeof(UnityEngine.MonoBehaviour), null);
		// RegVar pairs a getter and a setter under one Lua field name, so reading obj.target calls
		// get_target and assigning it calls set_target.
		L.RegVar("target", get_target, set_target);
		L.RegVar("offset", get_offset, set_offset);
		L.RegVar("rotation", get_rotation, set_rotation);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_target(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get AttachTransform.target");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			AttachTransform self = (AttachTransform)o;
			UnityEngine.Transform ret = self.target;
			ToLua.Push(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get AttachTransform.target");
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, @"attempt to index target on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_offset(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get AttachTransform.offset");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			AttachTransform self = (AttachTransform)o;
			UnityEngine.Vector3 ret = self.offset;
			// Vector3 is a struct, so Lua receives a copy. Changing that copy leaves self.offset
			// unchanged until it is written back through set_offset.
			ToLua.Push(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get AttachTransform.offset");
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, @"attempt to index offset on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_rotation(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get AttachTransform.rotation");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			AttachTransform self = (AttachTransform)o;
			UnityEngine.Vector3 ret = self.rotation;
			ToLua.Push(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get AttachTransform.rotation");
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, @"attempt to index rotation on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_target(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set AttachTransform target");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			AttachTransform self = (AttachTransform)o;
			// The new target must be a Transform. CheckObject raises an error for any other type
			// before anything is assigned.
			UnityEngine.Transform arg0 = (UnityEngine.Transform)ToLua.CheckObject<UnityEngine.Transform>(L, 2);
			self.target = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set AttachTransform target");
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, @"attempt to index target on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_offset(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set AttachTransform offset");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			AttachTransform self = (AttachTransform)o;
			// ToVector3 converts the Lua value at slot 2 into a new struct, so the component keeps
			// its own copy after the assignment.
			UnityEngine.Vector3 arg0 = ToLua.ToVector3(L, 2);
			self.offset = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set AttachTransform offset");
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, @"attempt to index offset on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_rotation(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set AttachTransform rotation");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			AttachTransform self = (AttachTransform)o;
			UnityEngine.Vector3 arg0 = ToLua.ToVector3(L, 2);
			self.rotation = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set AttachTransform rotation");
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, @"attempt to index rotation on a nil value");
		}
	}
}
