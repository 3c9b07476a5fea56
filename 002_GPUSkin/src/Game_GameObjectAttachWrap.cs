/*
 * Registers Game.GameObjectAttach with Lua as a MonoBehaviour subclass, exposing five methods and
 * three read/write properties. Each callback takes the component from stack slot 1 and its
 * arguments from slot 2 onward. It calls the C# member, pushes any result and returns how many
 * values it pushed. Any exception is turned into a Lua error by toluaL_exception instead of
 * crossing the native boundary.
 */
using System;

using LuaInterface;

public class Game_GameObjectAttachWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// BeginClass and EndClass bracket the registrations, so every RegFunction and RegVar call
		// must sit between them.
		L.BeginClass(typeof(Game.GameObjectAttach), typeof(UnityEngine.MonoBehaviour));
		L.RegFunction("ChangeAsset", ChangeAsset);
		L.RegFunction("IsSceneOptimize", IsSceneOptimize);
		L.RegFunction("SetIsGrey", SetIsGrey);
		L.RegFunction("SetIsMultiColor", SetIsMultiColor);
		L.RegFunction("SetIsCircleMask", SetIsCircleMask);
		// Each property pairs a getter and a setter callback defined below.
		L.RegVar("delayTime", get_delayTime, set_delayTime);
		L.RegVar("BundleName", get_BundleName, set_BundleName);
		L.RegVar("AssetName", get_AssetName, set_AssetName);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ChangeAsset(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:ChangeAsset");
			// The count includes the component itself, so four means three real arguments. The
			// profiling sample closes right after this check, so it does not cover reading the
			// arguments or the call.
			ToLua.CheckArgsCount(L, 4);
			ToLuaProfile.AddProfileEndSample("l2c:ChangeAsset");
			Game.GameObjectAttach obj = (Game.GameObjectAttach)ToLua.CheckObject<Game.GameObjectAttach>(L, 1);
			ToLua.IsNull(obj);
			// Lua numbers are doubles; the cast to Int32 drops any fraction.
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 3);
			// Slot 4 must convert to a delegate receiving an int and a GameObject, which
			// ChangeAsset is given as its callback.
			System.Action<System.Int32, UnityEngine.GameObject> arg2 = (System.Action<System.Int32, UnityEngine.GameObject>)ToLua.CheckDelegate<System.Action<System.Int32, UnityEngine.GameObject>>(L, 4);
			obj.ChangeAsset(arg0, arg1, arg2);
			// Returning 0 tells Lua that no values were pushed.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsSceneOptimize(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:IsSceneOptimize");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:IsSceneOptimize");
			Game.GameObjectAttach obj = (Game.GameObjectAttach)ToLua.CheckObject<Game.GameObjectAttach>(L, 1);
			ToLua.IsNull(obj);
			System.Boolean o = obj.IsSceneOptimize();
			LuaDLL.lua_pushboolean(L, o);
			// Returning 1 tells Lua that the one boolean just pushed is the result.
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetIsGrey(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetIsGrey");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:SetIsGrey");
			Game.GameObjectAttach obj = (Game.GameObjectAttach)ToLua.CheckObject<Game.GameObjectAttach>(L, 1);
			ToLua.IsNull(obj);
			System.Boolean arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.SetIsGrey(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetIsMultiColor(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetIsMultiColor");
			ToLua.CheckArgsCount(L, 3);
			ToLuaProfile.AddProfileEndSample("l2c:SetIsMultiColor");
			Game.GameObjectAttach obj = (Game.GameObjectAttach)ToLua.CheckObject<Game.GameObjectAttach>(L, 1);
			ToLua.IsNull(obj);
			System.Boolean arg0 = LuaDLL.luaL_checkboolean(L, 2);
			// Slot 3 is read with ToColor rather than a Check call, unlike the boolean in slot 2.
			UnityEngine.Color arg1 = ToLua.ToColor(L, 3);
			obj.SetIsMultiColor(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetIsCircleMask(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Overloads are chosen by count alone: 2 is the component and a flag, 3 adds a
			// Vector4. Any other count throws below.
			if (count == 2)
			{
				Game.GameObjectAttach obj = (Game.GameObjectAttach)ToLua.CheckObject<Game.GameObjectAttach>(L, 1);
				ToLua.IsNull(obj);
				System.Boolean arg0 = LuaDLL.luaL_checkboolean(L, 2);
				obj.SetIsCircleMask(arg0);
				return 0;
			}
			else if (count == 3)
			{
				Game.GameObjectAttach obj = (Game.GameObjectAttach)ToLua.CheckObject<Game.GameObjectAttach>(L, 1);
				ToLua.IsNull(obj);
				System.Boolean arg0 = LuaDLL.luaL_checkboolean(L, 2);
				// The Vector4 is passed on as the second argument of the two-argument
				// SetIsCircleMask.
				UnityEngine.Vector4 arg1 = ToLua.ToVector4(L, 3);
				obj.SetIsCircleMask(arg0, arg1);
				return 0;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: Game.GameObjectAttach.SetIsCircleMask");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_delayTime(IntPtr L)
	{
		// Declared outside the try so the catch can hand the object, possibly still null, to
		// toluaL_exception.
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get Game.GameObjectAttach.delayTime");
			// Property callbacks use ToObject and a plain cast rather than CheckObject, so a wrong
			// type shows up as a cast exception caught below.
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			System.Single ret = ((Game.GameObjectAttach)o).delayTime;
			LuaDLL.lua_pushnumber(L, ret);
			// Reached only on success; if an exception is thrown, this end sample is skipped.
			ToLuaProfile.AddProfileEndSample("l2c:get Game.GameObjectAttach.delayTime");
			return 1;
		}
		catch (Exception e)
		{
			// The extra arguments give toluaL_exception the object and a nil-index message for
			// errors raised on a nil receiver.
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index delayTime on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_BundleName(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get Game.GameObjectAttach.BundleName");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			System.String ret = ((Game.GameObjectAttach)o).BundleName;
			// A null C# string is passed straight to lua_pushstring.
			LuaDLL.lua_pushstring(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get Game.GameObjectAttach.BundleName");
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index BundleName on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_AssetName(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get Game.GameObjectAttach.AssetName");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			System.String ret = ((Game.GameObjectAttach)o).AssetName;
			LuaDLL.lua_pushstring(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get Game.GameObjectAttach.AssetName");
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index AssetName on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_delayTime(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set Game.GameObjectAttach delayTime");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			Game.GameObjectAttach obj = (Game.GameObjectAttach)o;
			// The Lua number is narrowed from double to float to fit the Single field.
			System.Single arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.delayTime = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set Game.GameObjectAttach delayTime");
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index delayTime on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_BundleName(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set Game.GameObjectAttach BundleName");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			Game.GameObjectAttach obj = (Game.GameObjectAttach)o;
			// CheckString makes slot 2 a required string argument before the assignment.
			System.String arg0 = ToLua.CheckString(L, 2);
			obj.BundleName = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set Game.GameObjectAttach BundleName");
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index BundleName on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_AssetName(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set Game.GameObjectAttach AssetName");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			Game.GameObjectAttach obj = (Game.GameObjectAttach)o;
			System.String arg0 = ToLua.CheckString(L, 2);
			// Setters return 0 because nothing goes back to Lua; the assignment alone is the
			// effect.
			obj.AssetName = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set Game.GameObjectAttach AssetName");
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index AssetName on a nil value");
		}
	}
}
