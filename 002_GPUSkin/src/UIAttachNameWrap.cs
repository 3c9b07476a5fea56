/*
 * Exposes the target and parent Transforms of UIAttachName to Lua as read/write properties, so
 * scripts write tag.target = t instead of calling methods. Each accessor reads the receiver from
 * slot 1 without a type check and casts it, so a wrong type surfaces as a cast exception that
 * becomes a Lua error.
 */
using System;

public class UIAttachNameWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(UIAttachName), typeof(UnityEngine.MonoBehaviour), null);
		// RegVar pairs a getter and a setter under one property name. Reading tag.target runs
		// get_target, and assigning it runs set_target.
		L.RegVar("target", new LuaInterface.LuaCSFunction(get_target), new LuaInterface.LuaCSFunction(set_target));
		L.RegVar("parent", new LuaInterface.LuaCSFunction(get_parent), new LuaInterface.LuaCSFunction(set_parent));
		L.EndClass();
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_target(IntPtr L)
	{
		// o is declared outside the try so the catch can pass it to toluaL_exception, together
		// with a message for the case where the receiver was nil.
		object o = null;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get UIAttachName.target");
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			UIAttachName obj = (UIAttachName)o;
			UnityEngine.Transform ret = obj.target;
			// The cast selects the UnityEngine.Object overload of Push.
			LuaInterface.ToLua.Push(L, (UnityEngine.Object)ret);
			ToLuaProfile.AddProfileEndSample("l2c:get UIAttachName.target");
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index target on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_parent(IntPtr L)
	{
		object o = null;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get UIAttachName.parent");
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			UIAttachName obj = (UIAttachName)o;
			UnityEngine.Transform ret = obj.parent;
			LuaInterface.ToLua.Push(L, (UnityEngine.Object)ret);
			ToLuaProfile.AddProfileEndSample("l2c:get UIAttachName.parent");
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index parent on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_target(IntPtr L)
	{
		object o = null;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set UIAttachName target");
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			UIAttachName obj = (UIAttachName)o;
			// Unlike the receiver, the new value is type-checked. Anything other than a Transform
			// raises a Lua error before the field changes.
			UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 2);
			obj.target = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set UIAttachName target");
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index target on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_parent(IntPtr L)
	{
		object o = null;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set UIAttachName parent");
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			UIAttachName obj = (UIAttachName)o;
			UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 2);
			obj.parent = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set UIAttachName parent");
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index parent on a nil value");
		}
	}
}
