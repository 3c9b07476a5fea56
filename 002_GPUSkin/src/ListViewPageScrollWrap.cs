/*
 * Lets Lua drive a paged scroll component. Lua can jump to a page through two separate methods,
 * read the current page, set the page count, pass drag start and end events through, and subscribe
 * to the page-jump event. Each method wrapper takes the component from slot 1, rejects a null one,
 * converts the remaining argument and forwards the call. Exceptions become Lua errors. The event
 * is split in two: the getter hands out an EventObject, and the setter applies the += or -= that
 * Lua performs on it.
 */
using System;
using UnityEngine;
using LuaInterface;

public class ListViewPageScrollWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(ListViewPageScroll), typeof(MonoBehaviour), null);
		L.RegFunction("JumpToPage", JumpToPage);
		L.RegFunction("GetNowPage", GetNowPage);
		L.RegFunction("SetPageCount", SetPageCount);
		L.RegFunction("JumpToPageImmidate", JumpToPageImmidate);
		L.RegFunction("OnBeginDrag", OnBeginDrag);
		L.RegFunction("OnEndDrag", OnEndDrag);
		L.RegVar("JumpToPageEvent", get_JumpToPageEvent, set_JumpToPageEvent);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int JumpToPage(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:JumpToPage");
			// The count includes the component, so calls use colon syntax, as in
			// scroll:JumpToPage(2). The page number is truncated to int before it is forwarded.
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:JumpToPage");
			ListViewPageScroll obj = (ListViewPageScroll)ToLua.CheckObject(L, 1, 355093405);
			ToLua.IsNull(obj);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.JumpToPage(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetNowPage(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:GetNowPage");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:GetNowPage");
			ListViewPageScroll obj = (ListViewPageScroll)ToLua.CheckObject(L, 1, 355093405);
			ToLua.IsNull(obj);
			int o = obj.GetNowPage();
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetPageCount(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetPageCount");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:SetPageCount");
			ListViewPageScroll obj = (ListViewPageScroll)ToLua.CheckObject(L, 1, 355093405);
			ToLua.IsNull(obj);
			// The count is truncated to int and passed on with no check here, so a 0 or negative
			// count reaches the component unchanged.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.SetPageCount(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int JumpToPageImmidate(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:JumpToPageImmidate");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:JumpToPageImmidate");
			ListViewPageScroll obj = (ListViewPageScroll)ToLua.CheckObject(L, 1, 355093405);
			ToLua.IsNull(obj);
			// Takes the same page argument as JumpToPage and differs only in which component
			// method it calls.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.JumpToPageImmidate(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnBeginDrag(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:OnBeginDrag");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:OnBeginDrag");
			ListViewPageScroll obj = (ListViewPageScroll)ToLua.CheckObject(L, 1, 355093405);
			ToLua.IsNull(obj);
			// The second argument must convert to a PointerEventData. CheckObject raises a Lua
			// error for anything else.
			UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
			obj.OnBeginDrag(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnEndDrag(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:OnEndDrag");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:OnEndDrag");
			ListViewPageScroll obj = (ListViewPageScroll)ToLua.CheckObject(L, 1, 355093405);
			ToLua.IsNull(obj);
			UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
			obj.OnEndDrag(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_JumpToPageEvent(IntPtr L)
	{
		ToLuaProfile.AddProfileBeginSample("l2c:getevent JumpToPageEvent");
		// The getter never reads the component. It returns a fresh EventObject typed for
		// System.Action to serve as the operand for += and -=, so Lua cannot read the current
		// subscribers through it.
		ToLua.Push(L, new EventObject(typeof(System.Action)));
		ToLuaProfile.AddProfileEndSample("l2c:getevent JumpToPageEvent");
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_JumpToPageEvent(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:setevent JumpToPageEvent");
			ListViewPageScroll obj = (ListViewPageScroll)ToLua.CheckObject(L, 1, 355093405);
			EventObject op = null;

			// Only a userdata EventObject is accepted. Assigning a plain function falls to the
			// else branch and raises the error.
			if (LuaDLL.lua_isuserdata(L, 2) != 0)
			{
				op = (EventObject)ToLua.ToObject(L, 2);
				ToLua.IsNull(op);
			}
			else
			{
				// The profiling sample is closed before this early return so that begin and end
				// calls stay paired.
				ToLuaProfile.AddProfileEndSample("l2c:setevent JumpToPageEvent");
				return LuaDLL.luaL_throw(L, "The event 'ListViewPageScroll.JumpToPageEvent' can only appear on the left hand side of += or -= when used outside of the type 'ListViewPageScroll'");
			}

			// Add subscribes the carried delegate and Sub unsubscribes it, after a cast to
			// System.Action. An EventObject with any other op changes nothing and still returns
			// normally.
			if (op.op == EventOp.Add)
			{
				System.Action ev = (System.Action)op.func;
				obj.JumpToPageEvent += ev;
			}
			else if (op.op == EventOp.Sub)
			{
				System.Action ev = (System.Action)op.func;
				obj.JumpToPageEvent -= ev;
			}

			ToLuaProfile.AddProfileEndSample("l2c:setevent JumpToPageEvent");
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
