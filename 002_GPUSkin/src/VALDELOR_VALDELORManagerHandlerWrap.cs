/*
 * Registers VALDELOR.VALDELORManagerHandler with tolua as a Lua class based on MonoBehaviour,
 * exposing six methods and a read-only Instance property. Each method callback takes the handler
 * from stack slot 1, converts the remaining slots to C# arguments, calls the matching handler
 * method and returns how many values it pushed. Exceptions raised during a call are converted into
 * Lua errors by toluaL_exception. PostFunMessage and copyToClipboard pick their form by argument
 * count and pass null when the trailing callback is left out.
 */
using LuaInterface;
using UnityEngine;
using System;

using Json.Analysis;
        
public class VALDELOR_VALDELORManagerHandlerWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(VALDELOR.VALDELORManagerHandler), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("SetQueryData", SetQueryData);
		L.RegFunction("PostFunMessage", PostFunMessage);
		L.RegFunction("GetSdkConfig", GetSdkConfig);
		L.RegFunction("GetSdkConfigJsonStr", GetSdkConfigJsonStr);
		L.RegFunction("copyToClipboard", copyToClipboard);
		L.RegFunction("OpenWebView", OpenWebView);
		// The setter is null, so Lua can read Instance but has no setter to assign it through.
		L.RegVar("Instance", get_Instance, null);
		L.EndClass();
	}

	/// <summary>
	/// Static callbacks invoked from native Lua code carry this attribute so ahead-of-time compiled
	/// builds can call them.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetQueryData(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetQueryData");
			// The count includes the handler itself, so 2 means handler plus one query string.
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:SetQueryData");
			// A colon call from Lua passes the handler first, which is why slot 1 is read as the
			// object.
			VALDELOR.VALDELORManagerHandler obj = (VALDELOR.VALDELORManagerHandler)ToLua.CheckObject<VALDELOR.VALDELORManagerHandler>(L, 1);
			ToLua.IsNull(obj);
			string arg0 = ToLua.CheckString(L, 2);
			obj.SetQueryData(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int PostFunMessage(IntPtr L)
	{
		try
		{
			// The stack top gives the argument count including the handler: 3 is handler, two
			// strings; 4 adds a callback function.
			int count = LuaDLL.lua_gettop(L);

			if (count == 3)
			{
				VALDELOR.VALDELORManagerHandler obj = (VALDELOR.VALDELORManagerHandler)ToLua.CheckObject<VALDELOR.VALDELORManagerHandler>(L, 1);
				ToLua.IsNull(obj);
				string arg0 = ToLua.CheckString(L, 2);
				string arg1 = ToLua.CheckString(L, 3);
				// Without a fourth argument the handler receives a null callback.
				obj.PostFunMessage(arg0, arg1, null);
				return 0;
			}
			else if (count == 4)
			{
				VALDELOR.VALDELORManagerHandler obj = (VALDELOR.VALDELORManagerHandler)ToLua.CheckObject<VALDELOR.VALDELORManagerHandler>(L, 1);
				ToLua.IsNull(obj);
				string arg0 = ToLua.CheckString(L, 2);
				string arg1 = ToLua.CheckString(L, 3);
				// The Lua function in slot 4 is converted into a C# Action taking a string.
				Action<System.String> arg2 = (Action<System.String>)ToLua.CheckDelegate<Action<System.String>>(L, 4);
				obj.PostFunMessage(arg0, arg1, arg2);
				return 0;
			}
			// Any other argument count raises a Lua error naming the method.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: VALDELOR.VALDELORManagerHandler.PostFunMessage");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetSdkConfig(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:GetSdkConfig");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:GetSdkConfig");
			VALDELOR.VALDELORManagerHandler obj = (VALDELOR.VALDELORManagerHandler)ToLua.CheckObject<VALDELOR.VALDELORManagerHandler>(L, 1);
			ToLua.IsNull(obj);
			JsonObject o = obj.GetSdkConfig();
			// Pushes the returned JsonObject to Lua as an object and reports one result.
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetSdkConfigJsonStr(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:GetSdkConfigJsonStr");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:GetSdkConfigJsonStr");
			VALDELOR.VALDELORManagerHandler obj = (VALDELOR.VALDELORManagerHandler)ToLua.CheckObject<VALDELOR.VALDELORManagerHandler>(L, 1);
			ToLua.IsNull(obj);
			string o = obj.GetSdkConfigJsonStr();
			// The config string is pushed as a Lua string, one result.
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int copyToClipboard(IntPtr L)
	{
		try
		{
			// 2 means handler plus text; 3 adds a callback that is converted to an Action taking a
			// string.
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				VALDELOR.VALDELORManagerHandler obj = (VALDELOR.VALDELORManagerHandler)ToLua.CheckObject<VALDELOR.VALDELORManagerHandler>(L, 1);
				ToLua.IsNull(obj);
				string arg0 = ToLua.CheckString(L, 2);
				obj.copyToClipboard(arg0, null);
				return 0;
			}
			else if (count == 3)
			{
				VALDELOR.VALDELORManagerHandler obj = (VALDELOR.VALDELORManagerHandler)ToLua.CheckObject<VALDELOR.VALDELORManagerHandler>(L, 1);
				ToLua.IsNull(obj);
				string arg0 = ToLua.CheckString(L, 2);
				Action<System.String> arg1 = (Action<System.String>)ToLua.CheckDelegate<Action<System.String>>(L, 3);
				obj.copyToClipboard(arg0, arg1);
				return 0;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: VALDELOR.VALDELORManagerHandler.copyToClipboard");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int OpenWebView(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:OpenWebView");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:OpenWebView");
			VALDELOR.VALDELORManagerHandler obj = (VALDELOR.VALDELORManagerHandler)ToLua.CheckObject<VALDELOR.VALDELORManagerHandler>(L, 1);
			ToLua.IsNull(obj);
			string arg0 = ToLua.CheckString(L, 2);
			obj.OpenWebView(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Instance(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get VALDELOR.VALDELORManagerHandler.Instance");	
			// Instance is static, so no handler is read from the stack before pushing it.
			ToLua.Push(L, VALDELOR.VALDELORManagerHandler.Instance);
			ToLuaProfile.AddProfileEndSample("l2c:get VALDELOR.VALDELORManagerHandler.Instance");	
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
