/*
 * Binds the static texture pool SrpEngine.RenderTextures to Lua. It covers the lifecycle calls
 * Initialize, Update and Dispose, and the borrow and return pair GetTemporary and
 * ReleaseTemporary. The class is registered with object as its base and every callback is static,
 * so Lua calls them with a dot and no self. A texture that GetTemporary pushed to Lua goes back to
 * the pool when Lua passes that same object to ReleaseTemporary.
 */
using System;
using LuaInterface;

public class SrpEngine_RenderTexturesWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(SrpEngine.RenderTextures), typeof(object));
		L.RegFunction("Initialize", Initialize);
		L.RegFunction("Dispose", Dispose);
		L.RegFunction("Update", Update);
		L.RegFunction("GetTemporary", GetTemporary);
		L.RegFunction("ReleaseTemporary", ReleaseTemporary);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Initialize(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:Initialize");
			// No arguments are allowed. Passing any value, even the class table through a colon
			// call, fails the count check.
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:Initialize");
			SrpEngine.RenderTextures.Initialize();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Dispose(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:Dispose");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:Dispose");
			SrpEngine.RenderTextures.Dispose();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Update(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:Update");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:Update");
			SrpEngine.RenderTextures.Update();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetTemporary(IntPtr L)
	{
		try
		{
			// GetTemporary is overloaded, so the stack size picks the form. A count of 1 means a
			// descriptor, 3 means either the integer form or the dimension-size form, and 4 means
			// three integers plus a format. Any other count reaches the throw at the end.
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				// StackTraits.Check raises a Lua error unless slot 1 converts to a
				// RenderTextureDescriptor.
				UnityEngine.RenderTextureDescriptor arg0 = StackTraits<UnityEngine.RenderTextureDescriptor>.Check(L, 1);
				UnityEngine.RenderTexture o = SrpEngine.RenderTextures.GetTemporary(arg0);
				// The borrowed texture is pushed as the single return value.
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 3 && TypeChecker.CheckTypes<System.Int32, System.Int32, System.Int32>(L, 1))
			{
				// Three numbers such as GetTemporary(512, 512, 24) take this branch. CheckTypes
				// has already tested the types, so lua_tonumber converts without further checks,
				// and each cast truncates any fraction.
				System.Int32 arg0 = (System.Int32)LuaDLL.lua_tonumber(L, 1);
				System.Int32 arg1 = (System.Int32)LuaDLL.lua_tonumber(L, 2);
				System.Int32 arg2 = (System.Int32)LuaDLL.lua_tonumber(L, 3);
				UnityEngine.RenderTexture o = SrpEngine.RenderTextures.GetTemporary(arg0, arg1, arg2);
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 3 && TypeChecker.CheckTypes<SrpEngine.RtDimensionSize, System.Int32, UnityEngine.RenderTextureFormat>(L, 1))
			{
				// This branch is reached only when the three arguments are not all integers. A
				// dimension-size object, a number and a texture format select this overload.
				SrpEngine.RtDimensionSize arg0 = (SrpEngine.RtDimensionSize)ToLua.ToObject(L, 1);
				ToLua.IsNull(arg0);
				System.Int32 arg1 = (System.Int32)LuaDLL.lua_tonumber(L, 2);
				UnityEngine.RenderTextureFormat arg2 = (UnityEngine.RenderTextureFormat)ToLua.ToObject(L, 3);
				ToLua.IsNull(arg2);
				UnityEngine.RenderTexture o = SrpEngine.RenderTextures.GetTemporary(arg0, arg1, arg2);
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 4)
			{
				// With four arguments no type test runs first. The luaL_check calls and
				// CheckObject raise a Lua error themselves when a slot holds the wrong type.
				System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
				System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
				System.Int32 arg2 = (System.Int32)LuaDLL.luaL_checknumber(L, 3);
				UnityEngine.RenderTextureFormat arg3 = (UnityEngine.RenderTextureFormat)ToLua.CheckObject(L, 4, typeof(UnityEngine.RenderTextureFormat));
				UnityEngine.RenderTexture o = SrpEngine.RenderTextures.GetTemporary(arg0, arg1, arg2, arg3);
				ToLua.Push(L, o);
				return 1;
			}
			// Any count other than 1, 3 or 4 ends here with an error that names the method. So do
			// three arguments that match neither typed form.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: SrpEngine.RenderTextures.GetTemporary");
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReleaseTemporary(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:ReleaseTemporary");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:ReleaseTemporary");
			// CheckObject rejects any value that is not a RenderTexture before the pool sees it.
			UnityEngine.RenderTexture arg0 = (UnityEngine.RenderTexture)ToLua.CheckObject<UnityEngine.RenderTexture>(L, 1);
			SrpEngine.RenderTextures.ReleaseTemporary(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
