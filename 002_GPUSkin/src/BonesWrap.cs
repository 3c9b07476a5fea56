/*
 * Exposes Bones to Lua, with BindBones and UnBindBones as methods and isGPUSkin and skinRenderers
 * as read-write properties. Method callbacks first check the exact argument count, then take a
 * type-checked Bones from slot 1. Property callbacks take the receiver with ToObject and a cast.
 * BindBones takes a BindBones component from slot 2, the type whose own wrapper exposes
 * skinPlayer, while UnBindBones takes nothing beyond the receiver. Each callback returns the
 * number of values it pushes for Lua.
 */
using System;
using LuaInterface;

public class BonesWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Bones), typeof(UnityEngine.MonoBehaviour), null);
		// The Lua name BindBones refers to the method on Bones. The component type of the same
		// name appears only as its argument.
		L.RegFunction("BindBones", BindBones);
		L.RegFunction("UnBindBones", UnBindBones);
		L.RegVar("isGPUSkin", get_isGPUSkin, set_isGPUSkin);
		L.RegVar("skinRenderers", get_skinRenderers, set_skinRenderers);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int BindBones(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:BindBones");
			// Two slots are expected: the Bones receiver and the BindBones component.
			// CheckArgsCount raises a Lua error for any other count.
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:BindBones");
			Bones obj = (Bones)ToLua.CheckObject<Bones>(L, 1);
			ToLua.IsNull(obj);
			BindBones arg0 = (BindBones)ToLua.CheckObject<BindBones>(L, 2);
			obj.BindBones(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int UnBindBones(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:UnBindBones");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:UnBindBones");
			Bones obj = (Bones)ToLua.CheckObject<Bones>(L, 1);
			ToLua.IsNull(obj);
			obj.UnBindBones();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_isGPUSkin(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get Bones.isGPUSkin");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			bool ret = ((Bones)o).isGPUSkin;
			// The flag goes to Lua as a native boolean, not as a wrapped object.
			LuaDLL.lua_pushboolean(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get Bones.isGPUSkin");
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, @"attempt to index isGPUSkin on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_skinRenderers(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get Bones.skinRenderers");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			GPUSkin.GPUSkinRenderers ret = ((Bones)o).skinRenderers;
			ToLua.Push(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get Bones.skinRenderers");
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, @"attempt to index skinRenderers on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_isGPUSkin(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set Bones isGPUSkin");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			Bones self = (Bones)o;
			// luaL_checkboolean rejects non-boolean values, so assigning nil or 0 from Lua raises
			// an error instead of setting false.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			self.isGPUSkin = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set Bones isGPUSkin");
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, @"attempt to index isGPUSkin on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_skinRenderers(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set Bones skinRenderers");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			Bones self = (Bones)o;
			// The replacement must be a GPUSkinRenderers, and the check runs before the
			// assignment.
			GPUSkin.GPUSkinRenderers arg0 = (GPUSkin.GPUSkinRenderers)ToLua.CheckObject<GPUSkin.GPUSkinRenderers>(L, 2);
			self.skinRenderers = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set Bones skinRenderers");
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, @"attempt to index skinRenderers on a nil value");
		}
	}
}
