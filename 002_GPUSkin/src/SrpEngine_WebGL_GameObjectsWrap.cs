/*
 * Exposes a static helper type to Lua for creating, looking up and releasing Unity GameObjects.
 * Register binds each Lua name to a static callback; because no instance is involved, argument
 * numbering starts at slot 1. Each callback reads the argument count with lua_gettop and picks an
 * overload from it. It then fills omitted trailing arguments with null or false and calls the
 * matching static method. Finally it pushes that method's result back to Lua: a GameObject, an
 * integer, a boolean or nothing.
 */
using System;
using SrpEngine.WebGL;
using LuaInterface;

public class SrpEngine_WebGL_GameObjectsWrap
{
	/// <summary>
	/// Only static functions are bound, so Lua must call them with dot syntax, e.g.
	/// GameObjects.Release(n). Method-call syntax would put the class table in slot 1 and shift
	/// every argument.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(GameObjects), typeof(System.Object));
		L.RegFunction("TryGetOrCreateInId", TryGetOrCreateInId);
		L.RegFunction("CreateAndAttachInId", CreateAndAttachInId);
		L.RegFunction("CreateInId", CreateInId);
		L.RegFunction("Create", Create);
		L.RegFunction("ReleaseInObj", ReleaseInObj);
		L.RegFunction("Release", Release);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int TryGetOrCreateInId(IntPtr L)
	{
		try
		{
			// Three values call the target with a null Transform; a fourth value is read as the
			// Transform and passed instead.
			int count = LuaDLL.lua_gettop(L);

			if (count == 3)
			{
				System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
				System.Int32 arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
				System.Boolean arg2 = LuaDLL.luaL_checkboolean(L, 3);
				UnityEngine.GameObject o = SrpEngine.WebGL.GameObjects.TryGetOrCreateInId(arg0, arg1, arg2, null);
				// The GameObject result is pushed as the single return value.
				ToLua.PushSealed(L, o);
				return 1;
			}
			else if (count == 4)
			{
				System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
				System.Int32 arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
				System.Boolean arg2 = LuaDLL.luaL_checkboolean(L, 3);
				UnityEngine.Transform arg3 = (UnityEngine.Transform)ToLua.CheckObject<UnityEngine.Transform>(L, 4);
				UnityEngine.GameObject o = SrpEngine.WebGL.GameObjects.TryGetOrCreateInId(arg0, arg1, arg2, arg3);
				ToLua.PushSealed(L, o);
				return 1;
			}
			// Counts other than 3 or 4, including 0, end in this Lua error.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: SrpEngine.WebGL.GameObjects.TryGetOrCreateInId");
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CreateAndAttachInId(IntPtr L)
	{
		try
		{
			// Five values call CreateAndAttachInId with a null Transform, and a sixth supplies it.
			// For example, (1, 2, true, cb, priority) gives count 5 and a null parent argument.
			int count = LuaDLL.lua_gettop(L);

			if (count == 5)
			{
				System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
				System.Int32 arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
				System.Boolean arg2 = LuaDLL.luaL_checkboolean(L, 3);
				// Slot 4 must already be a delegate of type Action<int, GameObject>; the target
				// method decides when it is invoked.
				System.Action<System.Int32,UnityEngine.GameObject> arg3 = (System.Action<System.Int32,UnityEngine.GameObject>)ToLua.CheckDelegate<System.Action<System.Int32,UnityEngine.GameObject>>(L, 4);
				// The enum goes through the non-generic CheckObject overload, which checks the
				// value against the given Type; the cast then unboxes it.
				SrpEngine.WebGL.WebGLLoadUtility.LoadPriority arg4 = (SrpEngine.WebGL.WebGLLoadUtility.LoadPriority)ToLua.CheckObject(L, 5, typeof(SrpEngine.WebGL.WebGLLoadUtility.LoadPriority));
				System.Int32 o = SrpEngine.WebGL.GameObjects.CreateAndAttachInId(arg0, arg1, arg2, arg3, arg4, null);
				// The int result returns to Lua as an integer, the only value pushed.
				LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 6)
			{
				System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
				System.Int32 arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
				System.Boolean arg2 = LuaDLL.luaL_checkboolean(L, 3);
				System.Action<System.Int32,UnityEngine.GameObject> arg3 = (System.Action<System.Int32,UnityEngine.GameObject>)ToLua.CheckDelegate<System.Action<System.Int32,UnityEngine.GameObject>>(L, 4);
				SrpEngine.WebGL.WebGLLoadUtility.LoadPriority arg4 = (SrpEngine.WebGL.WebGLLoadUtility.LoadPriority)ToLua.CheckObject(L, 5, typeof(SrpEngine.WebGL.WebGLLoadUtility.LoadPriority));
				UnityEngine.Transform arg5 = (UnityEngine.Transform)ToLua.CheckObject<UnityEngine.Transform>(L, 6);
				System.Int32 o = SrpEngine.WebGL.GameObjects.CreateAndAttachInId(arg0, arg1, arg2, arg3, arg4, arg5);
				LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: SrpEngine.WebGL.GameObjects.CreateAndAttachInId");
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CreateInId(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Same 5-or-6 layout as CreateAndAttachInId; only the called method differs.
			if (count == 5)
			{
				System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
				System.Int32 arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
				System.Boolean arg2 = LuaDLL.luaL_checkboolean(L, 3);
				System.Action<System.Int32,UnityEngine.GameObject> arg3 = (System.Action<System.Int32,UnityEngine.GameObject>)ToLua.CheckDelegate<System.Action<System.Int32,UnityEngine.GameObject>>(L, 4);
				SrpEngine.WebGL.WebGLLoadUtility.LoadPriority arg4 = (SrpEngine.WebGL.WebGLLoadUtility.LoadPriority)ToLua.CheckObject(L, 5, typeof(SrpEngine.WebGL.WebGLLoadUtility.LoadPriority));
				System.Int32 o = SrpEngine.WebGL.GameObjects.CreateInId(arg0, arg1, arg2, arg3, arg4, null);
				LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 6)
			{
				System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
				System.Int32 arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
				System.Boolean arg2 = LuaDLL.luaL_checkboolean(L, 3);
				System.Action<System.Int32,UnityEngine.GameObject> arg3 = (System.Action<System.Int32,UnityEngine.GameObject>)ToLua.CheckDelegate<System.Action<System.Int32,UnityEngine.GameObject>>(L, 4);
				SrpEngine.WebGL.WebGLLoadUtility.LoadPriority arg4 = (SrpEngine.WebGL.WebGLLoadUtility.LoadPriority)ToLua.CheckObject(L, 5, typeof(SrpEngine.WebGL.WebGLLoadUtility.LoadPriority));
				UnityEngine.Transform arg5 = (UnityEngine.Transform)ToLua.CheckObject<UnityEngine.Transform>(L, 6);
				System.Int32 o = SrpEngine.WebGL.GameObjects.CreateInId(arg0, arg1, arg2, arg3, arg4, arg5);
				LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: SrpEngine.WebGL.GameObjects.CreateInId");
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Create(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 5)
			{
				// Create reads its first two slots as strings where the two Id variants read
				// integers; the remaining slots match them.
				System.String arg0 = ToLua.CheckString(L, 1);
				System.String arg1 = ToLua.CheckString(L, 2);
				System.Boolean arg2 = LuaDLL.luaL_checkboolean(L, 3);
				System.Action<System.Int32,UnityEngine.GameObject> arg3 = (System.Action<System.Int32,UnityEngine.GameObject>)ToLua.CheckDelegate<System.Action<System.Int32,UnityEngine.GameObject>>(L, 4);
				SrpEngine.WebGL.WebGLLoadUtility.LoadPriority arg4 = (SrpEngine.WebGL.WebGLLoadUtility.LoadPriority)ToLua.CheckObject(L, 5, typeof(SrpEngine.WebGL.WebGLLoadUtility.LoadPriority));
				System.Int32 o = SrpEngine.WebGL.GameObjects.Create(arg0, arg1, arg2, arg3, arg4, null);
				LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 6)
			{
				System.String arg0 = ToLua.CheckString(L, 1);
				System.String arg1 = ToLua.CheckString(L, 2);
				System.Boolean arg2 = LuaDLL.luaL_checkboolean(L, 3);
				System.Action<System.Int32,UnityEngine.GameObject> arg3 = (System.Action<System.Int32,UnityEngine.GameObject>)ToLua.CheckDelegate<System.Action<System.Int32,UnityEngine.GameObject>>(L, 4);
				SrpEngine.WebGL.WebGLLoadUtility.LoadPriority arg4 = (SrpEngine.WebGL.WebGLLoadUtility.LoadPriority)ToLua.CheckObject(L, 5, typeof(SrpEngine.WebGL.WebGLLoadUtility.LoadPriority));
				UnityEngine.Transform arg5 = (UnityEngine.Transform)ToLua.CheckObject<UnityEngine.Transform>(L, 6);
				System.Int32 o = SrpEngine.WebGL.GameObjects.Create(arg0, arg1, arg2, arg3, arg4, arg5);
				LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			// Counts other than 5 or 6 end in this Lua error.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: SrpEngine.WebGL.GameObjects.Create");
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReleaseInObj(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// One value releases with a null callback; a second value supplies an
			// Action<GameObject>.
			if (count == 1)
			{
				// Slot 1 accepts any UnityEngine.Object, not only a GameObject.
				UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.CheckObject<UnityEngine.Object>(L, 1);
				System.Boolean o = SrpEngine.WebGL.GameObjects.ReleaseInObj(arg0, null);
				// The boolean returned by ReleaseInObj is the single Lua result.
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else if (count == 2)
			{
				UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.CheckObject<UnityEngine.Object>(L, 1);
				System.Action<UnityEngine.GameObject> arg1 = (System.Action<UnityEngine.GameObject>)ToLua.CheckDelegate<System.Action<UnityEngine.GameObject>>(L, 2);
				System.Boolean o = SrpEngine.WebGL.GameObjects.ReleaseInObj(arg0, arg1);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: SrpEngine.WebGL.GameObjects.ReleaseInObj");
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Release(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Up to three arguments are accepted. One gives a null callback and false, two give
			// the callback and false, and three also pass the boolean from slot 3. For example,
			// Release(5) calls Release(5, null, false).
			if (count == 1)
			{
				System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
				SrpEngine.WebGL.GameObjects.Release(arg0, null, false);
				// Release yields no value, so nothing is pushed.
				return 0;
			}
			else if (count == 2)
			{
				System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
				System.Action<UnityEngine.GameObject> arg1 = (System.Action<UnityEngine.GameObject>)ToLua.CheckDelegate<System.Action<UnityEngine.GameObject>>(L, 2);
				SrpEngine.WebGL.GameObjects.Release(arg0, arg1, false);
				return 0;
			}
			else if (count == 3)
			{
				System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
				System.Action<UnityEngine.GameObject> arg1 = (System.Action<UnityEngine.GameObject>)ToLua.CheckDelegate<System.Action<UnityEngine.GameObject>>(L, 2);
				System.Boolean arg2 = LuaDLL.luaL_checkboolean(L, 3);
				SrpEngine.WebGL.GameObjects.Release(arg0, arg1, arg2);
				return 0;
			}
			// Zero or more than three arguments reach this error.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: SrpEngine.WebGL.GameObjects.Release");
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
