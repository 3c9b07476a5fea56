/*
 * Binds five static calls of WebGLJSUtility into a Lua class table. Each callback enforces its
 * exact argument count, forwards to the static method, and tells Lua how many values it pushed.
 * Only the pixel-ratio getter returns a value. Exceptions from the calls are converted into Lua
 * errors.
 */
using System;
using LuaInterface;

public class WebGLJSUtilityWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(WebGLJSUtility), typeof(System.Object), null);
		L.RegFunction("WebJS_GetDevicePixelRatio", WebJS_GetDevicePixelRatio);
		L.RegFunction("WebJS_OpenShaderCompileOptimize", WebJS_OpenShaderCompileOptimize);
		L.RegFunction("WebJS_StartProfileFrameDebug", WebJS_StartProfileFrameDebug);
		L.RegFunction("WebJS_StopProfileFrameDebug", WebJS_StopProfileFrameDebug);
		L.RegFunction("WebJS_AddProfileFrameTag", WebJS_AddProfileFrameTag);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int WebJS_GetDevicePixelRatio(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:WebJS_GetDevicePixelRatio");
			// No arguments are accepted. Any extra value from Lua raises an error.
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:WebJS_GetDevicePixelRatio");
			float o = WebGLJSUtility.WebJS_GetDevicePixelRatio();
			// The float is pushed as a Lua number, and the 1 returned tells Lua that one result is
			// on the stack.
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int WebJS_OpenShaderCompileOptimize(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:WebJS_OpenShaderCompileOptimize");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:WebJS_OpenShaderCompileOptimize");
			// Nothing is returned to Lua. The call is made purely for its effect.
			WebGLJSUtility.WebJS_OpenShaderCompileOptimize();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int WebJS_StartProfileFrameDebug(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:WebJS_StartProfileFrameDebug");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:WebJS_StartProfileFrameDebug");
			// Start and stop are separate bindings, and this wrapper does not pair them. Matching
			// each start with a stop is left to the Lua caller.
			WebGLJSUtility.WebJS_StartProfileFrameDebug();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int WebJS_StopProfileFrameDebug(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:WebJS_StopProfileFrameDebug");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:WebJS_StopProfileFrameDebug");
			// This is the counterpart of WebJS_StartProfileFrameDebug and also takes no arguments.
			WebGLJSUtility.WebJS_StopProfileFrameDebug();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int WebJS_AddProfileFrameTag(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:WebJS_AddProfileFrameTag");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:WebJS_AddProfileFrameTag");
			// The tag number is truncated toward zero, so 12.9 from Lua becomes tag 12.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
			WebGLJSUtility.WebJS_AddProfileFrameTag(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
