/*
 * Turns a Lua function passed from script into a native delegate of one fixed type per entry
 * point, and pushes that delegate back onto the Lua stack as the single result. Each static
 * function is a Lua C callback marked for calls from native code. It reads the argument count and
 * takes one of two paths: the one-argument path wraps a plain function, and the other path also
 * binds a table as self. It builds the delegate through DelegateTraits of the target type and
 * returns 1. Managed exceptions are caught and turned into Lua errors. The functions share no
 * state, and calls need no order.
 */
using System;
using LuaInterface;
using UnityEngine;

/// <summary>
/// Delegate Factories
/// </summary>
public static partial class LuaBinder
{
	// EnhancedUI.EnhancedScroller.ScrollerScrollingChangedDelegate
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int EnhancedUI_EnhancedScroller_ScrollerScrollingChangedDelegate(System.IntPtr L)
	{
		// Everything runs inside the try, including the argument checks, so a managed exception
		// from checking, creating or pushing never unwinds into the native Lua caller.
		try
		{
			// Inside a C callback the stack holds only this call's arguments, so the top index is
			// the argument count: calling with (f) gives 1 and (f, t) gives 2.
			int count = LuaDLL.lua_gettop(L);

			// Only exactly one argument takes this path. Every other count falls into the else
			// branch, including 0 and also 3 or more.
			if (count == 1)
			{
				// Slot 1 must hold a Lua function, and anything else is rejected here before any
				// delegate is made.
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				// The generic argument alone fixes the delegate type. With no table bound, the Lua
				// function receives only the delegate's own parameters.
				System.Delegate arg0 = DelegateTraits<EnhancedUI.EnhancedScroller.ScrollerScrollingChangedDelegate>.Create(func);
				// The delegate lands on top of the stack, above the argument, which is the
				// position the return count below refers to.
				ToLua.Push(L, arg0);
			}
			else
			{
				// Reached for any count other than 1. With count 0 slot 1 is empty, so this check
				// fails and the error goes to the script.
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				// Slot 2 must be a table. Arguments past the second are never read, so in (f, t,
				// x) the x is ignored.
				LuaTable self = ToLua.CheckLuaTable(L, 2);

				// Passing the table binds it together with the function, so the callback can be a
				// function written to work on that script table.
				System.Delegate arg0 = DelegateTraits<EnhancedUI.EnhancedScroller.ScrollerScrollingChangedDelegate>.Create(func, self);
				ToLua.Push(L, arg0);
			}

			// Lua takes the top one value as the result, which is the delegate. The arguments
			// below it are dropped by Lua, not returned.
			return 1;
		}
		catch (Exception e)
		{
			// toluaL_exception reports the exception to the script as a Lua error, and its return
			// value is passed straight through as this callback's result.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	// EnhancedUI.EnhancedScroller.ScrollerTweeningChangedDelegate
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int EnhancedUI_EnhancedScroller_ScrollerTweeningChangedDelegate(System.IntPtr L)
	{
		// Same shape as the scrolling-changed factory. Only the type in the two Create calls
		// differs, so a change to the argument rules has to be repeated in every factory.
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				System.Delegate arg0 = DelegateTraits<EnhancedUI.EnhancedScroller.ScrollerTweeningChangedDelegate>.Create(func);
				ToLua.Push(L, arg0);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);

				// The branch is chosen by count alone, so an explicit (f, nil) counts as 2 and
				// hands nil to the table check rather than taking the one-argument path.
				System.Delegate arg0 = DelegateTraits<EnhancedUI.EnhancedScroller.ScrollerTweeningChangedDelegate>.Create(func, self);
				ToLua.Push(L, arg0);
			}

			return 1;
		}
		catch (Exception e)
		{
			// Catching Exception covers failures in Create and Push as well as the checks. The
			// script then gets an error instead of a delegate.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	// EnhancedUI.EnhancedScroller.ScrollerScrollingEndDelegate
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int EnhancedUI_EnhancedScroller_ScrollerScrollingEndDelegate(System.IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				System.Delegate arg0 = DelegateTraits<EnhancedUI.EnhancedScroller.ScrollerScrollingEndDelegate>.Create(func);
				ToLua.Push(L, arg0);
			}
			else
			{
				// Slot 1 is checked before slot 2, so a call like (5, t) reports the function
				// check and never reaches the table check.
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);

				System.Delegate arg0 = DelegateTraits<EnhancedUI.EnhancedScroller.ScrollerScrollingEndDelegate>.Create(func, self);
				ToLua.Push(L, arg0);
			}

			// Exactly one value is returned on every successful path, whichever branch ran.
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	// EnhancedUI.EnhancedScroller.ScrollerSnapJumpToCenterDelegate
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int EnhancedUI_EnhancedScroller_ScrollerSnapJumpToCenterDelegate(System.IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				System.Delegate arg0 = DelegateTraits<EnhancedUI.EnhancedScroller.ScrollerSnapJumpToCenterDelegate>.Create(func);
				ToLua.Push(L, arg0);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);

				System.Delegate arg0 = DelegateTraits<EnhancedUI.EnhancedScroller.ScrollerSnapJumpToCenterDelegate>.Create(func, self);
				ToLua.Push(L, arg0);
			}

			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	// Spine.Unity.UpdateBonesDelegate
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Spine_Unity_UpdateBonesDelegate(System.IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				// Each DelegateTraits instantiation is a distinct generic type. The Spine delegate
				// types are therefore built by their own instantiations, separate from the
				// scroller ones.
				System.Delegate arg0 = DelegateTraits<Spine.Unity.UpdateBonesDelegate>.Create(func);
				ToLua.Push(L, arg0);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);

				System.Delegate arg0 = DelegateTraits<Spine.Unity.UpdateBonesDelegate>.Create(func, self);
				ToLua.Push(L, arg0);
			}

			// Returning 1 rather than the stack size matters. For (f, t) the stack holds f, t and
			// the delegate, and returning 3 would hand f and t back to the script as well.
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	// Spine.Unity.MeshGeneratorDelegate
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Spine_Unity_MeshGeneratorDelegate(System.IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				System.Delegate arg0 = DelegateTraits<Spine.Unity.MeshGeneratorDelegate>.Create(func);
				ToLua.Push(L, arg0);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);

				System.Delegate arg0 = DelegateTraits<Spine.Unity.MeshGeneratorDelegate>.Create(func, self);
				// arg0 is declared as System.Delegate, so the concrete delegate type comes from
				// the Create call and not from this variable.
				ToLua.Push(L, arg0);
			}

			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	// Spine.Unity.SkeletonGraphic.SkeletonRendererDelegate
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Spine_Unity_SkeletonGraphic_SkeletonRendererDelegate(System.IntPtr L)
	{
		try
		{
			// The count includes explicit nils, so trailing nils written by the script move a call
			// out of the one-argument path.
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				System.Delegate arg0 = DelegateTraits<Spine.Unity.SkeletonGraphic.SkeletonRendererDelegate>.Create(func);
				ToLua.Push(L, arg0);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);

				System.Delegate arg0 = DelegateTraits<Spine.Unity.SkeletonGraphic.SkeletonRendererDelegate>.Create(func, self);
				ToLua.Push(L, arg0);
			}

			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	// Spine.AnimationState.TrackEntryDelegate
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Spine_AnimationState_TrackEntryDelegate(System.IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				System.Delegate arg0 = DelegateTraits<Spine.AnimationState.TrackEntryDelegate>.Create(func);
				ToLua.Push(L, arg0);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);

				System.Delegate arg0 = DelegateTraits<Spine.AnimationState.TrackEntryDelegate>.Create(func, self);
				ToLua.Push(L, arg0);
			}

			return 1;
		}
		catch (Exception e)
		{
			// Exceptions raised while building or pushing this delegate surface in the script at
			// the call site of this factory.
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	// Spine.AnimationState.TrackEntryEventDelegate
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Spine_AnimationState_TrackEntryEventDelegate(System.IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				System.Delegate arg0 = DelegateTraits<Spine.AnimationState.TrackEntryEventDelegate>.Create(func);
				ToLua.Push(L, arg0);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);

				System.Delegate arg0 = DelegateTraits<Spine.AnimationState.TrackEntryEventDelegate>.Create(func, self);
				ToLua.Push(L, arg0);
			}

			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	// System.Action
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int System_Action(System.IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				// System.Action takes no parameters and returns nothing, so the caller of the
				// delegate supplies no values to the Lua function.
				System.Delegate arg0 = DelegateTraits<System.Action>.Create(func);
				ToLua.Push(L, arg0);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);

				System.Delegate arg0 = DelegateTraits<System.Action>.Create(func, self);
				ToLua.Push(L, arg0);
			}

			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	// System.Predicate_int
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int System_Predicate_int(System.IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				// Predicate<int> takes one int and returns a bool. For example, a test for odd
				// numbers would give true for 7 and false for 4.
				System.Delegate arg0 = DelegateTraits<System.Predicate<int>>.Create(func);
				ToLua.Push(L, arg0);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);

				System.Delegate arg0 = DelegateTraits<System.Predicate<int>>.Create(func, self);
				ToLua.Push(L, arg0);
			}

			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	// System.Action_int
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int System_Action_int(System.IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				// Action<int> passes a single int to the Lua function and expects no result.
				System.Delegate arg0 = DelegateTraits<System.Action<int>>.Create(func);
				ToLua.Push(L, arg0);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);

				System.Delegate arg0 = DelegateTraits<System.Action<int>>.Create(func, self);
				ToLua.Push(L, arg0);
			}

			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	// System.Comparison_int
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int System_Comparison_int(System.IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				// Comparison<int> returns an int whose sign orders the pair: negative when the
				// first comes before the second, zero when they are equal, positive otherwise. For
				// an ascending order, (3, 5) gives a negative value.
				System.Delegate arg0 = DelegateTraits<System.Comparison<int>>.Create(func);
				ToLua.Push(L, arg0);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);

				System.Delegate arg0 = DelegateTraits<System.Comparison<int>>.Create(func, self);
				ToLua.Push(L, arg0);
			}

			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	// System.Func_int_int
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int System_Func_int_int(System.IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				// Func<int, int> maps one int to one int. For example, a doubling function turns 4
				// into 8.
				System.Delegate arg0 = DelegateTraits<System.Func<int, int>>.Create(func);
				ToLua.Push(L, arg0);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);

				System.Delegate arg0 = DelegateTraits<System.Func<int, int>>.Create(func, self);
				ToLua.Push(L, arg0);
			}

			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	// System.Action_float
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int System_Action_float(System.IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				// A C# float has single precision, so a value such as 0.1f arrives in Lua as the
				// nearest float, about 0.100000001, not as 0.1.
				System.Delegate arg0 = DelegateTraits<System.Action<float>>.Create(func);
				ToLua.Push(L, arg0);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);

				System.Delegate arg0 = DelegateTraits<System.Action<float>>.Create(func, self);
				ToLua.Push(L, arg0);
			}

			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	// System.Action_string
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int System_Action_string(System.IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				System.Delegate arg0 = DelegateTraits<System.Action<string>>.Create(func);
				ToLua.Push(L, arg0);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);

				System.Delegate arg0 = DelegateTraits<System.Action<string>>.Create(func, self);
				ToLua.Push(L, arg0);
			}

			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	// System.Action_int_float_float
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int System_Action_int_float_float(System.IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				// The parameter order is fixed by the type: one int first, then two floats, as in
				// (2, 0.5, 1.5).
				System.Delegate arg0 = DelegateTraits<System.Action<int, float, float>>.Create(func);
				ToLua.Push(L, arg0);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);

				System.Delegate arg0 = DelegateTraits<System.Action<int, float, float>>.Create(func, self);
				ToLua.Push(L, arg0);
			}

			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	// System.Action_string_UnityEngine.AnimatorStateInfo
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int System_Action_string_UnityEngine_AnimatorStateInfo(System.IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				// AnimatorStateInfo is a struct, so each invocation passes a copy. Changes made
				// through it do not reach the animator's own state.
				System.Delegate arg0 = DelegateTraits<System.Action<string, UnityEngine.AnimatorStateInfo>>.Create(func);
				ToLua.Push(L, arg0);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);

				System.Delegate arg0 = DelegateTraits<System.Action<string, UnityEngine.AnimatorStateInfo>>.Create(func, self);
				ToLua.Push(L, arg0);
			}

			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	// System.Action_bool_string
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int System_Action_bool_string(System.IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				// The bool comes first and the string second, so a Lua function written as (text,
				// ok) would see them swapped.
				System.Delegate arg0 = DelegateTraits<System.Action<bool, string>>.Create(func);
				ToLua.Push(L, arg0);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);

				System.Delegate arg0 = DelegateTraits<System.Action<bool, string>>.Create(func, self);
				ToLua.Push(L, arg0);
			}

			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	// System.Action_UnityEngine.Canvas
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int System_Action_UnityEngine_Canvas(System.IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				// The delegate passes a Canvas reference, and only the object is handed over, not
				// a copy.
				System.Delegate arg0 = DelegateTraits<System.Action<UnityEngine.Canvas>>.Create(func);
				ToLua.Push(L, arg0);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);

				System.Delegate arg0 = DelegateTraits<System.Action<UnityEngine.Canvas>>.Create(func, self);
				ToLua.Push(L, arg0);
			}

			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	// System.Action_UnityEngine.UI.Text
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int System_Action_UnityEngine_UI_Text(System.IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				// The Text component is passed by reference, so the Lua function acts on the live
				// component.
				System.Delegate arg0 = DelegateTraits<System.Action<UnityEngine.UI.Text>>.Create(func);
				ToLua.Push(L, arg0);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);

				System.Delegate arg0 = DelegateTraits<System.Action<UnityEngine.UI.Text>>.Create(func, self);
				ToLua.Push(L, arg0);
			}

			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	// System.Action_bool
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int System_Action_bool(System.IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				// Action<bool> hands over a single flag and expects no result.
				System.Delegate arg0 = DelegateTraits<System.Action<bool>>.Create(func);
				ToLua.Push(L, arg0);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);

				System.Delegate arg0 = DelegateTraits<System.Action<bool>>.Create(func, self);
				ToLua.Push(L, arg0);
			}

			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	// System.Action_UnityEngine.Playables.PlayableDirector
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int System_Action_UnityEngine_Playables_PlayableDirector(System.IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				// The PlayableDirector is passed by reference, as the only argument.
				System.Delegate arg0 = DelegateTraits<System.Action<UnityEngine.Playables.PlayableDirector>>.Create(func);
				ToLua.Push(L, arg0);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);

				System.Delegate arg0 = DelegateTraits<System.Action<UnityEngine.Playables.PlayableDirector>>.Create(func, self);
				ToLua.Push(L, arg0);
			}

			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	// System.Action_double_int
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int System_Action_double_int(System.IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				// The double parameter needs no narrowing, unlike the float variants. The int
				// follows it as the second argument.
				System.Delegate arg0 = DelegateTraits<System.Action<double, int>>.Create(func);
				ToLua.Push(L, arg0);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);

				System.Delegate arg0 = DelegateTraits<System.Action<double, int>>.Create(func, self);
				ToLua.Push(L, arg0);
			}

			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	// System.Action_float_float
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int System_Action_float_float(System.IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				// Both floats are narrowed to single precision before the Lua function sees them.
				System.Delegate arg0 = DelegateTraits<System.Action<float, float>>.Create(func);
				ToLua.Push(L, arg0);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);

				System.Delegate arg0 = DelegateTraits<System.Action<float, float>>.Create(func, self);
				ToLua.Push(L, arg0);
			}

			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	// System.Action_bool_int
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int System_Action_bool_int(System.IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				// The order is bool then int, for example (true, 3).
				System.Delegate arg0 = DelegateTraits<System.Action<bool, int>>.Create(func);
				ToLua.Push(L, arg0);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);

				System.Delegate arg0 = DelegateTraits<System.Action<bool, int>>.Create(func, self);
				ToLua.Push(L, arg0);
			}

			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	// System.Action_UnityEngine.Camera_UnityEngine.Vector3_UnityEngine.Quaternion
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int System_Action_UnityEngine_Camera_UnityEngine_Vector3_UnityEngine_Quaternion(System.IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				// Vector3 and Quaternion are structs and arrive as copies, while the Camera is a
				// reference. Only changes made through the Camera affect the caller's data.
				System.Delegate arg0 = DelegateTraits<System.Action<UnityEngine.Camera, UnityEngine.Vector3, UnityEngine.Quaternion>>.Create(func);
				ToLua.Push(L, arg0);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);

				System.Delegate arg0 = DelegateTraits<System.Action<UnityEngine.Camera, UnityEngine.Vector3, UnityEngine.Quaternion>>.Create(func, self);
				ToLua.Push(L, arg0);
			}

			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	// System.Action_UnityEngine.GameObject
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int System_Action_UnityEngine_GameObject(System.IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				// The GameObject is passed by reference as the single argument.
				System.Delegate arg0 = DelegateTraits<System.Action<UnityEngine.GameObject>>.Create(func);
				ToLua.Push(L, arg0);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);

				System.Delegate arg0 = DelegateTraits<System.Action<UnityEngine.GameObject>>.Create(func, self);
				ToLua.Push(L, arg0);
			}

			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	// System.Action_int_string
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int System_Action_int_string(System.IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				// The parameters arrive as an int followed by a string, for example (2, "a").
				System.Delegate arg0 = DelegateTraits<System.Action<int, string>>.Create(func);
				ToLua.Push(L, arg0);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);

				System.Delegate arg0 = DelegateTraits<System.Action<int, string>>.Create(func, self);
				ToLua.Push(L, arg0);
			}

			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	// System.Action_bool_int_string
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int System_Action_bool_int_string(System.IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				// Three parameters in a fixed order: bool, int, then string.
				System.Delegate arg0 = DelegateTraits<System.Action<bool, int, string>>.Create(func);
				ToLua.Push(L, arg0);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);

				System.Delegate arg0 = DelegateTraits<System.Action<bool, int, string>>.Create(func, self);
				ToLua.Push(L, arg0);
			}

			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	// System.Action_bool_string_string
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int System_Action_bool_string_string(System.IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				// The two strings follow the bool in the declared order. A function that reads
				// only the first two parameters never sees the third.
				System.Delegate arg0 = DelegateTraits<System.Action<bool, string, string>>.Create(func);
				ToLua.Push(L, arg0);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);

				System.Delegate arg0 = DelegateTraits<System.Action<bool, string, string>>.Create(func, self);
				ToLua.Push(L, arg0);
			}

			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	// System.Action_string_string
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int System_Action_string_string(System.IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				// Two strings in order, for example ("a", "b").
				System.Delegate arg0 = DelegateTraits<System.Action<string, string>>.Create(func);
				ToLua.Push(L, arg0);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);

				System.Delegate arg0 = DelegateTraits<System.Action<string, string>>.Create(func, self);
				ToLua.Push(L, arg0);
			}

			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	// System.Func_float_bool
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int System_Func_float_bool(System.IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				// Func<float, bool> needs a bool back for each float. For example, a threshold
				// test could return true for 0.75 and false for 0.25.
				System.Delegate arg0 = DelegateTraits<System.Func<float, bool>>.Create(func);
				ToLua.Push(L, arg0);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);

				System.Delegate arg0 = DelegateTraits<System.Func<float, bool>>.Create(func, self);
				ToLua.Push(L, arg0);
			}

			return 1;
		}
		catch (Exception e)
		{
			// Errors from this last factory go through the same conversion as all the others, so
			// scripts see one kind of error from every entry point.
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
