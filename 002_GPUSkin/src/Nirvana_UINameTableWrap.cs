/*
 * Exposes Nirvana.UINameTable to Lua. The component's Add and Lookup tie string names to
 * GameObjects. Scripts add entries with Add, which reports success as a boolean, count entries
 * with GetCount, fetch one by index either as a BindPair value or as two separate results, and
 * read the Lookup dictionary. Each method callback type-checks the component in slot 1 before
 * calling it. Lookup has no setter, so scripts cannot replace the dictionary.
 */
using System;
using Object = UnityEngine.Object;


public class Nirvana_UINameTableWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(Nirvana.UINameTable), typeof(UnityEngine.MonoBehaviour));
		L.RegFunction("Add", Add);
		L.RegFunction("GetCount", GetCount);
		L.RegFunction("GetBindPair", GetBindPair);
		L.RegFunction("GetBindPair2", GetBindPair2);
		L.RegVar("Lookup", get_Lookup, null);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Add(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:Add");
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			ToLuaProfile.AddProfileEndSample("l2c:Add");
			Nirvana.UINameTable obj = (Nirvana.UINameTable)LuaInterface.ToLua.CheckObject(L, 1, typeof(Nirvana.UINameTable));
			LuaInterface.ToLua.IsNull(obj);
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			UnityEngine.GameObject arg1 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 3, typeof(UnityEngine.GameObject));
			// Add's bool is returned to Lua unchanged as the single result.
			bool o = obj.Add(arg0, arg1);
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetCount(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:GetCount");
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:GetCount");
			Nirvana.UINameTable obj = (Nirvana.UINameTable)LuaInterface.ToLua.CheckObject(L, 1, typeof(Nirvana.UINameTable));
			LuaInterface.ToLua.IsNull(obj);
			int o = obj.GetCount();
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetBindPair(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:GetBindPair");
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:GetBindPair");
			Nirvana.UINameTable obj = (Nirvana.UINameTable)LuaInterface.ToLua.CheckObject(L, 1, typeof(Nirvana.UINameTable));
			LuaInterface.ToLua.IsNull(obj);
			// The Lua number is truncated, so an index of 2.5 requests entry 2.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			Nirvana.UINameTable.BindPair o = obj.GetBindPair(arg0);
			// The BindPair is pushed with PushValue; scripts then read its Widget through
			// Nirvana_UINameTable_BindPairWrap.
			LuaInterface.ToLua.PushValue(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetBindPair2(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:GetBindPair2");
			// The count of 4 covers the receiver, the index and two slots that stand for the out
			// parameters. Those two slots are never read, but a call with fewer arguments is
			// rejected.
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			Nirvana.UINameTable obj = (Nirvana.UINameTable)LuaInterface.ToLua.CheckObject(L, 1, typeof(Nirvana.UINameTable));
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			string arg1;
			UnityEngine.GameObject arg2;
			ToLuaProfile.AddProfileEndSample("l2c:GetBindPair2");
			LuaInterface.ToLua.IsNull(obj);
			// GetBindPair2 fills both out parameters, which are pushed as two results: the name
			// string first, then the GameObject, matching the return of 2.
			obj.GetBindPair2(arg0, out arg1, out arg2);
			LuaInterface.LuaDLL.lua_pushstring(L, arg1);
			LuaInterface.ToLua.PushSealed(L, arg2);
			return 2;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_Lookup(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get Nirvana.UINameTable.Lookup");
			// ToObject does no type check; a non-table object fails at the cast, and a nil
			// receiver yields "attempt to index Lookup on a nil value" from the catch.
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			System.Collections.Generic.Dictionary<string,UnityEngine.GameObject> ret = ((Nirvana.UINameTable)o).Lookup;
			LuaInterface.ToLua.PushSealed(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get Nirvana.UINameTable.Lookup");
			return 1;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index Lookup on a nil value");
		}
	}
}
