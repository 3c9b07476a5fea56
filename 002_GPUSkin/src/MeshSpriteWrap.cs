/*
 * Registers MeshSprite with Lua as a MonoBehaviour subclass with one read-write property, sprite.
 * Both its getter and its setter take the component from slot 1.
 */
using System;
using LuaInterface;
using UnityEngine;

public class MeshSpriteWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(MeshSprite), typeof(MonoBehaviour), null);
		L.RegVar("sprite", new LuaCSFunction(MeshSpriteWrap.get_sprite), new LuaCSFunction(MeshSpriteWrap.set_sprite));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_sprite(IntPtr L)
	{
		// obj is declared before the try so the catch can pass it to toluaL_exception along with a
		// nil-index message.
		object obj = null;
		int result;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get MeshSprite.sprite");
			obj = ToLua.ToObject(L, 1);
			ToLua.IsNull(obj);
			UnityEngine.Sprite sprite = ((MeshSprite)obj).sprite;
			ToLua.PushSealed<UnityEngine.Sprite>(L, sprite);
			ToLuaProfile.AddProfileEndSample("l2c:get MeshSprite.sprite");
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index sprite on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_sprite(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set MeshSprite sprite");
			obj = ToLua.ToObject(L, 1);
			ToLua.IsNull(obj);
			MeshSprite meshSprite = (MeshSprite)obj;
			// Slot 2 must hold a Sprite, and the check runs before the assignment, so a wrong
			// value leaves the component's sprite unchanged.
			UnityEngine.Sprite sprite = (UnityEngine.Sprite)ToLua.CheckObject(L, 2, typeof(UnityEngine.Sprite));
			meshSprite.sprite = sprite;
			ToLuaProfile.AddProfileEndSample("l2c:set MeshSprite sprite");
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index sprite on a nil value");
		}
		return result;
	}
}
