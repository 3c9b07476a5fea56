/*
 * Registers the static WXGameClub API with tolua, letting Lua create, style and destroy game club
 * buttons, request club data and open data authorization. Every callback is static and reads no
 * object: it checks the exact argument count, converts arguments from stack slot 1 on, calls the
 * static method of the same name and returns how many values it pushed. Only CreateGameClubBtn
 * returns a value to Lua, an integer. Exceptions are turned into Lua errors by toluaL_exception.
 */
using UnityEngine;
using System;
using LuaInterface;

public class WXGameClubWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(WXGameClub), typeof(System.Object), null);
		L.RegFunction("CreateGameClubBtn", CreateGameClubBtn);
		L.RegFunction("DestroyGameClubeBtn", DestroyGameClubeBtn);
		L.RegFunction("DestroyAllGameClubBtn", DestroyAllGameClubBtn);
		L.RegFunction("SetGameClubeBtnStyleAttr", SetGameClubeBtnStyleAttr);
		L.RegFunction("GetWeiXinGameClubDataAsync", GetWeiXinGameClubDataAsync);
		L.RegFunction("OpenGameClubDataAuthorize", OpenGameClubDataAuthorize);
		L.EndClass();
	}
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CreateGameClubBtn(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:CreateGameClubBtn");
			// Seven arguments: four numbers, one boolean and two strings, in that order.
			ToLua.CheckArgsCount(L, 7);
			ToLuaProfile.AddProfileEndSample("l2c:CreateGameClubBtn");
			// luaL_checknumber returns a double, and the int cast truncates toward zero, e.g. 12.7
			// becomes 12 and -3.9 becomes -3.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
			int arg2 = (int)LuaDLL.luaL_checknumber(L, 3);
			int arg3 = (int)LuaDLL.luaL_checknumber(L, 4);
			bool arg4 = LuaDLL.luaL_checkboolean(L, 5);
			string arg5 = ToLua.CheckString(L, 6);
			string arg6 = ToLua.CheckString(L, 7);
			// The integer result is pushed back so Lua receives it as the call's return value.
			int o = WXGameClub.CreateGameClubBtn(arg0, arg1, arg2, arg3, arg4, arg5, arg6);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// This is the same attribute as MonoPInvokeCallbackAttribute, written in its short form.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DestroyGameClubeBtn(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:DestroyGameClubeBtn");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:DestroyGameClubeBtn");
			// The single number is truncated to int before it is passed on.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
			WXGameClub.DestroyGameClubeBtn(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DestroyAllGameClubBtn(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:DestroyAllGameClubBtn");
			// Any argument at all makes this check fail.
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:DestroyAllGameClubBtn");
			WXGameClub.DestroyAllGameClubBtn();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetGameClubeBtnStyleAttr(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetGameClubeBtnStyleAttr");
			ToLua.CheckArgsCount(L, 5);
			ToLuaProfile.AddProfileEndSample("l2c:SetGameClubeBtnStyleAttr");
			// All five style numbers are truncated to int the same way as in CreateGameClubBtn.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
			int arg2 = (int)LuaDLL.luaL_checknumber(L, 3);
			int arg3 = (int)LuaDLL.luaL_checknumber(L, 4);
			int arg4 = (int)LuaDLL.luaL_checknumber(L, 5);
			WXGameClub.SetGameClubeBtnStyleAttr(arg0, arg1, arg2, arg3, arg4);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetWeiXinGameClubDataAsync(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:GetWeiXinGameClubDataAsync");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:GetWeiXinGameClubDataAsync");
			// The Lua function is converted into an Action taking a bool and two strings; the
			// wrapper itself returns no values, so results can reach Lua only through this
			// delegate.
			System.Action<bool, string, string> arg0 = (System.Action<bool, string, string>)ToLua.CheckDelegate<System.Action<bool, string, string>>(L, 1);
			WXGameClub.GetWeiXinGameClubDataAsync(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OpenGameClubDataAuthorize(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:OpenGameClubDataAuthorize");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:OpenGameClubDataAuthorize");
			WXGameClub.OpenGameClubDataAuthorize();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
