/*
 * Exposes EnhancedScrollerCellView to Lua as a MonoBehaviour subclass with two read-write
 * properties, cellIndex and active. Lua code that fills a scroller's cells can read and set them.
 * Each accessor reads the cell from slot 1 and casts it, and each setter also converts slot 2.
 * Getters push one value and return 1, and setters return 0. A null or mistyped cell throws inside
 * the try and becomes a Lua error carrying a nil-index message.
 */
using System;
using LuaInterface;

public class EnhancedUI_EnhancedScroller_EnhancedScrollerCellViewWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(EnhancedUI.EnhancedScroller.EnhancedScrollerCellView), typeof(UnityEngine.MonoBehaviour));
		L.RegVar("cellIndex", new LuaCSFunction(get_cellIndex), new LuaCSFunction(set_cellIndex));
		L.RegVar("active", new LuaCSFunction(get_active), new LuaCSFunction(set_active));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_cellIndex(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get EnhancedUI.EnhancedScroller.EnhancedScrollerCellView.cellIndex");
			o = ToLua.ToObject(L, 1);;
			ToLua.IsNull(o);
			// Pushed with lua_pushinteger, so Lua receives an integer value rather than a float.
			int ret = ((EnhancedUI.EnhancedScroller.EnhancedScrollerCellView)o).cellIndex;
			LuaDLL.lua_pushinteger(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get EnhancedUI.EnhancedScroller.EnhancedScrollerCellView.cellIndex");
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index cellIndex on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_active(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get EnhancedUI.EnhancedScroller.EnhancedScrollerCellView.active");
			o = ToLua.ToObject(L, 1);;
			ToLua.IsNull(o);
			bool ret = ((EnhancedUI.EnhancedScroller.EnhancedScrollerCellView)o).active;
			LuaDLL.lua_pushboolean(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get EnhancedUI.EnhancedScroller.EnhancedScrollerCellView.active");
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index active on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_cellIndex(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set EnhancedUI.EnhancedScroller.EnhancedScrollerCellView cellIndex");
			o = ToLua.ToObject(L, 1);;
			ToLua.IsNull(o);
			EnhancedUI.EnhancedScroller.EnhancedScrollerCellView obj = (EnhancedUI.EnhancedScroller.EnhancedScrollerCellView)o;
			// The double is truncated toward zero, so 4.9 stores 4 and -0.5 stores 0.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.cellIndex = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set EnhancedUI.EnhancedScroller.EnhancedScrollerCellView cellIndex");
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index cellIndex on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_active(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set EnhancedUI.EnhancedScroller.EnhancedScrollerCellView active");
			o = ToLua.ToObject(L, 1);;
			ToLua.IsNull(o);
			EnhancedUI.EnhancedScroller.EnhancedScrollerCellView obj = (EnhancedUI.EnhancedScroller.EnhancedScrollerCellView)o;
			// luaL_checkboolean requires a Lua boolean at slot 2, so passing 1 or a string raises
			// an error rather than being read as true.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.active = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set EnhancedUI.EnhancedScroller.EnhancedScrollerCellView active");
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index active on a nil value");
		}
	}
}
