/*
 * Exposes four EncryptMgr static methods to Lua as the static library EncryptMgr. Each bound
 * function checks the exact Lua argument count, reads its string argument when it takes one, calls
 * EncryptMgr and pushes the single result. Any C# exception is turned into a Lua error by
 * toluaL_exception instead of crossing into native code.
 */
using System;
using LuaInterface;

public class EncryptMgrWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("EncryptMgr");
		L.RegFunction("IsEncryptAsset", IsEncryptAsset);
		L.RegFunction("GetAliasResPath", GetAliasResPath);
		L.RegFunction("ReadEncryptFile", ReadEncryptFile);
		L.RegFunction("DecryptAgentAssets", DecryptAgentAssets);
		L.EndStaticLibs();
	}

	/// <summary>
	/// The attribute lets an AOT build hand this static method to the native Lua side as a
	/// callback.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsEncryptAsset(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:IsEncryptAsset");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:IsEncryptAsset");
			bool o = EncryptMgr.IsEncryptAsset();
			LuaDLL.lua_pushboolean(L, o);
			// Returns 1, the number of values left on the Lua stack for the caller.
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetAliasResPath(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:GetAliasResPath");
			// Exactly one argument is required; any other count raises a Lua error through the
			// catch below.
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:GetAliasResPath");
			string arg0 = ToLua.CheckString(L, 1);
			string o = EncryptMgr.GetAliasResPath(arg0);
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadEncryptFile(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:ReadEncryptFile");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:ReadEncryptFile");
			string arg0 = ToLua.CheckString(L, 1);
			string o = EncryptMgr.ReadEncryptFile(arg0);
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DecryptAgentAssets(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:DecryptAgentAssets");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:DecryptAgentAssets");
			string arg0 = ToLua.CheckString(L, 1);
			string o = EncryptMgr.DecryptAgentAssets(arg0);
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
