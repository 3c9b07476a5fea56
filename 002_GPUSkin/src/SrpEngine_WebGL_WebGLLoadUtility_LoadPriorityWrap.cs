/*
 * Publishes the LoadPriority enum to Lua as plain integers offset by 220000. Register binds a
 * read-only getter for each member plus IntToEnum. It then installs CheckType and Push into
 * tolua's TypeTraits and StackTraits, so values of this enum pushed from C# through those hooks
 * carry the same offset. Every getter, and Push, adds the offset to the member's underlying value,
 * so Lua sees 220000 plus that value.
 */
using System;
using LuaInterface;

public class SrpEngine_WebGL_WebGLLoadUtility_LoadPriorityWrap
{
	/// <summary>
	/// This offset is added to every LoadPriority value before it reaches Lua, so a member whose
	/// underlying value is 3 is pushed as 220003.
	/// </summary>
	const int ENUM_CONST_START = 220000;

	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(SrpEngine.WebGL.WebGLLoadUtility.LoadPriority));
		// Each member gets a getter and a null setter, so Lua can read the constants but has no
		// setter to assign them.
		L.RegVar("StealLow", get_StealLow, null);
		L.RegVar("Steal", get_Steal, null);
		L.RegVar("AttachEffect", get_AttachEffect, null);
		L.RegVar("SceneLow", get_SceneLow, null);
		L.RegVar("Low", get_Low, null);
		L.RegVar("SceneActorLow", get_SceneActorLow, null);
		L.RegVar("SceneActorNormal", get_SceneActorNormal, null);
		L.RegVar("Normal", get_Normal, null);
		L.RegVar("SceneActorHigh", get_SceneActorHigh, null);
		L.RegVar("High", get_High, null);
		L.RegVar("RenderSync", get_RenderSync, null);
		L.RegVar("Sync", get_Sync, null);
		L.RegVar("WxSync", get_WxSync, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		// These assignments come after EndEnum and overwrite the checker and pusher tolua holds
		// for this enum type. They take effect for marshalling done after Register returns.
		TypeTraits<SrpEngine.WebGL.WebGLLoadUtility.LoadPriority>.Check = CheckType;
		StackTraits<SrpEngine.WebGL.WebGLLoadUtility.LoadPriority>.Push = Push;
	}

	static void Push(IntPtr L, SrpEngine.WebGL.WebGLLoadUtility.LoadPriority arg)
	{
		// Push uses the same offset as the getters, so a value pushed from C# matches the constant
		// Lua reads from the enum table.
		ToLua.Push(L, ENUM_CONST_START + (int)arg);
	}

	static bool CheckType(IntPtr L, int pos)
	{
		// Delegates the type test at stack slot pos to tolua's generic enum checker for this enum
		// type.
		return TypeChecker.CheckEnumType(typeof(SrpEngine.WebGL.WebGLLoadUtility.LoadPriority), L, pos);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_StealLow(IntPtr L)
	{
		ToLua.Push(L, ENUM_CONST_START + (int)SrpEngine.WebGL.WebGLLoadUtility.LoadPriority.StealLow);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Steal(IntPtr L)
	{
		ToLua.Push(L, ENUM_CONST_START + (int)SrpEngine.WebGL.WebGLLoadUtility.LoadPriority.Steal);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_AttachEffect(IntPtr L)
	{
		ToLua.Push(L, ENUM_CONST_START + (int)SrpEngine.WebGL.WebGLLoadUtility.LoadPriority.AttachEffect);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_SceneLow(IntPtr L)
	{
		ToLua.Push(L, ENUM_CONST_START + (int)SrpEngine.WebGL.WebGLLoadUtility.LoadPriority.SceneLow);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Low(IntPtr L)
	{
		ToLua.Push(L, ENUM_CONST_START + (int)SrpEngine.WebGL.WebGLLoadUtility.LoadPriority.Low);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_SceneActorLow(IntPtr L)
	{
		ToLua.Push(L, ENUM_CONST_START + (int)SrpEngine.WebGL.WebGLLoadUtility.LoadPriority.SceneActorLow);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_SceneActorNormal(IntPtr L)
	{
		ToLua.Push(L, ENUM_CONST_START + (int)SrpEngine.WebGL.WebGLLoadUtility.LoadPriority.SceneActorNormal);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Normal(IntPtr L)
	{
		ToLua.Push(L, ENUM_CONST_START + (int)SrpEngine.WebGL.WebGLLoadUtility.LoadPriority.Normal);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_SceneActorHigh(IntPtr L)
	{
		ToLua.Push(L, ENUM_CONST_START + (int)SrpEngine.WebGL.WebGLLoadUtility.LoadPriority.SceneActorHigh);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_High(IntPtr L)
	{
		ToLua.Push(L, ENUM_CONST_START + (int)SrpEngine.WebGL.WebGLLoadUtility.LoadPriority.High);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_RenderSync(IntPtr L)
	{
		ToLua.Push(L, ENUM_CONST_START + (int)SrpEngine.WebGL.WebGLLoadUtility.LoadPriority.RenderSync);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Sync(IntPtr L)
	{
		ToLua.Push(L, ENUM_CONST_START + (int)SrpEngine.WebGL.WebGLLoadUtility.LoadPriority.Sync);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_WxSync(IntPtr L)
	{
		ToLua.Push(L, ENUM_CONST_START + (int)SrpEngine.WebGL.WebGLLoadUtility.LoadPriority.WxSync);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// lua_tonumber does not raise an error, so a non-number yields 0, which is then pushed as
		// 220000.
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		// The cast accepts any int, so a value with no matching member still passes through. The
		// input must be the raw underlying value: 3 becomes 220003, while an already offset 220003
		// would become 440003.
		SrpEngine.WebGL.WebGLLoadUtility.LoadPriority obj = (SrpEngine.WebGL.WebGLLoadUtility.LoadPriority)arg0;
		ToLua.Push(L, ENUM_CONST_START + (int)obj);
		return 1;
	}
}
