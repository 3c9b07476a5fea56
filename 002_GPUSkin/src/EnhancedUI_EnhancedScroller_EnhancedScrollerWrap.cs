/*
 * Exposes the EnhancedScroller component to Lua scripts through ToLua, using static callbacks that
 * Register installs into a class table. Each callback receives the raw Lua state and finds the
 * scroller instance at stack slot 1. It reads any further arguments from slot 2 onward, calls the
 * matching C# member, and returns how many values it pushed back to Lua. Method wrappers choose an
 * overload purely from the number of values on the stack, while each property getter or setter
 * touches exactly one member. C# exceptions raised while reading arguments or running the member
 * are caught and passed to LuaDLL.toluaL_exception, so errors surface on the Lua side.
 */
using System;
using LuaInterface;

public class EnhancedUI_EnhancedScroller_EnhancedScrollerWrap
{
	/// <summary>
	/// Declares the class with UnityEngine.MonoBehaviour as its base type. Every RegFunction and
	/// RegVar call between BeginClass and EndClass attaches its name to that class, so EndClass has
	/// to stay after the last registration and Register must run before any Lua code uses these
	/// names.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(EnhancedUI.EnhancedScroller.EnhancedScroller), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("ReloadData", ReloadData);
		L.RegFunction("RefreshActiveCellViews", RefreshActiveCellViews);
		L.RegFunction("RefreshAndReloadActiveCellViews", RefreshAndReloadActiveCellViews);
		L.RegFunction("ClearAll", ClearAll);
		L.RegFunction("JumpToDataIndex", JumpToDataIndex);
		L.RegFunction("JumpToDataIndexForce", JumpToDataIndexForce);
		L.RegFunction("Snap", Snap);
		// RegVar pairs a Lua-visible field name with a getter callback and a setter callback. Each
		// property below is reached from Lua as scroller.name for reads and scroller.name = value
		// for writes.
		L.RegVar("spacing", get_spacing, set_spacing);
		L.RegVar("padding", get_padding, set_padding);
		L.RegVar("snapTweenType", get_snapTweenType, set_snapTweenType);
		L.RegVar("cellViewVisibilityChanged", get_cellViewVisibilityChanged, set_cellViewVisibilityChanged);
		L.RegVar("scrollerScrollingChanged", get_scrollerScrollingChanged, set_scrollerScrollingChanged);
		L.RegVar("scrollerEndScrolled", get_scrollerEndScrolled, set_scrollerEndScrolled);
		L.RegVar("snapJumpToCenterScrolled", get_snapJumpToCenterScrolled, set_snapJumpToCenterScrolled);
		L.RegVar("pivot", get_pivot, set_pivot);
		L.RegVar("Velocity", get_Velocity, set_Velocity);
		// EndCellViewIndex and ScrollRect are registered with a null setter, so Lua code can read
		// them but has no callback through which to assign them.
		L.RegVar("EndCellViewIndex", get_EndCellViewIndex, null);
		L.RegVar("ScrollRect", get_ScrollRect, null);
		L.EndClass();
	}
	/// <summary>
	/// MonoPInvokeCallback marks the static method as a native callback of delegate type
	/// LuaCSFunction, which ahead-of-time compiled platforms need before it can be handed to the
	/// Lua runtime. The returned int is the number of results pushed, and ReloadData pushes none.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int ReloadData(System.IntPtr L)
	{
		try
		{
			// lua_gettop counts every value on the stack, including the scroller itself. A Lua
			// call scroller:ReloadData(0.5) leaves two values, so count is 2 and the second branch
			// runs with arg0 = 0.5f. scroller:ReloadData() leaves one value and reaches the
			// parameterless overload.
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				// CheckObject verifies that slot 1 holds an EnhancedScroller before the cast. A
				// Lua call written with a dot instead of a colon puts the first explicit argument
				// in slot 1 instead of the scroller.
				EnhancedUI.EnhancedScroller.EnhancedScroller obj = (EnhancedUI.EnhancedScroller.EnhancedScroller)ToLua.CheckObject<EnhancedUI.EnhancedScroller.EnhancedScroller>(L, 1);
				ToLua.IsNull(obj);
				obj.ReloadData();
				return 0;
			}
			else if (count == 2)
			{
				EnhancedUI.EnhancedScroller.EnhancedScroller obj = (EnhancedUI.EnhancedScroller.EnhancedScroller)ToLua.CheckObject<EnhancedUI.EnhancedScroller.EnhancedScroller>(L, 1);
				ToLua.IsNull(obj);
				// luaL_checknumber requires a number in slot 2 and returns a double. The cast
				// narrows it to float, so precision beyond float is dropped before ReloadData sees
				// it.
				float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
				obj.ReloadData(arg0);
				return 0;
			}
			else
			{
				// Any other count, for example three values or an empty stack, matches neither
				// overload and raises a Lua error naming the method.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: EnhancedUI.EnhancedScroller.EnhancedScroller.ReloadData");
			}
		}
		catch (Exception e)
		{
			// Converts any exception thrown by argument reading or by ReloadData itself into a Lua
			// error for the calling script.
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int RefreshActiveCellViews(System.IntPtr L)
	{
		try
		{
			// Only CheckArgsCount sits between the begin and end profiler samples, so the recorded
			// sample covers the argument check and not the RefreshActiveCellViews call.
			ToLuaProfile.AddProfileBeginSample("l2c:RefreshActiveCellViews");
			// Requires exactly one stack value, the scroller itself. A Lua call passing any extra
			// argument is rejected before the component is touched.
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:RefreshActiveCellViews");
			EnhancedUI.EnhancedScroller.EnhancedScroller obj = (EnhancedUI.EnhancedScroller.EnhancedScroller)ToLua.CheckObject<EnhancedUI.EnhancedScroller.EnhancedScroller>(L, 1);
			ToLua.IsNull(obj);
			obj.RefreshActiveCellViews();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int RefreshAndReloadActiveCellViews(System.IntPtr L)
	{
		try
		{
			// Count 2 selects the overload taking only the boolean, and count 3 also passes a
			// float. A call with the scroller alone (count 1) has no overload and falls to the
			// error branch.
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				EnhancedUI.EnhancedScroller.EnhancedScroller obj = (EnhancedUI.EnhancedScroller.EnhancedScroller)ToLua.CheckObject<EnhancedUI.EnhancedScroller.EnhancedScroller>(L, 1);
				ToLua.IsNull(obj);
				// The boolean must occupy slot 2, ahead of the optional float in slot 3, matching
				// the C# parameter order. Arguments are matched by position only.
				bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
				obj.RefreshAndReloadActiveCellViews(arg0);
				return 0;
			}
			else if (count == 3)
			{
				EnhancedUI.EnhancedScroller.EnhancedScroller obj = (EnhancedUI.EnhancedScroller.EnhancedScroller)ToLua.CheckObject<EnhancedUI.EnhancedScroller.EnhancedScroller>(L, 1);
				ToLua.IsNull(obj);
				bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
				// The trailing number is narrowed from double to float in the same way as
				// ReloadData's argument.
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				obj.RefreshAndReloadActiveCellViews(arg0, arg1);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: EnhancedUI.EnhancedScroller.EnhancedScroller.RefreshAndReloadActiveCellViews");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int ClearAll(System.IntPtr L)
	{
		try
		{
			// Same profiling and argument-count pattern as RefreshActiveCellViews: only the count
			// check falls between the two samples.
			ToLuaProfile.AddProfileBeginSample("l2c:ClearAll");
			// ClearAll takes no arguments, so anything beyond the scroller in slot 1 is an error.
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:ClearAll");
			EnhancedUI.EnhancedScroller.EnhancedScroller obj = (EnhancedUI.EnhancedScroller.EnhancedScroller)ToLua.CheckObject<EnhancedUI.EnhancedScroller.EnhancedScroller>(L, 1);
			ToLua.IsNull(obj);
			obj.ClearAll();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int JumpToDataIndex(System.IntPtr L)
	{
		try
		{
			// Counts 2 through 9 select overloads taking 1 to 8 arguments. Each branch reads one
			// slot more than the previous one, in fixed order: index, float, float, boolean,
			// TweenType, float, Action, boolean. Lua callers can therefore leave out only trailing
			// arguments, never one in the middle.
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				EnhancedUI.EnhancedScroller.EnhancedScroller obj = (EnhancedUI.EnhancedScroller.EnhancedScroller)ToLua.CheckObject<EnhancedUI.EnhancedScroller.EnhancedScroller>(L, 1);
				ToLua.IsNull(obj);
				// The data index arrives as a Lua number and the cast to int truncates toward
				// zero, so 3.7 becomes 3 and -0.5 becomes 0.
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				obj.JumpToDataIndex(arg0);
				return 0;
			}
			else if (count == 3)
			{
				EnhancedUI.EnhancedScroller.EnhancedScroller obj = (EnhancedUI.EnhancedScroller.EnhancedScroller)ToLua.CheckObject<EnhancedUI.EnhancedScroller.EnhancedScroller>(L, 1);
				ToLua.IsNull(obj);
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				// The second Lua argument, in slot 3, is converted to float the same way as the
				// index's neighbours in longer calls; its meaning is defined by the C# overload,
				// not here.
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				obj.JumpToDataIndex(arg0, arg1);
				return 0;
			}
			else if (count == 4)
			{
				EnhancedUI.EnhancedScroller.EnhancedScroller obj = (EnhancedUI.EnhancedScroller.EnhancedScroller)ToLua.CheckObject<EnhancedUI.EnhancedScroller.EnhancedScroller>(L, 1);
				ToLua.IsNull(obj);
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
				obj.JumpToDataIndex(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 5)
			{
				EnhancedUI.EnhancedScroller.EnhancedScroller obj = (EnhancedUI.EnhancedScroller.EnhancedScroller)ToLua.CheckObject<EnhancedUI.EnhancedScroller.EnhancedScroller>(L, 1);
				ToLua.IsNull(obj);
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
				// Slot 5 must be a boolean. With count 5 it is the last value read, and the
				// overload receives four arguments.
				bool arg3 = LuaDLL.luaL_checkboolean(L, 5);
				obj.JumpToDataIndex(arg0, arg1, arg2, arg3);
				return 0;
			}
			else if (count == 6)
			{
				EnhancedUI.EnhancedScroller.EnhancedScroller obj = (EnhancedUI.EnhancedScroller.EnhancedScroller)ToLua.CheckObject<EnhancedUI.EnhancedScroller.EnhancedScroller>(L, 1);
				ToLua.IsNull(obj);
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
				bool arg3 = LuaDLL.luaL_checkboolean(L, 5);
				// The enum is fetched through the non-generic CheckObject with the enum's Type and
				// then unboxed by the cast. A value of another type fails the check or the cast
				// and ends in the catch block.
				EnhancedUI.EnhancedScroller.EnhancedScroller.TweenType arg4 = (EnhancedUI.EnhancedScroller.EnhancedScroller.TweenType)ToLua.CheckObject(L, 6, typeof(EnhancedUI.EnhancedScroller.EnhancedScroller.TweenType));
				obj.JumpToDataIndex(arg0, arg1, arg2, arg3, arg4);
				return 0;
			}
			else if (count == 7)
			{
				EnhancedUI.EnhancedScroller.EnhancedScroller obj = (EnhancedUI.EnhancedScroller.EnhancedScroller)ToLua.CheckObject<EnhancedUI.EnhancedScroller.EnhancedScroller>(L, 1);
				ToLua.IsNull(obj);
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
				bool arg3 = LuaDLL.luaL_checkboolean(L, 5);
				EnhancedUI.EnhancedScroller.EnhancedScroller.TweenType arg4 = (EnhancedUI.EnhancedScroller.EnhancedScroller.TweenType)ToLua.CheckObject(L, 6, typeof(EnhancedUI.EnhancedScroller.EnhancedScroller.TweenType));
				// Slot 7 is read only when the count reaches 7 or more. Shorter calls leave this
				// parameter to the overloads with fewer parameters.
				float arg5 = (float)LuaDLL.luaL_checknumber(L, 7);
				obj.JumpToDataIndex(arg0, arg1, arg2, arg3, arg4, arg5);
				return 0;
			}
			else if (count == 8)
			{
				EnhancedUI.EnhancedScroller.EnhancedScroller obj = (EnhancedUI.EnhancedScroller.EnhancedScroller)ToLua.CheckObject<EnhancedUI.EnhancedScroller.EnhancedScroller>(L, 1);
				ToLua.IsNull(obj);
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
				bool arg3 = LuaDLL.luaL_checkboolean(L, 5);
				EnhancedUI.EnhancedScroller.EnhancedScroller.TweenType arg4 = (EnhancedUI.EnhancedScroller.EnhancedScroller.TweenType)ToLua.CheckObject(L, 6, typeof(EnhancedUI.EnhancedScroller.EnhancedScroller.TweenType));
				float arg5 = (float)LuaDLL.luaL_checknumber(L, 7);
				// CheckDelegate turns the Lua value in slot 8 into a System.Action the scroller
				// can invoke later. It is the only callback among the jump arguments.
				System.Action arg6 = (System.Action)ToLua.CheckDelegate<System.Action>(L, 8);
				obj.JumpToDataIndex(arg0, arg1, arg2, arg3, arg4, arg5, arg6);
				return 0;
			}
			else if (count == 9)
			{
				EnhancedUI.EnhancedScroller.EnhancedScroller obj = (EnhancedUI.EnhancedScroller.EnhancedScroller)ToLua.CheckObject<EnhancedUI.EnhancedScroller.EnhancedScroller>(L, 1);
				ToLua.IsNull(obj);
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
				bool arg3 = LuaDLL.luaL_checkboolean(L, 5);
				EnhancedUI.EnhancedScroller.EnhancedScroller.TweenType arg4 = (EnhancedUI.EnhancedScroller.EnhancedScroller.TweenType)ToLua.CheckObject(L, 6, typeof(EnhancedUI.EnhancedScroller.EnhancedScroller.TweenType));
				float arg5 = (float)LuaDLL.luaL_checknumber(L, 7);
				System.Action arg6 = (System.Action)ToLua.CheckDelegate<System.Action>(L, 8);
				// The ninth slot holds a final boolean, present only in JumpToDataIndex.
				// JumpToDataIndexForce stops at the Action.
				bool arg7 = LuaDLL.luaL_checkboolean(L, 9);
				obj.JumpToDataIndex(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7);
				return 0;
			}
			else
			{
				// Reached for count 1, where no index is given, and for ten or more values. No
				// overload takes fewer than one or more than eight arguments.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: EnhancedUI.EnhancedScroller.EnhancedScroller.JumpToDataIndex");
			}
		}
		catch (Exception e)
		{
			// Exceptions from any branch, including failed argument checks and errors inside the
			// jump itself, are returned to Lua here.
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int JumpToDataIndexForce(System.IntPtr L)
	{
		try
		{
			// Uses the same argument order as JumpToDataIndex but accepts counts 2 through 8 only.
			// For example, count 8 passes index, two floats, boolean, TweenType, float and Action.
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				EnhancedUI.EnhancedScroller.EnhancedScroller obj = (EnhancedUI.EnhancedScroller.EnhancedScroller)ToLua.CheckObject<EnhancedUI.EnhancedScroller.EnhancedScroller>(L, 1);
				ToLua.IsNull(obj);
				// The index goes through the same truncating int conversion as in JumpToDataIndex.
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				obj.JumpToDataIndexForce(arg0);
				return 0;
			}
			else if (count == 3)
			{
				EnhancedUI.EnhancedScroller.EnhancedScroller obj = (EnhancedUI.EnhancedScroller.EnhancedScroller)ToLua.CheckObject<EnhancedUI.EnhancedScroller.EnhancedScroller>(L, 1);
				ToLua.IsNull(obj);
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				obj.JumpToDataIndexForce(arg0, arg1);
				return 0;
			}
			else if (count == 4)
			{
				EnhancedUI.EnhancedScroller.EnhancedScroller obj = (EnhancedUI.EnhancedScroller.EnhancedScroller)ToLua.CheckObject<EnhancedUI.EnhancedScroller.EnhancedScroller>(L, 1);
				ToLua.IsNull(obj);
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
				obj.JumpToDataIndexForce(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 5)
			{
				EnhancedUI.EnhancedScroller.EnhancedScroller obj = (EnhancedUI.EnhancedScroller.EnhancedScroller)ToLua.CheckObject<EnhancedUI.EnhancedScroller.EnhancedScroller>(L, 1);
				ToLua.IsNull(obj);
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
				bool arg3 = LuaDLL.luaL_checkboolean(L, 5);
				obj.JumpToDataIndexForce(arg0, arg1, arg2, arg3);
				return 0;
			}
			else if (count == 6)
			{
				EnhancedUI.EnhancedScroller.EnhancedScroller obj = (EnhancedUI.EnhancedScroller.EnhancedScroller)ToLua.CheckObject<EnhancedUI.EnhancedScroller.EnhancedScroller>(L, 1);
				ToLua.IsNull(obj);
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
				bool arg3 = LuaDLL.luaL_checkboolean(L, 5);
				// The TweenType in slot 6 is checked and unboxed in the same way as in
				// JumpToDataIndex.
				EnhancedUI.EnhancedScroller.EnhancedScroller.TweenType arg4 = (EnhancedUI.EnhancedScroller.EnhancedScroller.TweenType)ToLua.CheckObject(L, 6, typeof(EnhancedUI.EnhancedScroller.EnhancedScroller.TweenType));
				obj.JumpToDataIndexForce(arg0, arg1, arg2, arg3, arg4);
				return 0;
			}
			else if (count == 7)
			{
				EnhancedUI.EnhancedScroller.EnhancedScroller obj = (EnhancedUI.EnhancedScroller.EnhancedScroller)ToLua.CheckObject<EnhancedUI.EnhancedScroller.EnhancedScroller>(L, 1);
				ToLua.IsNull(obj);
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
				bool arg3 = LuaDLL.luaL_checkboolean(L, 5);
				EnhancedUI.EnhancedScroller.EnhancedScroller.TweenType arg4 = (EnhancedUI.EnhancedScroller.EnhancedScroller.TweenType)ToLua.CheckObject(L, 6, typeof(EnhancedUI.EnhancedScroller.EnhancedScroller.TweenType));
				float arg5 = (float)LuaDLL.luaL_checknumber(L, 7);
				obj.JumpToDataIndexForce(arg0, arg1, arg2, arg3, arg4, arg5);
				return 0;
			}
			else if (count == 8)
			{
				EnhancedUI.EnhancedScroller.EnhancedScroller obj = (EnhancedUI.EnhancedScroller.EnhancedScroller)ToLua.CheckObject<EnhancedUI.EnhancedScroller.EnhancedScroller>(L, 1);
				ToLua.IsNull(obj);
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
				bool arg3 = LuaDLL.luaL_checkboolean(L, 5);
				EnhancedUI.EnhancedScroller.EnhancedScroller.TweenType arg4 = (EnhancedUI.EnhancedScroller.EnhancedScroller.TweenType)ToLua.CheckObject(L, 6, typeof(EnhancedUI.EnhancedScroller.EnhancedScroller.TweenType));
				float arg5 = (float)LuaDLL.luaL_checknumber(L, 7);
				// The Action is the last argument this method accepts. Nothing is read from slot
				// 9.
				System.Action arg6 = (System.Action)ToLua.CheckDelegate<System.Action>(L, 8);
				obj.JumpToDataIndexForce(arg0, arg1, arg2, arg3, arg4, arg5, arg6);
				return 0;
			}
			else
			{
				// A count of 9, valid for JumpToDataIndex, is rejected here because this method
				// has no overload with a trailing boolean.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: EnhancedUI.EnhancedScroller.EnhancedScroller.JumpToDataIndexForce");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Snap(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:Snap");
			// Snap accepts only the scroller. Profiling again covers just the count check.
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:Snap");
			// The instance is resolved after the count check, so a call with too many values fails
			// before slot 1 is inspected.
			EnhancedUI.EnhancedScroller.EnhancedScroller obj = (EnhancedUI.EnhancedScroller.EnhancedScroller)ToLua.CheckObject<EnhancedUI.EnhancedScroller.EnhancedScroller>(L, 1);
			ToLua.IsNull(obj);
			obj.Snap();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_spacing(System.IntPtr L)
	{
		// o starts as null and is declared outside the try block. That lets the catch pass
		// whatever was read from slot 1, possibly still null, to toluaL_exception along with the
		// message.
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get EnhancedUI.EnhancedScroller.EnhancedScroller.spacing");
			// ToObject is not typed to EnhancedScroller, so the type is settled only by the cast
			// on the following line. A different object there throws InvalidCastException, which
			// the catch converts.
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			float ret = ((EnhancedUI.EnhancedScroller.EnhancedScroller)o).spacing;
			// spacing is a float and is pushed as a Lua number. Returning 1 tells Lua that exactly
			// one result is on the stack.
			LuaDLL.lua_pushnumber(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get EnhancedUI.EnhancedScroller.EnhancedScroller.spacing");
			return 1;
		}
		catch (Exception e)
		{
			// The message and the object read from slot 1 go to toluaL_exception together with the
			// exception.
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index spacing on a nil value");
		}
	}
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_padding(System.IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get EnhancedUI.EnhancedScroller.EnhancedScroller.padding");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			UnityEngine.RectOffset ret = ((EnhancedUI.EnhancedScroller.EnhancedScroller)o).padding;
			// RectOffset is a class, so it goes through PushObject instead of the numeric push
			// used for float members.
			ToLua.PushObject(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get EnhancedUI.EnhancedScroller.EnhancedScroller.padding");
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index padding on a nil value");
		}
	}
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_snapTweenType(System.IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get EnhancedUI.EnhancedScroller.EnhancedScroller.snapTweenType");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			EnhancedUI.EnhancedScroller.EnhancedScroller.TweenType ret = ((EnhancedUI.EnhancedScroller.EnhancedScroller)o).snapTweenType;
			// The enum value is pushed through ToLua.Push. It is the same type the setter and the
			// jump overloads read back with CheckObject.
			ToLua.Push(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get EnhancedUI.EnhancedScroller.EnhancedScroller.snapTweenType");
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index snapTweenType on a nil value");
		}
	}
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_cellViewVisibilityChanged(System.IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get EnhancedUI.EnhancedScroller.EnhancedScroller.cellViewVisibilityChanged");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			EnhancedUI.EnhancedScroller.CellViewVisibilityChangedDelegate ret = ((EnhancedUI.EnhancedScroller.EnhancedScroller)o).cellViewVisibilityChanged;
			// Only reads the current handler. Assigning one from Lua goes through
			// set_cellViewVisibilityChanged.
			ToLua.Push(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get EnhancedUI.EnhancedScroller.EnhancedScroller.cellViewVisibilityChanged");
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index cellViewVisibilityChanged on a nil value");
		}
	}
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_scrollerScrollingChanged(System.IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get EnhancedUI.EnhancedScroller.EnhancedScroller.scrollerScrollingChanged");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			EnhancedUI.EnhancedScroller.ScrollerScrollingChangedDelegate ret = ((EnhancedUI.EnhancedScroller.EnhancedScroller)o).scrollerScrollingChanged;
			// The handler is pushed exactly as it is stored on the scroller. Nothing is added to
			// or removed from it.
			ToLua.Push(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get EnhancedUI.EnhancedScroller.EnhancedScroller.scrollerScrollingChanged");
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index scrollerScrollingChanged on a nil value");
		}
	}
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_scrollerEndScrolled(System.IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get EnhancedUI.EnhancedScroller.EnhancedScroller.scrollerEndScrolled");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			EnhancedUI.EnhancedScroller.ScrollerScrollingEndDelegate ret = ((EnhancedUI.EnhancedScroller.EnhancedScroller)o).scrollerEndScrolled;
			// Same read-only pattern for the handler stored under scrollerEndScrolled.
			ToLua.Push(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get EnhancedUI.EnhancedScroller.EnhancedScroller.scrollerEndScrolled");
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index scrollerEndScrolled on a nil value");
		}
	}
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_snapJumpToCenterScrolled(System.IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get EnhancedUI.EnhancedScroller.EnhancedScroller.snapJumpToCenterScrolled");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			EnhancedUI.EnhancedScroller.ScrollerSnapJumpToCenterDelegate ret = ((EnhancedUI.EnhancedScroller.EnhancedScroller)o).snapJumpToCenterScrolled;
			// Same read-only pattern for the snapJumpToCenterScrolled handler.
			ToLua.Push(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get EnhancedUI.EnhancedScroller.EnhancedScroller.snapJumpToCenterScrolled");
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index snapJumpToCenterScrolled on a nil value");
		}
	}
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_pivot(System.IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get EnhancedUI.EnhancedScroller.EnhancedScroller.pivot");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			float ret = ((EnhancedUI.EnhancedScroller.EnhancedScroller)o).pivot;
			// pivot is a float, pushed the same way as spacing.
			LuaDLL.lua_pushnumber(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get EnhancedUI.EnhancedScroller.EnhancedScroller.pivot");
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index pivot on a nil value");
		}
	}
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_Velocity(System.IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get EnhancedUI.EnhancedScroller.EnhancedScroller.Velocity");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			UnityEngine.Vector2 ret = ((EnhancedUI.EnhancedScroller.EnhancedScroller)o).Velocity;
			// Velocity is a Vector2 and goes through the ToLua.Push overload for that type. The
			// setter reads it back with ToVector2.
			ToLua.Push(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get EnhancedUI.EnhancedScroller.EnhancedScroller.Velocity");
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Velocity on a nil value");
		}
	}
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_EndCellViewIndex(System.IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get EnhancedUI.EnhancedScroller.EnhancedScroller.EndCellViewIndex");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			int ret = ((EnhancedUI.EnhancedScroller.EnhancedScroller)o).EndCellViewIndex;
			// lua_pushinteger is used instead of lua_pushnumber because EndCellViewIndex is an
			// int.
			LuaDLL.lua_pushinteger(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get EnhancedUI.EnhancedScroller.EnhancedScroller.EndCellViewIndex");
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index EndCellViewIndex on a nil value");
		}
	}
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_ScrollRect(System.IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get EnhancedUI.EnhancedScroller.EnhancedScroller.ScrollRect");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			UnityEngine.UI.ScrollRect ret = ((EnhancedUI.EnhancedScroller.EnhancedScroller)o).ScrollRect;
			// The ScrollRect component is pushed to Lua. Its property has no setter here, so Lua
			// cannot replace it on the scroller.
			ToLua.Push(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get EnhancedUI.EnhancedScroller.EnhancedScroller.ScrollRect");
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index ScrollRect on a nil value");
		}
	}
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_spacing(System.IntPtr L)
	{
		// Setters follow the getter pattern, with the new value taken from slot 2. They return 0
		// because nothing is pushed back.
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set EnhancedUI.EnhancedScroller.EnhancedScroller spacing");
			o = ToLua.ToObject(L, 1);
			// The assignment that follows converts slot 2 with luaL_checknumber and narrows it to
			// float. A non-number there raises an error before spacing changes.
			ToLua.IsNull(o);
			((EnhancedUI.EnhancedScroller.EnhancedScroller)o).spacing = (float)LuaDLL.luaL_checknumber(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:set EnhancedUI.EnhancedScroller.EnhancedScroller spacing");
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index spacing on a nil value");
		}
	}
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_padding(System.IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set EnhancedUI.EnhancedScroller.EnhancedScroller padding");
			o = ToLua.ToObject(L, 1);
			// CheckObject<RectOffset> requires slot 2 to hold a RectOffset, and the scroller then
			// keeps that object as its padding.
			ToLua.IsNull(o);
			((EnhancedUI.EnhancedScroller.EnhancedScroller)o).padding = (UnityEngine.RectOffset)ToLua.CheckObject<UnityEngine.RectOffset>(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:set EnhancedUI.EnhancedScroller.EnhancedScroller padding");
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index padding on a nil value");
		}
	}
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_snapTweenType(System.IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set EnhancedUI.EnhancedScroller.EnhancedScroller snapTweenType");
			o = ToLua.ToObject(L, 1);
			// Slot 2 is checked against TweenType and unboxed in the same way as the sixth
			// argument of the jump methods.
			ToLua.IsNull(o);
			((EnhancedUI.EnhancedScroller.EnhancedScroller)o).snapTweenType = (EnhancedUI.EnhancedScroller.EnhancedScroller.TweenType)ToLua.CheckObject(L, 2, typeof(EnhancedUI.EnhancedScroller.EnhancedScroller.TweenType));
			ToLuaProfile.AddProfileEndSample("l2c:set EnhancedUI.EnhancedScroller.EnhancedScroller snapTweenType");
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index snapTweenType on a nil value");
		}
	}
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_cellViewVisibilityChanged(System.IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set EnhancedUI.EnhancedScroller.EnhancedScroller cellViewVisibilityChanged");
			o = ToLua.ToObject(L, 1);
			// Plain assignment replaces whatever handler was stored before; it does not combine
			// the old and new handlers. The Lua value in slot 2 is wrapped by CheckDelegate.
			ToLua.IsNull(o);
			((EnhancedUI.EnhancedScroller.EnhancedScroller)o).cellViewVisibilityChanged = (EnhancedUI.EnhancedScroller.CellViewVisibilityChangedDelegate)ToLua.CheckDelegate<EnhancedUI.EnhancedScroller.CellViewVisibilityChangedDelegate>(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:set EnhancedUI.EnhancedScroller.EnhancedScroller cellViewVisibilityChanged");
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index cellViewVisibilityChanged on a nil value");
		}
	}
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_scrollerScrollingChanged(System.IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set EnhancedUI.EnhancedScroller.EnhancedScroller scrollerScrollingChanged");
			o = ToLua.ToObject(L, 1);
			// Same replacing assignment for scrollerScrollingChanged, with slot 2 converted by
			// CheckDelegate to that delegate type.
			ToLua.IsNull(o);
			((EnhancedUI.EnhancedScroller.EnhancedScroller)o).scrollerScrollingChanged = (EnhancedUI.EnhancedScroller.ScrollerScrollingChangedDelegate)ToLua.CheckDelegate<EnhancedUI.EnhancedScroller.ScrollerScrollingChangedDelegate>(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:set EnhancedUI.EnhancedScroller.EnhancedScroller scrollerScrollingChanged");
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index scrollerScrollingChanged on a nil value");
		}
	}
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_scrollerEndScrolled(System.IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set EnhancedUI.EnhancedScroller.EnhancedScroller scrollerEndScrolled");
			o = ToLua.ToObject(L, 1);
			// Same replacing assignment for scrollerEndScrolled, using the
			// ScrollerScrollingEndDelegate type.
			ToLua.IsNull(o);
			((EnhancedUI.EnhancedScroller.EnhancedScroller)o).scrollerEndScrolled = (EnhancedUI.EnhancedScroller.ScrollerScrollingEndDelegate)ToLua.CheckDelegate<EnhancedUI.EnhancedScroller.ScrollerScrollingEndDelegate>(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:set EnhancedUI.EnhancedScroller.EnhancedScroller scrollerEndScrolled");
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index scrollerEndScrolled on a nil value");
		}
	}
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_snapJumpToCenterScrolled(System.IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set EnhancedUI.EnhancedScroller.EnhancedScroller snapJumpToCenterScrolled");
			o = ToLua.ToObject(L, 1);
			// Same replacing assignment for snapJumpToCenterScrolled, using the
			// ScrollerSnapJumpToCenterDelegate type.
			ToLua.IsNull(o);
			((EnhancedUI.EnhancedScroller.EnhancedScroller)o).snapJumpToCenterScrolled = (EnhancedUI.EnhancedScroller.ScrollerSnapJumpToCenterDelegate)ToLua.CheckDelegate<EnhancedUI.EnhancedScroller.ScrollerSnapJumpToCenterDelegate>(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:set EnhancedUI.EnhancedScroller.EnhancedScroller snapJumpToCenterScrolled");
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index snapJumpToCenterScrolled on a nil value");
		}
	}
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_pivot(System.IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set EnhancedUI.EnhancedScroller.EnhancedScroller pivot");
			o = ToLua.ToObject(L, 1);
			// pivot takes slot 2 through luaL_checknumber, narrowed to float like spacing.
			ToLua.IsNull(o);
			((EnhancedUI.EnhancedScroller.EnhancedScroller)o).pivot = (float)LuaDLL.luaL_checknumber(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:set EnhancedUI.EnhancedScroller.EnhancedScroller pivot");
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index pivot on a nil value");
		}
	}
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_Velocity(System.IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set EnhancedUI.EnhancedScroller.EnhancedScroller Velocity");
			o = ToLua.ToObject(L, 1);
			// Slot 2 is read as a Vector2 through ToVector2 and assigned to Velocity. It is the
			// counterpart of the Vector2 push in get_Velocity.
			ToLua.IsNull(o);
			((EnhancedUI.EnhancedScroller.EnhancedScroller)o).Velocity = ToLua.ToVector2(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:set EnhancedUI.EnhancedScroller.EnhancedScroller Velocity");
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Velocity on a nil value");
		}
	}
}
