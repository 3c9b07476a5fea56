/*
 * Exposes the ListViewSimpleDelegate component to Lua through tolua. Register builds the Lua class
 * table and binds three instance methods, four property get/set pairs and three delegate-type
 * factories to the static callbacks below. Each callback reads its arguments from the Lua stack,
 * with self at index 1. It then calls the component, pushes any result and returns how many values
 * it pushed. Exceptions become Lua errors. The factories turn a Lua function into a delegate of
 * the type the matching *Del setter accepts, which is how Lua code can fill those fields.
 */
using System;
using UnityEngine;
using LuaInterface;

public class ListViewSimpleDelegateWrap
{
	/// <summary>
	/// Passing MonoBehaviour as the base lets lookups that miss on this class fall through to the
	/// base class's registered members. Every name registered between BeginClass and EndClass
	/// becomes a key on the Lua class table.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(ListViewSimpleDelegate), typeof(MonoBehaviour));
		L.RegFunction("GetNumberOfCells", GetNumberOfCells);
		L.RegFunction("GetCellViewSize", GetCellViewSize);
		L.RegFunction("CreateCell", CreateCell);
		// Each RegVar pairs a getter and a setter, so Lua field reads and writes on an instance
		// are routed through the get_ and set_ callbacks below.
		L.RegVar("CellPrefab", get_CellPrefab, set_CellPrefab);
		L.RegVar("NumberOfCellsDel", get_NumberOfCellsDel, set_NumberOfCellsDel);
		L.RegVar("CellSizeDel", get_CellSizeDel, set_CellSizeDel);
		L.RegVar("CellRefreshDel", get_CellRefreshDel, set_CellRefreshDel);
		// The delegate factories are registered under the nested delegate type names. Lua can call
		// ListViewSimpleDelegate.CellSizeDelegate(fn) and pass the result to the CellSizeDel
		// setter.
		L.RegFunction("CellRefreshDelegate", ListViewSimpleDelegate_CellRefreshDelegate);
		L.RegFunction("CellSizeDelegate", ListViewSimpleDelegate_CellSizeDelegate);
		L.RegFunction("NumberOfCellsDelegate", ListViewSimpleDelegate_NumberOfCellsDelegate);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetNumberOfCells(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:GetNumberOfCells");
			// Exactly two stack slots are required: the instance (self of a colon call) and the
			// scroller. Any other count raises a Lua error before the component is touched.
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:GetNumberOfCells");
			ListViewSimpleDelegate obj = (ListViewSimpleDelegate)ToLua.CheckObject(L, 1, typeof(ListViewSimpleDelegate));
			ToLua.IsNull(obj);
			EnhancedUI.EnhancedScroller.EnhancedScroller arg0 = (EnhancedUI.EnhancedScroller.EnhancedScroller)ToLua.CheckObject<EnhancedUI.EnhancedScroller.EnhancedScroller>(L, 2);
			// The int result is pushed as a Lua integer, and returning 1 tells Lua that one result
			// is on the stack.
			int o = obj.GetNumberOfCells(arg0);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			// Exceptions from the argument checks or from the component are turned into a Lua
			// error instead of unwinding through the native call boundary.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetCellViewSize(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:GetCellViewSize");
			ToLua.CheckArgsCount(L, 3);
			ToLuaProfile.AddProfileEndSample("l2c:GetCellViewSize");
			ListViewSimpleDelegate obj = (ListViewSimpleDelegate)ToLua.CheckObject(L, 1, typeof(ListViewSimpleDelegate));
			ToLua.IsNull(obj);
			EnhancedUI.EnhancedScroller.EnhancedScroller arg0 = (EnhancedUI.EnhancedScroller.EnhancedScroller)ToLua.CheckObject<EnhancedUI.EnhancedScroller.EnhancedScroller>(L, 2);
			// The Lua number is read as a double and truncated toward zero by the cast, so a cell
			// index of 2.7 arrives as 2 and -1.5 arrives as -1.
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
			float o = obj.GetCellViewSize(arg0, arg1);
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CreateCell(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:CreateCell");
			// Only self is expected; the newly created cell is handed back to Lua with PushSealed.
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:CreateCell");
			ListViewSimpleDelegate obj = (ListViewSimpleDelegate)ToLua.CheckObject(L, 1, typeof(ListViewSimpleDelegate));
			ToLua.IsNull(obj);
			ListViewCell o = obj.CreateCell();
			ToLua.PushSealed(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_CellPrefab(IntPtr L)
	{
		// o is declared outside the try so the catch can pass the receiver, which may be null, to
		// toluaL_exception together with the nil-index message.
		object o = null;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get ListViewSimpleDelegate.CellPrefab");
			// Getters fetch self without a type check. If the value is not a
			// ListViewSimpleDelegate, the cast throws and the catch reports it as a Lua error.
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			ListViewSimpleDelegate obj = (ListViewSimpleDelegate)o;
			ListViewCell ret = obj.CellPrefab;
			ToLua.PushSealed(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get ListViewSimpleDelegate.CellPrefab");
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index CellPrefab on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_NumberOfCellsDel(IntPtr L)
	{
		object o = null;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get ListViewSimpleDelegate.NumberOfCellsDel");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			ListViewSimpleDelegate obj = (ListViewSimpleDelegate)o;
			ListViewSimpleDelegate.NumberOfCellsDelegate ret = obj.NumberOfCellsDel;
			ToLua.Push(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get ListViewSimpleDelegate.NumberOfCellsDel");
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index NumberOfCellsDel on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_CellSizeDel(IntPtr L)
	{
		object o = null;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get ListViewSimpleDelegate.CellSizeDel");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			ListViewSimpleDelegate obj = (ListViewSimpleDelegate)o;
			ListViewSimpleDelegate.CellSizeDelegate ret = obj.CellSizeDel;
			ToLua.Push(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get ListViewSimpleDelegate.CellSizeDel");
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index CellSizeDel on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_CellRefreshDel(IntPtr L)
	{
		object o = null;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get ListViewSimpleDelegate.CellRefreshDel");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			ListViewSimpleDelegate obj = (ListViewSimpleDelegate)o;
			ListViewSimpleDelegate.CellRefreshDelegate ret = obj.CellRefreshDel;
			ToLua.Push(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get ListViewSimpleDelegate.CellRefreshDel");
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index CellRefreshDel on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_CellPrefab(IntPtr L)
	{
		object o = null;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set ListViewSimpleDelegate CellPrefab");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			ListViewSimpleDelegate obj = (ListViewSimpleDelegate)o;
			// Index 2 is type-checked against ListViewCell before the assignment, so a mistyped
			// value raises an error and leaves CellPrefab unchanged.
			ListViewCell arg0 = (ListViewCell)ToLua.CheckObject(L, 2, typeof(ListViewCell));
			obj.CellPrefab = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set ListViewSimpleDelegate CellPrefab");
			// Setters push nothing, so they report zero results.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index CellPrefab on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_NumberOfCellsDel(IntPtr L)
	{
		object o = null;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set ListViewSimpleDelegate NumberOfCellsDel");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			ListViewSimpleDelegate obj = (ListViewSimpleDelegate)o;
			// The Lua value at index 2 is converted to the delegate type. It replaces whatever
			// delegate the field held, because it is assigned rather than combined.
			ListViewSimpleDelegate.NumberOfCellsDelegate arg0 = (ListViewSimpleDelegate.NumberOfCellsDelegate)ToLua.CheckDelegate<ListViewSimpleDelegate.NumberOfCellsDelegate>(L, 2);
			obj.NumberOfCellsDel = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set ListViewSimpleDelegate NumberOfCellsDel");
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index NumberOfCellsDel on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_CellSizeDel(IntPtr L)
	{
		object o = null;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set ListViewSimpleDelegate CellSizeDel");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			ListViewSimpleDelegate obj = (ListViewSimpleDelegate)o;
			ListViewSimpleDelegate.CellSizeDelegate arg0 = (ListViewSimpleDelegate.CellSizeDelegate)ToLua.CheckDelegate<ListViewSimpleDelegate.CellSizeDelegate>(L, 2);
			obj.CellSizeDel = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set ListViewSimpleDelegate CellSizeDel");
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index CellSizeDel on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_CellRefreshDel(IntPtr L)
	{
		object o = null;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set ListViewSimpleDelegate CellRefreshDel");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			ListViewSimpleDelegate obj = (ListViewSimpleDelegate)o;
			ListViewSimpleDelegate.CellRefreshDelegate arg0 = (ListViewSimpleDelegate.CellRefreshDelegate)ToLua.CheckDelegate<ListViewSimpleDelegate.CellRefreshDelegate>(L, 2);
			obj.CellRefreshDel = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set ListViewSimpleDelegate CellRefreshDel");
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index CellRefreshDel on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ListViewSimpleDelegate_CellRefreshDelegate(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:ListViewSimpleDelegate_CellRefreshDelegate");
			// The argument count selects the binding. One argument wraps a bare Lua function. Any
			// other count requires a table at index 2, which is bound as self when the delegate
			// runs. Arguments past the second are ignored.
			int count = LuaDLL.lua_gettop(L);
			LuaFunction func = ToLua.CheckLuaFunction(L, 1);

			if (count == 1)
			{
				Delegate arg0 = DelegateTraits<ListViewSimpleDelegate.CellRefreshDelegate>.Create(func);
				ToLua.Push(L, arg0);
			}
			else
			{
				LuaTable self = ToLua.CheckLuaTable(L, 2);
				Delegate arg0 = DelegateTraits<ListViewSimpleDelegate.CellRefreshDelegate>.Create(func, self);
				ToLua.Push(L, arg0);
			}

			ToLuaProfile.AddProfileEndSample("l2c:ListViewSimpleDelegate_CellRefreshDelegate");
			// Both branches push exactly one value, the new delegate, so the result count is
			// always 1 on success.
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ListViewSimpleDelegate_CellSizeDelegate(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:ListViewSimpleDelegate_CellSizeDelegate");
			// This follows the same arity rule as the CellRefreshDelegate factory: a function
			// alone, or a function plus a self table at index 2.
			int count = LuaDLL.lua_gettop(L);
			LuaFunction func = ToLua.CheckLuaFunction(L, 1);

			if (count == 1)
			{
				Delegate arg0 = DelegateTraits<ListViewSimpleDelegate.CellSizeDelegate>.Create(func);
				ToLua.Push(L, arg0);
			}
			else
			{
				LuaTable self = ToLua.CheckLuaTable(L, 2);
				Delegate arg0 = DelegateTraits<ListViewSimpleDelegate.CellSizeDelegate>.Create(func, self);
				ToLua.Push(L, arg0);
			}

			ToLuaProfile.AddProfileEndSample("l2c:ListViewSimpleDelegate_CellSizeDelegate");
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ListViewSimpleDelegate_NumberOfCellsDelegate(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:ListViewSimpleDelegate_NumberOfCellsDelegate");
			// This follows the same arity rule as the other two factories: a count of 1 gives an
			// unbound delegate, and otherwise index 2 must be a table.
			int count = LuaDLL.lua_gettop(L);
			LuaFunction func = ToLua.CheckLuaFunction(L, 1);

			if (count == 1)
			{
				Delegate arg0 = DelegateTraits<ListViewSimpleDelegate.NumberOfCellsDelegate>.Create(func);
				ToLua.Push(L, arg0);
			}
			else
			{
				LuaTable self = ToLua.CheckLuaTable(L, 2);
				Delegate arg0 = DelegateTraits<ListViewSimpleDelegate.NumberOfCellsDelegate>.Create(func, self);
				ToLua.Push(L, arg0);
			}

			ToLuaProfile.AddProfileEndSample("l2c:ListViewSimpleDelegate_NumberOfCellsDelegate");
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
