/*
 * Gives Lua the key-value storage calls of WebGLPlayerPrefs: typed setters and getters for int,
 * string and float, plus key deletion, a key check and Save. The setters and other fixed-arity
 * calls reject any argument count but their own. The three getters take an optional second
 * argument that becomes the default and choose the overload from the stack size. Results go back
 * as Lua integers, strings, numbers or booleans. C# exceptions become Lua errors.
 */
using System;
using LuaInterface;

public class WebGLPlayerPrefsWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(WebGLPlayerPrefs), typeof(System.Object), null);
		L.RegFunction("SetInt", SetInt);
		L.RegFunction("GetInt", GetInt);
		L.RegFunction("SetString", SetString);
		L.RegFunction("GetString", GetString);
		L.RegFunction("SetFloat", SetFloat);
		L.RegFunction("GetFloat", GetFloat);
		L.RegFunction("DeleteKey", DeleteKey);
		L.RegFunction("HasKey", HasKey);
		L.RegFunction("Save", Save);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetInt(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetInt");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:SetInt");
			string arg0 = ToLua.CheckString(L, 1);
			// The value is truncated toward zero before forwarding, so SetInt("k", 7.9) stores 7.
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
			WebGLPlayerPrefs.SetInt(arg0, arg1);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetInt(IntPtr L)
	{
		try
		{
			// The argument count picks the overload. One argument forwards 0 as the default, two
			// use the second value as the default, and any other count fails. For example,
			// GetInt("level") becomes GetInt("level", 0).
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				string arg0 = ToLua.CheckString(L, 1);
				int o = WebGLPlayerPrefs.GetInt(arg0, 0);
				// The result is pushed as a Lua integer, not a float number.
				LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 2)
			{
				string arg0 = ToLua.CheckString(L, 1);
				// A fractional default is truncated, so 2.5 becomes 2.
				int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
				int o = WebGLPlayerPrefs.GetInt(arg0, arg1);
				LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else
			{
				// With zero or three or more arguments, this raises a Lua error that names the
				// method.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: WebGLPlayerPrefs.GetInt");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetString(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetString");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:SetString");
			string arg0 = ToLua.CheckString(L, 1);
			string arg1 = ToLua.CheckString(L, 2);
			WebGLPlayerPrefs.SetString(arg0, arg1);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetString(IntPtr L)
	{
		try
		{
			// The dispatch works like GetInt. One argument forwards an empty-string default, and
			// two forward the second string as the default.
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				string arg0 = ToLua.CheckString(L, 1);
				string o = WebGLPlayerPrefs.GetString(arg0, "");
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (count == 2)
			{
				string arg0 = ToLua.CheckString(L, 1);
				string arg1 = ToLua.CheckString(L, 2);
				string o = WebGLPlayerPrefs.GetString(arg0, arg1);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else
			{
				// Any count other than one or two ends here with a Lua error.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: WebGLPlayerPrefs.GetString");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetFloat(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetFloat");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:SetFloat");
			string arg0 = ToLua.CheckString(L, 1);
			// The value is narrowed from the Lua double to float, so digits beyond float precision
			// are dropped.
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
			WebGLPlayerPrefs.SetFloat(arg0, arg1);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetFloat(IntPtr L)
	{
		try
		{
			// One argument forwards 0f as the default. Two forward the second value, narrowed from
			// double to float.
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				string arg0 = ToLua.CheckString(L, 1);
				float o = WebGLPlayerPrefs.GetFloat(arg0, 0f);
				LuaDLL.lua_pushnumber(L, o);
				return 1;
			}
			else if (count == 2)
			{
				string arg0 = ToLua.CheckString(L, 1);
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
				float o = WebGLPlayerPrefs.GetFloat(arg0, arg1);
				LuaDLL.lua_pushnumber(L, o);
				return 1;
			}
			else
			{
				// Wrong argument counts raise a Lua error naming GetFloat.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: WebGLPlayerPrefs.GetFloat");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DeleteKey(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:DeleteKey");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:DeleteKey");
			// The single key string is forwarded unchanged.
			string arg0 = ToLua.CheckString(L, 1);
			WebGLPlayerPrefs.DeleteKey(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int HasKey(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:HasKey");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:HasKey");
			string arg0 = ToLua.CheckString(L, 1);
			bool o = WebGLPlayerPrefs.HasKey(arg0);
			// The result returns to Lua as a boolean, not a number.
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Save(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:Save");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:Save");
			// Save takes no arguments and forwards straight to the static method.
			WebGLPlayerPrefs.Save();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
