/*
 * Exposes the static members of WebGLEmbedLuaProfile to Lua through tolua. Register binds each
 * Lua-visible name to a static callback. Each callback validates the arguments on the Lua stack,
 * converts them, forwards them to the matching WebGLEmbedLuaProfile method and returns how many
 * values it pushed back. Exceptions raised while checking or calling are turned into Lua errors by
 * toluaL_exception instead of escaping into native code.
 */
using System;
using LuaInterface;

public class WebGLEmbedLuaProfileWrap
{
	public static void Register(LuaState L)
	{
		// BeginClass and EndClass bracket the RegFunction calls, so every name below is placed in
		// the WebGLEmbedLuaProfile class table, with object as its base.
		L.BeginClass(typeof(WebGLEmbedLuaProfile), typeof(object));
		L.RegFunction("Profile", Profile);
		L.RegFunction("Report", Report);
		L.RegFunction("GetCacheSize", GetCacheSize);
		L.RegFunction("ReportAssetInfo", ReportAssetInfo);
		L.RegFunction("ReportGameObjectInfo", ReportGameObjectInfo);
		L.RegFunction("ReportBundleInfo", ReportBundleInfo);
		L.RegFunction("SaveFile", SaveFile);
		L.RegFunction("UploadFile", UploadFile);
		L.RegFunction("RequestPostWWWForm", RequestPostWWWForm);
		L.EndClass();
	}

	/// <summary>
	/// The attribute lets an ahead-of-time compiled build hand this static method to native Lua as
	/// a function pointer; every callback here carries it for the same reason.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Profile(IntPtr L)
	{
		try
		{
			// The sample brackets only the argument-count check, so the string and boolean
			// conversions and the forwarded call are not timed under this label.
			ToLuaProfile.AddProfileBeginSample("l2c:Profile");
			// Errors unless the Lua stack holds exactly two values.
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:Profile");
			string arg0 = ToLua.CheckString(L, 1);
			// Requires a boolean at index 2.
			bool arg1 = LuaDLL.luaL_checkboolean(L, 2);
			WebGLEmbedLuaProfile.Profile(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			// Converts the C# exception into a Lua error; its result is what the callback returns
			// to Lua.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Report(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:Report");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:Report");
			string arg0 = ToLua.CheckString(L, 1);
			bool arg1 = LuaDLL.luaL_checkboolean(L, 2);
			WebGLEmbedLuaProfile.Report(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetCacheSize(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:GetCacheSize");
			// No arguments are accepted; any value passed from Lua makes this check fail.
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:GetCacheSize");
			int o = WebGLEmbedLuaProfile.GetCacheSize();
			// The single pushed integer matches the return value of 1, which tells Lua how many
			// results to take.
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReportAssetInfo(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:ReportAssetInfo");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:ReportAssetInfo");
			string arg0 = ToLua.CheckString(L, 1);
			WebGLEmbedLuaProfile.ReportAssetInfo(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReportGameObjectInfo(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:ReportGameObjectInfo");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:ReportGameObjectInfo");
			string arg0 = ToLua.CheckString(L, 1);
			WebGLEmbedLuaProfile.ReportGameObjectInfo(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReportBundleInfo(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:ReportBundleInfo");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:ReportBundleInfo");
			string arg0 = ToLua.CheckString(L, 1);
			WebGLEmbedLuaProfile.ReportBundleInfo(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SaveFile(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SaveFile");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:SaveFile");
			string arg0 = ToLua.CheckString(L, 1);
			string arg1 = ToLua.CheckString(L, 2);
			WebGLEmbedLuaProfile.SaveFile(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int UploadFile(IntPtr L)
	{
		try
		{
			// The overload is chosen by stack size alone: two values call the two-string form,
			// three call the three-string form.
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				string arg0 = ToLua.CheckString(L, 1);
				string arg1 = ToLua.CheckString(L, 2);
				WebGLEmbedLuaProfile.UploadFile(arg0, arg1);
				return 0;
			}

			if (count == 3)
			{
				string arg0 = ToLua.CheckString(L, 1);
				string arg1 = ToLua.CheckString(L, 2);
				string arg2 = ToLua.CheckString(L, 3);
				WebGLEmbedLuaProfile.UploadFile(arg0, arg1, arg2);
				return 0;
			}

			// Any other argument count, including zero, ends here as a Lua error.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: WebGLEmbedLuaProfile.UploadFile");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RequestPostWWWForm(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				string arg0 = ToLua.CheckString(L, 1);
				// CheckObject rejects a value at index 2 that is not a WWWForm.
				UnityEngine.WWWForm arg1 = (UnityEngine.WWWForm)ToLua.CheckObject(L, 2, typeof(UnityEngine.WWWForm));
				WebGLEmbedLuaProfile.RequestPostWWWForm(arg0, arg1);
				return 0;
			}

			if (count == 3)
			{
				string arg0 = ToLua.CheckString(L, 1);
				UnityEngine.WWWForm arg1 = (UnityEngine.WWWForm)ToLua.CheckObject(L, 2, typeof(UnityEngine.WWWForm));
				// luaL_checknumber yields a double, so the cast truncates toward zero; a Lua value
				// of 2.9 becomes 2.
				int arg2 = (int)LuaDLL.luaL_checknumber(L, 3);
				WebGLEmbedLuaProfile.RequestPostWWWForm(arg0, arg1, arg2);
				return 0;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to method: WebGLEmbedLuaProfile.RequestPostWWWForm");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
