/*
 * Lets Lua read and replace the ActorGPUSkinPlayer held in BindBones.skinPlayer. get_skinPlayer
 * takes the component from stack slot 1, pushes the player and returns 1. set_skinPlayer takes the
 * component from slot 1 and a type-checked player from slot 2, assigns it and returns 0. Failures
 * in either become Lua errors through toluaL_exception, which is given the receiver and an
 * index-on-nil message.
 */
using System;
using LuaInterface;

public class BindBonesWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(BindBones), typeof(UnityEngine.MonoBehaviour), null);
		L.RegVar("skinPlayer", get_skinPlayer, set_skinPlayer);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_skinPlayer(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get BindBones.skinPlayer");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			GPUSkin.ActorGPUSkinPlayer ret = ((BindBones)o).skinPlayer;
			ToLua.Push(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get BindBones.skinPlayer");
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, @"attempt to index skinPlayer on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_skinPlayer(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set BindBones skinPlayer");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			BindBones self = (BindBones)o;
			GPUSkin.ActorGPUSkinPlayer arg0 = (GPUSkin.ActorGPUSkinPlayer)ToLua.CheckObject<GPUSkin.ActorGPUSkinPlayer>(L, 2);
			self.skinPlayer = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set BindBones skinPlayer");
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, @"attempt to index skinPlayer on a nil value");
		}
	}
}
