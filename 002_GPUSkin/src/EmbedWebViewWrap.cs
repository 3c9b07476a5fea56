/*
 * Exposes a static Lua table named EmbedWebView whose six functions forward straight to the static
 * EmbedWebView class. Every entry follows one pattern: open a profiler sample, reject any other
 * argument count, close the sample, read and convert the Lua arguments by position, call the C#
 * method, and return how many values it pushed back to Lua, which is always zero here. Any
 * exception from the checks or from the call is handed to toluaL_exception, so it surfaces as a
 * Lua error in the calling script. Register must run against the LuaState before Lua code can
 * reach these names.
 */
using System;
using LuaInterface;


public class EmbedWebViewWrap
{
	public static void Register(LuaState L)
	{
		// Because this is a static library, Lua calls these as EmbedWebView.Open(...) with no self
		// argument, and every RegFunction must sit between this call and EndStaticLibs.
		L.BeginStaticLibs("EmbedWebView");
		L.RegFunction("Open", new LuaCSFunction(Open));
		L.RegFunction("Update", new LuaCSFunction(Update));
		L.RegFunction("AddListener", new LuaCSFunction(AddListener));
		L.RegFunction("ShowTip", new LuaCSFunction(ShowTip));
		L.RegFunction("DisableWebView", new LuaCSFunction(DisableWebView));
		L.RegFunction("Close", new LuaCSFunction(Close));
		L.EndStaticLibs();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Open(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:Open");
			ToLua.CheckArgsCount(L, 7);
			ToLuaProfile.AddProfileEndSample("l2c:Open");
			string arg0 = ToLua.CheckString(L, 1);
			// luaL_checknumber yields a double and the cast truncates toward zero, so 12.7 becomes
			// 12 and -3.9 becomes -3; all six numeric arguments convert the same way.
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
			int arg2 = (int)LuaDLL.luaL_checknumber(L, 3);
			int arg3 = (int)LuaDLL.luaL_checknumber(L, 4);
			int arg4 = (int)LuaDLL.luaL_checknumber(L, 5);
			int arg5 = (int)LuaDLL.luaL_checknumber(L, 6);
			int arg6 = (int)LuaDLL.luaL_checknumber(L, 7);
			EmbedWebView.Open(arg0, arg1, arg2, arg3, arg4, arg5, arg6);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Update(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:Update");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:Update");
			EmbedWebView.Update();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddListener(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:AddListener");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:AddListener");
			// CheckDelegate turns the Lua function at slot 1 into an Action<string>, so the C#
			// side later calls back into Lua with one string argument.
			System.Action<System.String> arg0 = (System.Action<System.String>)ToLua.CheckDelegate<System.Action<System.String>>(L, 1);
			EmbedWebView.AddListener(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ShowTip(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:ShowTip");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:ShowTip");
			string arg0 = ToLua.CheckString(L, 1);
			EmbedWebView.ShowTip(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DisableWebView(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:DisableWebView");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:DisableWebView");
			EmbedWebView.DisableWebView();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Close(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:Close");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:Close");
			EmbedWebView.Close();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
