/*
 * Publishes the LoadResult enum to Lua the same way the LoadPriority wrapper does, but with an
 * offset of 20000. As a result, Succ and Cancel reach Lua as 20000 plus their underlying values.
 */
using System;
using LuaInterface;

public class SrpEngine_WebGL_WebGLLoadUtility_LoadResultWrap
{
	/// <summary>
	/// This offset differs from the LoadPriority wrapper's 220000. A member with underlying value 1
	/// is pushed as 20001.
	/// </summary>
	const int ENUM_CONST_START = 20000;

	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(SrpEngine.WebGL.WebGLLoadUtility.LoadResult));
		// Succ and Cancel are registered as readable names.
		L.RegVar("Succ", get_Succ, null);
		L.RegVar("Cancel", get_Cancel, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		TypeTraits<SrpEngine.WebGL.WebGLLoadUtility.LoadResult>.Check = CheckType;
		StackTraits<SrpEngine.WebGL.WebGLLoadUtility.LoadResult>.Push = Push;
	}

	static void Push(IntPtr L, SrpEngine.WebGL.WebGLLoadUtility.LoadResult arg)
	{
		ToLua.Push(L, ENUM_CONST_START + (int)arg);
	}

	static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(SrpEngine.WebGL.WebGLLoadUtility.LoadResult), L, pos);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Succ(IntPtr L)
	{
		ToLua.Push(L, ENUM_CONST_START + (int)SrpEngine.WebGL.WebGLLoadUtility.LoadResult.Succ);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Cancel(IntPtr L)
	{
		ToLua.Push(L, ENUM_CONST_START + (int)SrpEngine.WebGL.WebGLLoadUtility.LoadResult.Cancel);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// IntToEnum takes the raw underlying value. A non-number reads as 0 and is pushed as
		// 20000, and the cast does not check that a member exists.
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		SrpEngine.WebGL.WebGLLoadUtility.LoadResult obj = (SrpEngine.WebGL.WebGLLoadUtility.LoadResult)arg0;
		ToLua.Push(L, ENUM_CONST_START + (int)obj);
		return 1;
	}
}
