/*
 * Lets Lua ask a ListViewDelegate how many cells an EnhancedScroller holds and how large one cell
 * is. Both wrappers take the delegate from slot 1 and the scroller from slot 2, call straight
 * through and push the result. Any exception becomes a Lua error.
 */
using System;
using LuaInterface;

public class ListViewDelegateWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(ListViewDelegate), typeof(System.Object), null);
		L.RegFunction("GetNumberOfCells", GetNumberOfCells);
		L.RegFunction("GetCellViewSize", GetCellViewSize);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetNumberOfCells(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:GetNumberOfCells");
			// The two arguments are the delegate and the scroller, as in
			// delegate:GetNumberOfCells(scroller).
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:GetNumberOfCells");
			ListViewDelegate obj = (ListViewDelegate)ToLua.CheckObject(L, 1, 870105052);
			ToLua.IsNull(obj);
			EnhancedUI.EnhancedScroller.EnhancedScroller arg0 = (EnhancedUI.EnhancedScroller.EnhancedScroller)ToLua.CheckObject<EnhancedUI.EnhancedScroller.EnhancedScroller>(L, 2);
			int o = obj.GetNumberOfCells(arg0);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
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
			ListViewDelegate obj = (ListViewDelegate)ToLua.CheckObject(L, 1, 870105052);
			ToLua.IsNull(obj);
			EnhancedUI.EnhancedScroller.EnhancedScroller arg0 = (EnhancedUI.EnhancedScroller.EnhancedScroller)ToLua.CheckObject<EnhancedUI.EnhancedScroller.EnhancedScroller>(L, 2);
			// The cell index is truncated to int, so 4.9 asks for cell 4. The size comes back as a
			// float pushed as a Lua number.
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
}
