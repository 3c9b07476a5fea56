/*
 * Lets Lua read and replace the two delegate fields of a PageViewSimpleDelegate component,
 * NumberOfCellsDel and CellRefreshDel. Because these fields hold C# delegates, Lua first builds
 * one from a Lua function through the registered constructor functions CellRefreshDelegate and
 * NumberOfCellsDelegate, then assigns it through the setter. The getters push the current delegate
 * back to Lua. Each constructor accepts either a bare function or a function followed by a table
 * that becomes its self.
 */
using System;
using LuaInterface;

public class PageViewSimpleDelegateWrap {
	public static void Register(LuaState L) {
		L.BeginClass(typeof(PageViewSimpleDelegate), typeof(UnityEngine.MonoBehaviour));
		L.RegVar("NumberOfCellsDel", get_NumberOfCellsDel, set_NumberOfCellsDel);
		L.RegVar("CellRefreshDel", get_CellRefreshDel, set_CellRefreshDel);
		L.RegFunction("CellRefreshDelegate", PageViewSimpleDelegate_CellRefreshDelegate);
		L.RegFunction("NumberOfCellsDelegate", PageViewSimpleDelegate_NumberOfCellsDelegate);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_NumberOfCellsDel(IntPtr L) {
		object o = null;

		try {
			ToLuaProfile.AddProfileBeginSample("l2c:get PageViewSimpleDelegate.NumberOfCellsDel");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			PageViewSimpleDelegate obj = (PageViewSimpleDelegate)o;
			PageViewSimpleDelegate.NumberOfCellsDelegate ret = obj.NumberOfCellsDel;
			ToLua.Push(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get PageViewSimpleDelegate.NumberOfCellsDel");
			return 1;
		}
		catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index NumberOfCellsDel on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_CellRefreshDel(IntPtr L) {
		object o = null;

		try {
			ToLuaProfile.AddProfileBeginSample("l2c:get PageViewSimpleDelegate.CellRefreshDel");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			PageViewSimpleDelegate obj = (PageViewSimpleDelegate)o;
			PageViewSimpleDelegate.CellRefreshDelegate ret = obj.CellRefreshDel;
			ToLua.Push(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get PageViewSimpleDelegate.CellRefreshDel");
			return 1;
		}
		catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index CellRefreshDel on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_NumberOfCellsDel(IntPtr L) {
		object o = null;

		try {
			ToLuaProfile.AddProfileBeginSample("l2c:set PageViewSimpleDelegate NumberOfCellsDel");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			PageViewSimpleDelegate obj = (PageViewSimpleDelegate)o;
			// CheckDelegate requires argument 2 to convert to NumberOfCellsDelegate. The
			// assignment replaces any earlier delegate rather than adding to it.
			PageViewSimpleDelegate.NumberOfCellsDelegate arg0 = (PageViewSimpleDelegate.NumberOfCellsDelegate)ToLua.CheckDelegate<PageViewSimpleDelegate.NumberOfCellsDelegate>(L, 2);
			obj.NumberOfCellsDel = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set PageViewSimpleDelegate NumberOfCellsDel");
			return 0;
		}
		catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index NumberOfCellsDel on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_CellRefreshDel(IntPtr L) {
		object o = null;

		try {
			ToLuaProfile.AddProfileBeginSample("l2c:set PageViewSimpleDelegate CellRefreshDel");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			PageViewSimpleDelegate obj = (PageViewSimpleDelegate)o;
			// The same rule applies to CellRefreshDel: the new delegate replaces the old one, so
			// repeated assignment cannot chain two Lua handlers.
			PageViewSimpleDelegate.CellRefreshDelegate arg0 = (PageViewSimpleDelegate.CellRefreshDelegate)ToLua.CheckDelegate<PageViewSimpleDelegate.CellRefreshDelegate>(L, 2);
			obj.CellRefreshDel = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set PageViewSimpleDelegate CellRefreshDel");
			return 0;
		}
		catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index CellRefreshDel on a nil value");
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PageViewSimpleDelegate_CellRefreshDelegate(IntPtr L) {
		try {
			ToLuaProfile.AddProfileBeginSample("l2c:PageViewSimpleDelegate_CellRefreshDelegate");
			// The argument count picks the overload. One value means an unbound function; any
			// other count is read as a function plus a self table.
			int count = LuaDLL.lua_gettop(L);

			// For example, PageViewSimpleDelegate.CellRefreshDelegate(fn) builds a delegate around
			// fn alone.
			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				Delegate arg0 = DelegateTraits<PageViewSimpleDelegate.CellRefreshDelegate>.Create(func);
				ToLua.Push(L, arg0);
			}
			else
			{
				// With two or more arguments, index 2 must be a table, and it is bound as the
				// function's self, as with obj:method. Arguments after index 2 are never read.
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);
				Delegate d = DelegateTraits<PageViewSimpleDelegate.CellRefreshDelegate>.Create(func, self);
				ToLua.Push(L, d);
			}
			ToLuaProfile.AddProfileEndSample("l2c:PageViewSimpleDelegate_CellRefreshDelegate");
			// Both branches leave exactly one result, the new delegate, which Lua can pass to a
			// setter such as CellRefreshDel.
			return 1;
		}
		catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PageViewSimpleDelegate_NumberOfCellsDelegate(IntPtr L) {
		try {
			ToLuaProfile.AddProfileBeginSample("l2c:PageViewSimpleDelegate_NumberOfCellsDelegate");
			// Follows the same overload rule as CellRefreshDelegate: a lone function, or a
			// function followed by its self table.
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				Delegate arg0 = DelegateTraits<PageViewSimpleDelegate.NumberOfCellsDelegate>.Create(func);
				ToLua.Push(L, arg0);
			}
			else
			{
				// A call with zero arguments also lands in this branch and fails in
				// CheckLuaFunction, because index 1 holds no function.
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);
				Delegate d = DelegateTraits<PageViewSimpleDelegate.NumberOfCellsDelegate>.Create(func, self);
				ToLua.Push(L, d);
			}
			ToLuaProfile.AddProfileEndSample("l2c:PageViewSimpleDelegate_NumberOfCellsDelegate");
			return 1;
		}
		catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
